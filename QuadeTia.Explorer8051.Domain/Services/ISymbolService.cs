namespace QuadeTia.Explorer8051.Domain.Services;

public interface ISymbolService
{
    /// <summary>
    /// The label of an address: the interrupt vector's name, else L and four hex digits where the
    /// address is referred to, else null.
    /// </summary>
    string GetLabel(int address, IReadOnlyDictionary<int, List<int>> crossReferences);
}
