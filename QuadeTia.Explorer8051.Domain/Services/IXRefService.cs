namespace QuadeTia.Explorer8051.Domain.Services;

public interface IXRefService
{
    /// <summary>
    /// For each jump or call target, the addresses of the instructions that refer to it.
    /// </summary>
    Dictionary<int, List<int>> FindCrossReferences(IReadOnlyDictionary<int, byte> memory, IEnumerable<int> instructionAddresses);
}
