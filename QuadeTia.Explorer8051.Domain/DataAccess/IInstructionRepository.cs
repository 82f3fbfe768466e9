/*
 * Lookups in the 8051 instruction table: all mnemonics or instructions, the operand forms of a
 * mnemonic, or one instruction by mnemonic, operands or hex code.
 */
using QuadeTia.Explorer8051.Domain.BOs.Entities;

namespace QuadeTia.Explorer8051.Domain.DataAccess;

public interface IInstructionRepository : IDisposable
{
    string[] GetAllMnemonics();
    Instruction[] ListAllInstructions();
    string[] GetAllOperandsForMnemonic(string mnemonic);
    Instruction GetInstructionByMnemonicAndOperand(string mnemonic, string operand);
    Instruction GetSingleInstructionByMnemonic(string mnemonic);
    Instruction GetInstructionByHexCode(string hexCode);
}
