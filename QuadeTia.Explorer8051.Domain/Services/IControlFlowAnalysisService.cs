namespace QuadeTia.Explorer8051.Domain.Services;

public interface IControlFlowAnalysisService
{
    /// <summary>
    /// The addresses where instructions start, found by following the code from its entry points.
    /// </summary>
    SortedSet<int> FindInstructionStarts(IReadOnlyDictionary<int, byte> memory);
}
