namespace QuadeTia.Explorer8051.Domain.BOs.Entities;

/// <summary>
/// One line of the disassembly: an instruction, or a data byte that the code never reaches.
/// </summary>
public class ListingLine
{
    /// <summary>
    /// The mnemonic of a data line.
    /// </summary>
    public const string DataMnemonic = "DB";

    public int Address { get; set; }

    /// <summary>
    /// The line's bytes in hexadecimal, separated by spaces ("75 81 0F").
    /// </summary>
    public string Bytes { get; set; }

    public string Label { get; set; }

    public string Mnemonic { get; set; }

    public string Operands { get; set; }

    public string Comment { get; set; }
}
