/*
 * Maps each jump or call target to the addresses of the instructions that refer to it, in the
 * order the addresses are given. Addresses whose instruction does not decode, or that have no
 * target, add nothing.
 */
using QuadeTia.Explorer8051.Domain.Services;

namespace QuadeTia.Explorer8051.Services
{
	public class XRefService(IInstructionSetService instructionSetService, IOperandDecoder operandDecoder) : IXRefService
	{
		public Dictionary<int, List<int>> FindCrossReferences(IReadOnlyDictionary<int, byte> memory, IEnumerable<int> instructionAddresses)
		{
			var crossReferences = new Dictionary<int, List<int>>();
			foreach (var address in instructionAddresses)
			{
				var instruction = instructionSetService.GetInstructionAt(memory, address, out var bytes);
				var target = instruction == null ? null : operandDecoder.GetTargetAddress(instruction, bytes, address);
				if (target.HasValue)
				{
					if (!crossReferences.TryGetValue(target.Value, out var referrers))
					{
						crossReferences[target.Value] = referrers = [];
					}
					referrers.Add(address);
				}
			}
			return crossReferences;
		}
	}
}
