using QuadeTia.Explorer8051.Domain.BOs.Entities;

namespace QuadeTia.Explorer8051.Domain.Services;

public interface IInstructionSetService
{
    /// <summary>
    /// The instruction of an opcode byte; null for the undefined opcode.
    /// </summary>
    Instruction GetInstruction(byte opcode);

    /// <summary>
    /// The instruction that starts at an address of the loaded memory, with its bytes; null where the
    /// byte is not loaded, is no opcode, or the instruction's bytes are not all loaded.
    /// </summary>
    Instruction GetInstructionAt(IReadOnlyDictionary<int, byte> memory, int address, out byte[] bytes);
}
