/*
 * Finds which addresses start instructions by following the code's flow from each interrupt vector
 * present in memory, or from the lowest loaded address when none is. Each path decodes
 * instructions in turn and queues any jump or call target. A path ends at an unconditional jump or
 * return, at a byte that does not decode, or at an address already reached.
 */
using QuadeTia.Explorer8051.Domain.DataAccess;
using QuadeTia.Explorer8051.Domain.Services;

namespace QuadeTia.Explorer8051.Services
{
	public class ControlFlowAnalysisService(
		IInstructionSetService instructionSetService,
		IOperandDecoder operandDecoder,
		IInterruptVectorRepository interruptVectorRepository) : IControlFlowAnalysisService
	{
		/// <summary>
		/// Unconditional jumps and returns: the code does not go on to the next instruction.
		/// </summary>
		private static readonly HashSet<string> FlowEndingMnemonics = ["LJMP", "AJMP", "SJMP", "JMP", "RET", "RETI"];

		public SortedSet<int> FindInstructionStarts(IReadOnlyDictionary<int, byte> memory)
		{
			// Vector addresses are hexadecimal strings; vectors with no loaded byte are left out.
			var entryPoints = interruptVectorRepository.ListAllInterruptVectors()
				.Select(x => Convert.ToInt32(x.Address, 16))
				.Where(memory.ContainsKey)
				.ToList();
			if (entryPoints.Count == 0)
			{
				entryPoints.Add(memory.Keys.Min());
			}

			var starts = new SortedSet<int>();
			var pending = new Stack<int>(entryPoints);
			while (pending.Count > 0)
			{
				var address = pending.Pop();
				while (!starts.Contains(address))
				{
					var instruction = instructionSetService.GetInstructionAt(memory, address, out var bytes);
					if (instruction == null)
					{
						break;
					}

					starts.Add(address);
					var target = operandDecoder.GetTargetAddress(instruction, bytes, address);
					if (target.HasValue)
					{
						pending.Push(target.Value);
					}
					if (FlowEndingMnemonics.Contains(instruction.Mnemonic))
					{
						break;
					}
					address += instruction.Bytes;
				}
			}
			return starts;
		}
	}
}
