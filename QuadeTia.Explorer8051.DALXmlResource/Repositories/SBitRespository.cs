/*
 * Looks up bit entries from the Sbits XML resource, deserialized and cached on first use. The
 * by-address dictionary is built from that cached array on the first address lookup. Dispose
 * clears both caches, and the next call reloads them.
 */
using FrameworkExtensions;
using QuadeTia.Explorer8051.Domain.BOs.Entities;
using QuadeTia.Explorer8051.Domain.DataAccess;

namespace QuadeTia.Explorer8051.DALXmlResource.Repositories;

public class SBitRespository: ISBitRespository
{
    #region ISBitRespository Members
    
    #region Private Methods

    SBit[] _loadedTable;
    /// <summary>
    /// Uses a case-insensitive comparer, so addresses differing only in letter case resolve to the
    /// same bit.
    /// </summary>
    Dictionary<string, SBit> _byAddress;

    public SBit GetSbitByAddress(string address)
    {
        if (string.IsNullOrEmpty(address))
        {
            return null;
        }

        // Indexed lookup, built on first call; a first match wins for a repeated address.
        if (_byAddress == null)
        {
            _byAddress = ListAllSbits()
                .GroupBy(x => x.Address, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(x => x.Key, x => x.First(), StringComparer.OrdinalIgnoreCase);
        }

        // Returns null when no bit has this address.
        return _byAddress.GetValueOrDefault(address);
    }

    public SBit[] ListAllSbits()
    {
        return _loadedTable ??= Properties.Resources.Sbits.DeserializeFromXMLStr<SBit[]>();
    }
    
    #endregion

    #region IDisposable Members

    public void Dispose()
    {
        _loadedTable = null;
        _byAddress = null;
        GC.SuppressFinalize(this);
    }

    #endregion
    
    #endregion
}
