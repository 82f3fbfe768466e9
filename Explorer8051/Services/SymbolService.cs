/*
 * Names an address by its interrupt vector, or else as L plus four hex digits when something
 * refers to it. A referenced 0030H gives L0030, and an unreferenced one gives null.
 */
using QuadeTia.Explorer8051.Domain.DataAccess;
using QuadeTia.Explorer8051.Domain.Services;

namespace QuadeTia.Explorer8051.Services
{
	public class SymbolService(IInterruptVectorRepository interruptVectorRepository) : ISymbolService
	{
		public string GetLabel(int address, IReadOnlyDictionary<int, List<int>> crossReferences)
		{
			return interruptVectorRepository.GetInterruptNameByAddress(address.ToString("X4"))
				?? (crossReferences.ContainsKey(address) ? "L" + address.ToString("X4") : null);
		}
	}
}
