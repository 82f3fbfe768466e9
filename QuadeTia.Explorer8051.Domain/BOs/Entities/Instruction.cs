using System.Xml.Serialization;

namespace QuadeTia.Explorer8051.Domain.BOs.Entities;

/// <summary>
/// One opcode of the 8051 instruction set, with its operands in Intel's notation.
/// </summary>
public class Instruction
{
    [XmlAttribute]
    public string HexCode { get; set; }

    [XmlAttribute]
    public string Mnemonic { get; set; }

    [XmlAttribute]
    public string Operands { get; set; }

    [XmlAttribute]
    public int Bytes { get; set; }
}
