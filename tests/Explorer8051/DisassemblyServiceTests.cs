/*
 * Tests the disassembler services, resolved through the service locator, on a small assembled
 * program and on hand-made byte runs. The pipeline they follow: Intel HEX text is read into a
 * sorted address-to-byte map; control flow is traced from the loaded vectors to find where
 * instructions start; jump and call targets are cross-referenced; labels go to vectors and to
 * referred addresses; each start is decoded into a listing line; unreached bytes become DB lines.
 * That listing then feeds the assembler export and the HTML report.
 */
using System.Diagnostics;
using QuadeTia.Explorer8051.Domain.Services;
using QuadeTia.Explorer8051.Factories;

namespace Disassembler.Tests.Explorer8051;

public class DisassemblyServiceTests
{
    // as31 assembled it from:
    //          .org 0000H          ; reset
    //          LJMP start
    //          .org 000BH          ; timer 0 interrupt
    //          RETI
    //          .org 0030H
    // start:   MOV SP,#5FH
    //          SETB EA
    // loop:    ACALL sub
    //          JNB P1.0,loop
    //          SJMP loop
    // sub:     MOV A,P1
    //          RET
    //          .db 74H, 12H        ; never reached
    internal const string SampleProgram = ":03000000020030CB\n:01000B0032C2\n:1000300075815FD2AF113C3090FB80F9E59022745E\n:0100400012AD\n:00000001FF\n";

    /// <summary>
    /// The sample is read again on every access, so no test can see a map changed by another.
    /// </summary>
    private static SortedDictionary<int, byte> SampleMemory => ServiceLocator.Resolve<IAlgorithmService>().ReadIntelHex(SampleProgram);

    /// <summary>
    /// Places the bytes at consecutive addresses from the start given: Memory(0x100, 0x22, 0x04)
    /// maps 0x100 to 22 and 0x101 to 04.
    /// </summary>
    private static Dictionary<int, byte> Memory(int address, params byte[] bytes)
    {
        return bytes.Select((x, i) => (x, i)).ToDictionary(x => address + x.i, x => x.x);
    }

    /// <summary>
    /// Decodes the instruction of the first byte at the given address, with no labels, so every
    /// code address is written as a hex number.
    /// </summary>
    private static string Decode(int address, params byte[] bytes)
    {
        var instruction = ServiceLocator.Resolve<IInstructionSetService>().GetInstruction(bytes[0]);
        return ServiceLocator.Resolve<IOperandDecoder>().DecodeOperands(instruction, bytes, address, _ => null);
    }

    [Fact]
    public void InstructionSetService_GivesTheInstructionOfAnOpcodeOnlyWhereAllItsBytesAreLoaded()
    {
        var service = ServiceLocator.Resolve<IInstructionSetService>();

        Assert.Equal("LCALL", service.GetInstruction(0x12).Mnemonic);
        Assert.Null(service.GetInstruction(0xA5));
        Assert.NotNull(service.GetInstructionAt(SampleMemory, 0x30, out var bytes));
        Assert.Equal([0x75, 0x81, 0x5F], bytes);
        // LCALL needs three bytes but only two are loaded, so no instruction is returned.
        Assert.Null(service.GetInstructionAt(Memory(0, 0x12, 0x00), 0, out _));
    }

    [Fact]
    public void OperandDecoder_WritesRegisterAndBitNamesNumbersAndLabels()
    {
        var decoder = ServiceLocator.Resolve<IOperandDecoder>();
        var instruction = ServiceLocator.Resolve<IInstructionSetService>().GetInstruction(0x30);
        byte[] bytes = [0x30, 0x90, 0xFB];

        Assert.Equal("SP,#5FH", Decode(0x30, 0x75, 0x81, 0x5F));
        // JNB's relative offset FB is -5, counted from the next address 0x3A, which gives 0x35,
        // and the label callback names that address.
        Assert.Equal("P1.0,L0035", decoder.DecodeOperands(instruction, bytes, 0x37, x => x == 0x35 ? "L0035" : null));
        Assert.Equal(0x35, decoder.GetTargetAddress(instruction, bytes, 0x37));
        // MOV A,#data has no code target.
        Assert.Null(decoder.GetTargetAddress(ServiceLocator.Resolve<IInstructionSetService>().GetInstruction(0x74), [0x74, 0x12], 0));
    }

