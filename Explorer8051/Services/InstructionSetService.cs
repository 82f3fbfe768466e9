/*
 * Decodes opcodes by looking them up in the instruction repository, and reads a whole instruction
 * from memory only when all its bytes are loaded.
 */
using QuadeTia.Explorer8051.Domain.BOs.Entities;
using QuadeTia.Explorer8051.Domain.DataAccess;
using QuadeTia.Explorer8051.Domain.Services;

namespace QuadeTia.Explorer8051.Services
{
	public class InstructionSetService(IInstructionRepository instructionRepository) : IInstructionSetService
	{
		public Instruction GetInstruction(byte opcode)
		{
			return instructionRepository.GetInstructionByHexCode(opcode.ToString("X2"));
		}

		public Instruction GetInstructionAt(IReadOnlyDictionary<int, byte> memory, int address, out byte[] bytes)
		{
			bytes = null;
			if (!memory.TryGetValue(address, out var opcode))
			{
				return null;
			}

			var instruction = GetInstruction(opcode);
			// A three-byte opcode at FFFEH fails here, because its last byte would be at 10000H,
			// which is never a memory key.
			if (instruction == null || !Enumerable.Range(address, instruction.Bytes).All(memory.ContainsKey))
			{
				return null;
			}

			bytes = Enumerable.Range(address, instruction.Bytes).Select(x => memory[x]).ToArray();
			return instruction;
		}
	}
}
