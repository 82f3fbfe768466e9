using QuadeTia.Explorer8051.Domain.BOs.Entities;

namespace QuadeTia.Explorer8051.Domain.Services;

public interface IOperandDecoder
{
    /// <summary>
    /// The operand text of one decoded instruction. <paramref name="labelOf"/> gives the label of a
    /// code address, or null where it has none and the address is written as a number.
    /// </summary>
    string DecodeOperands(Instruction instruction, byte[] bytes, int address, Func<int, string> labelOf);

    /// <summary>
    /// The code address that a jump or call goes to; null for any other instruction.
    /// </summary>
    int? GetTargetAddress(Instruction instruction, byte[] bytes, int address);
}