    [Theory]
    [InlineData("30H,P1", 0x0000, new byte[] { 0x85, 0x90, 0x30 })] // MOV direct,direct: source byte first
    [InlineData("0F23H", 0x07FE, new byte[] { 0xE1, 0x23 })] // AJMP: the page of the next instruction
    [InlineData("0100H", 0x0100, new byte[] { 0x80, 0xFE })] // SJMP backward
    [InlineData("20H.3", 0x0000, new byte[] { 0xD2, 0x03 })] // SETB on a RAM bit without a name
    [InlineData("C,/PSW.5", 0x0000, new byte[] { 0xB0, 0xD5 })]
    [InlineData("DPTR,#1234H", 0x0000, new byte[] { 0x90, 0x12, 0x34 })]
    [InlineData("@R1,#0A5H,0003H", 0x0000, new byte[] { 0xB7, 0xA5, 0x00 })]
    public void OperandDecoder_DecodesTheOperandFormsThatAreEasilyGotWrong(string expected, int address, byte[] bytes)
    {
        // The expected texts show the conventions. Hex numbers end in H, with a leading 0 where
        // they start with a letter. Register addresses are written by name. A relative target
        // counts from the next instruction: CJNE at 0 with offset 00 goes to 0003H, and SJMP FE at
        // 0100H goes to 0102H - 2. AJMP at 07FE keeps the page of 0800 and adds the opcode's 7 and
        // the byte 23, giving 0F23H.
        Assert.Equal(expected, Decode(address, bytes));
    }

    [Fact]
    public void ControlFlowAnalysis_FollowsTheCodeFromTheLoadedVectors()
    {
        var starts = ServiceLocator.Resolve<IControlFlowAnalysisService>().FindInstructionStarts(SampleMemory);

        // Instructions are followed from the reset and timer 0 vectors through 0030H onward. 003F
        // and 0040 come after RET and are never reached, so they are absent.
        Assert.Equal([0x00, 0x0B, 0x30, 0x33, 0x35, 0x37, 0x3A, 0x3C, 0x3E], starts);
    }

    [Theory]
    [InlineData(new byte[] { 0x22, 0x04 })] // RET
    [InlineData(new byte[] { 0x80, 0xFE, 0x04 })] // SJMP to itself
    [InlineData(new byte[] { 0x73, 0x04 })] // JMP @A+DPTR
    public void ControlFlowAnalysis_StopsAfterAReturnOrAnUnconditionalJump(byte[] code)
    {
        // No vector is loaded, so the code is followed from its lowest address.
        var starts = ServiceLocator.Resolve<IControlFlowAnalysisService>().FindInstructionStarts(Memory(0x100, code));

        // RET, a jump to itself and an indirect jump each end the path, so the trailing 04 is
        // never taken as an instruction start.
        Assert.Equal([0x100], starts);
    }

    [Fact]
    public void XRefService_ListsTheInstructionsThatReferToEachTarget()
    {
        var memory = SampleMemory;
        var starts = ServiceLocator.Resolve<IControlFlowAnalysisService>().FindInstructionStarts(memory);

        var crossReferences = ServiceLocator.Resolve<IXRefService>().FindCrossReferences(memory, starts);

        // Only targets become keys: 0030 from LJMP, 0035 from JNB and SJMP in address order, and
        // 003C from ACALL.
        Assert.Equal([0x30, 0x35, 0x3C], crossReferences.Keys.Order());
        Assert.Equal([0x37, 0x3A], crossReferences[0x35]);
        Assert.Equal([0x35], crossReferences[0x3C]);
    }

    [Fact]
    public void SymbolService_NamesVectorsAndReferredAddresses()
    {
        var symbols = ServiceLocator.Resolve<ISymbolService>();
        var crossReferences = new Dictionary<int, List<int>> { [0x35] = [0x37] };

        Assert.Equal("TIMER0", symbols.GetLabel(0x0B, crossReferences));
        Assert.Equal("L0035", symbols.GetLabel(0x35, crossReferences));
        // 0x33 is neither a vector nor a referred address.
        Assert.Null(symbols.GetLabel(0x33, crossReferences));
    }

