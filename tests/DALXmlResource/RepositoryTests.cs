/*
 * Checks the repositories built from XML resources against known 8051 facts. These cover
 * instruction lookups by opcode text, mnemonic and operand form, the full opcode table, interrupt
 * vector names, register and bit names, and the shipped background image. Each test opens and
 * disposes its own repository, and a lookup that finds nothing returns null rather than throwing.
 */
using QuadeTia.Explorer8051.DALXmlResource.Repositories;

namespace Disassembler.Tests.DALXmlResource;

public class RepositoryTests
{
    [Fact]
    public void InstructionRepository_FindsAnInstructionByOpcodeAndLeavesA5Undefined()
    {
        using var repository = new InstructionRepository();

        var instruction = repository.GetInstructionByHexCode("74");

        Assert.Equal(("MOV", "A,#data", 2), (instruction.Mnemonic, instruction.Operands, instruction.Bytes));
        // Lowercase opcode text returns the very same instance, so the lookup ignores case and
        // hands back shared objects.
        Assert.Same(instruction, repository.GetInstructionByHexCode("74".ToLowerInvariant()));
        Assert.Null(repository.GetInstructionByHexCode("A5"));
    }

    [Fact]
    public void InstructionRepository_AnswersByMnemonicAndOperands()
    {
        using var repository = new InstructionRepository();

        // The operand forms come back in a case-insensitive order, which puts direct before DPTR,
        // so this order is part of what is checked.
        Assert.Equal(["@R0", "@R1", "A", "direct", "DPTR", "R0", "R1", "R2", "R3", "R4", "R5", "R6", "R7"],
            repository.GetAllOperandsForMnemonic("INC"));
        Assert.Equal("85", repository.GetInstructionByMnemonicAndOperand("MOV", "direct,direct").HexCode);
        Assert.Equal("00", repository.GetSingleInstructionByMnemonic("NOP").HexCode);
        Assert.Contains("CJNE", repository.GetAllMnemonics());
    }

    [Fact]
    public void InstructionTable_DefinesEveryOpcodeButA5OnceInOneToThreeBytes()
    {
        using var repository = new InstructionRepository();

        var instructions = repository.ListAllInstructions();

        // Every byte value from 00 to FF except A5 must appear exactly once as two uppercase hex
        // digits. Sorting the codes makes any gap or duplicate fail the comparison.
        var expectedCodes = Enumerable.Range(0, 256).Where(x => x != 0xA5).Select(x => x.ToString("X2"));
        Assert.Equal(expectedCodes, instructions.Select(x => x.HexCode).Order());
        Assert.All(instructions, x => Assert.InRange(x.Bytes, 1, 3));
    }

    [Fact]
    public void InterruptVectorRepository_NamesTheVectorAtAnAddress()
    {
        using var repository = new InterruptVectorRepository();

        Assert.Equal("RESET", repository.GetInterruptNameByAddress("0000"));
        // Address text is matched without regard to case, and 0004 falls between vectors, so it
        // has no name.
        Assert.Equal("TIMER0", repository.GetInterruptNameByAddress("000b"));
        Assert.Null(repository.GetInterruptNameByAddress("0004"));
        Assert.Equal(7, repository.ListAllInterruptVectors().Length);
    }

    [Fact]
    public void SfrAndBitRepositories_NameTheRegisterAndTheBitAtAnAddress()
    {
        using var sfrRepository = new SFRRepository();
        using var bitRepository = new SBitRespository();

        Assert.Equal("ACC", sfrRepository.GetSFRByAddress("E0").Name);
        // Address 30 lies in plain internal RAM, not in the register area, so no register is
        // found.
        Assert.Null(sfrRepository.GetSFRByAddress("30"));
        Assert.Equal("EA", bitRepository.GetSbitByAddress("AF").Name);
        // A bit of a bit-addressable register is named register.bit, as address 90 is bit 0 of P1.
        Assert.Equal("P1.0", bitRepository.GetSbitByAddress("90").Name);
        Assert.Null(bitRepository.GetSbitByAddress("03"));
    }

    [Fact]
    public void ResourcePathRepository_NamesTheShippedBackgroundImage()
    {
        using var repository = new ResourcePathRepository();

        Assert.True(File.Exists(repository.GetCircuitBackgroundImagePath()));
    }
}
