using QuadeTia.Explorer8051.Domain.BOs.Entities;

namespace QuadeTia.Explorer8051.Domain.Services;

public interface IAlgorithmService
{
    /// <summary>
    /// The bytes of an Intel HEX text by address. Throws, naming the line, on a malformed record.
    /// </summary>
    SortedDictionary<int, byte> ReadIntelHex(string intelHexText);

    /// <summary>
    /// The disassembly of an Intel HEX text.
    /// </summary>
    List<ListingLine> BuildListing(string intelHexText);
}