    [Fact]
    public void AlgorithmService_BuildsTheListingOfAHexFile()
    {
        var listing = ServiceLocator.Resolve<IAlgorithmService>().BuildListing(SampleProgram);

        string[] expected =
        [
            "0000|02 00 30|RESET|LJMP|L0030|",
            "000B|32|TIMER0|RETI||",
            "0030|75 81 5F|L0030|MOV|SP,#5FH|Referenced from 0000H",
            "0033|D2 AF||SETB|EA|",
            "0035|11 3C|L0035|ACALL|L003C|Referenced from 0037H, 003AH",
            "0037|30 90 FB||JNB|P1.0,L0035|",
            "003A|80 F9||SJMP|L0035|",
            "003C|E5 90|L003C|MOV|A,P1|Referenced from 0035H",
            "003E|22||RET||",
            "003F|74||DB|74H|",
            "0040|12||DB|12H|",
        ];
        // Each line joins the address, the spaced bytes, the label, the mnemonic, the operands and
        // a comment listing the instructions that refer to it.
        Assert.Equal(expected, listing.Select(x => $"{x.Address:X4}|{x.Bytes}|{x.Label}|{x.Mnemonic}|{x.Operands}|{x.Comment}"));
    }

    [Theory]
    [InlineData(":03000000020030CB\n:01000B0032C3\n", "Line 2: the record's checksum is wrong.")]
    [InlineData(":03000000020030CB\n020030\n", "Line 2 is not an Intel HEX record")]
    [InlineData(":03000000020030CB\n:0300000002003\n", "Line 2 is not an Intel HEX record")]
    [InlineData(":03000000020030CB\n:020000021000EC\n", "Line 2: Extended Segment Address records (type 02) are not supported.")]
    [InlineData(":03000000020030CB\n:020000040001F9\n", "Line 2: Extended Linear Address records (type 04) are not supported.")]
    [InlineData(":00000001FF\n", "The file holds no data records.")]
    public void AlgorithmService_RefusesAMalformedFileNamingTheLine(string intelHexText, string expectedMessage)
    {
        // Each case fails on its second line, or on the file as a whole when it holds only an end
        // record. The message must begin with the line number where there is one.
        var error = Assert.ThrowsAny<Exception>(() => ServiceLocator.Resolve<IAlgorithmService>().BuildListing(intelHexText));

        Assert.StartsWith(expectedMessage, error.Message);
    }

    [Fact]
    public void AsmExportService_WritesSourceThatAs31AssemblesToTheSameBytes()
    {
        // The serial vector's SJMP 0034H goes into SETB EA's operand: a label in the listing but no line of its own.
        var program = ":02002300800F4C\n" + SampleProgram;
        var algorithm = ServiceLocator.Resolve<IAlgorithmService>();
        var listing = algorithm.BuildListing(program);

        var source = ServiceLocator.Resolve<IAsmExportService>().ExportAsm(listing);

        // as31 runs in a throwaway folder and its output is read back; equal byte maps prove the
        // round trip, however the source is laid out.
        var folder = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(folder, "program.asm"), source);
        using (var as31 = Process.Start(new ProcessStartInfo("as31", "-Oprogram.hex program.asm") { WorkingDirectory = folder, RedirectStandardOutput = true, RedirectStandardError = true }))
        {
            as31.WaitForExit();
        }
        var assembled = algorithm.ReadIntelHex(File.ReadAllText(Path.Combine(folder, "program.hex")));
        Directory.Delete(folder, true);
        Assert.Equal(algorithm.ReadIntelHex(program), assembled);
        // A target that falls inside another instruction's bytes is written as a number rather
        // than a label.
        Assert.Contains("SERIAL:\tSJMP 0034H", source);
    }

    [Fact]
    public void ReportingService_WritesEveryLineOnThePageWithTheCircuitBackground()
    {
        var listing = ServiceLocator.Resolve<IAlgorithmService>().BuildListing(SampleProgram);

        var html = ServiceLocator.Resolve<IReportingService>().BuildHtmlReport(listing, "sample <1>.hex");

        Assert.StartsWith("<!DOCTYPE html>", html);
        // The title is HTML-escaped.
        Assert.Contains("<title>sample &lt;1&gt;.hex</title>", html);
        Assert.Contains("circuitback4html.jpg", html);
        // Splitting on the row opening counts one table row for each listing line.
        Assert.Equal(listing.Count, html.Split("<tr><td>").Length - 1);
        Assert.Contains("<td>L0030</td><td>MOV</td><td>SP,#5FH</td>", html);
    }
}
