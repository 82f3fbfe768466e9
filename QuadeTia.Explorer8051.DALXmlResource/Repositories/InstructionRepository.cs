/*
 * Serves the instruction table from the embedded InstructionSet XML resource, which is
 * deserialized on first use and cached in _loadedTable. Every query goes through
 * ListAllInstructions, and the hex-code lookup adds a second, lazily built dictionary over that
 * same array. Dispose drops both caches, so a later call deserializes the resource again.
 */
using FrameworkExtensions;
using QuadeTia.Explorer8051.Domain.BOs.Entities;
using QuadeTia.Explorer8051.Domain.DataAccess;

namespace QuadeTia.Explorer8051.DALXmlResource.Repositories;

public class InstructionRepository: IInstructionRepository
{
    #region IInstructionRepository Members

    /// <summary>
    /// Distinct removes repeats when one mnemonic has several operand forms, so each mnemonic
    /// appears once, sorted with the default string comparer.
    /// </summary>
    public string[] GetAllMnemonics() 
    {
        return ListAllInstructions()
            .Select(x=>x.Mnemonic).Distinct()
            .Order()
            .ToArray();
    }
    
    #region Private Methods

    /// <summary>
    /// Stays null until the first load; the ??= below makes that load happen once per instance.
    /// </summary>
    Instruction[] _loadedTable;
    public Instruction[] ListAllInstructions()
    {
        return _loadedTable ??= Properties.Resources.InstructionSet.DeserializeFromXMLStr<Instruction[]>();
    }

    /// <summary>
    /// Keyed case-insensitively by HexCode, and built on the first GetInstructionByHexCode call.
    /// </summary>
    Dictionary<string, Instruction> _byHexCode;

    /// <summary>
    /// Matches the mnemonic exactly and case-sensitively; an unknown mnemonic gives an empty array.
    /// </summary>
    public string[] GetAllOperandsForMnemonic(string mnemonic)
    {
        return ListAllInstructions()
            .Where(x=>x.Mnemonic == mnemonic)
            .Select(x=>x.Operands).Distinct()
            .Order()
            .ToArray();
    }

    public Instruction GetInstructionByMnemonicAndOperand(string mnemonic, string operand)
    {
        return
            ListAllInstructions()
                .FirstOrDefault(x => x.Mnemonic == mnemonic && x.Operands == operand);
    }

    /// <summary>
    /// Returns the first table entry for the mnemonic, whatever its operands, or null when none
    /// matches.
    /// </summary>
    public Instruction GetSingleInstructionByMnemonic(string mnemonic)
    {
        return
                ListAllInstructions()
                    .FirstOrDefault(x=>x.Mnemonic == mnemonic);
    }

    public Instruction GetInstructionByHexCode(string hexCode)
    {
        if (string.IsNullOrEmpty(hexCode))
        {
            return null;
        }

        // Build the HexCode => Instruction dictionary lazily, on first call. For
        // colliding HexCodes the first instruction wins.
        if (_byHexCode == null)
        {
            _byHexCode = ListAllInstructions()
                .GroupBy(x => x.HexCode, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(x => x.Key, x => x.First(), StringComparer.OrdinalIgnoreCase);
        }

        // Returns null when no instruction has this hex code.
        return _byHexCode.GetValueOrDefault(hexCode);
    }

    #endregion
    
    #region IDisposable Members

    public void Dispose()
    {
        _loadedTable = null;
        _byHexCode = null;
        GC.SuppressFinalize(this);
    }

    #endregion
    
    #endregion
}
