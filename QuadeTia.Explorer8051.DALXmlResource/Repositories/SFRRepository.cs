/*
 * Serves special function register entries from the SFRs XML resource, deserialized once and
 * cached. GetSFRByAddress builds a case-insensitive address index from that cached array the first
 * time it runs. Dispose discards both caches, so a later call reloads the resource.
 */
using FrameworkExtensions;
using QuadeTia.Explorer8051.Domain.BOs.Entities;
using QuadeTia.Explorer8051.Domain.DataAccess;

namespace QuadeTia.Explorer8051.DALXmlResource.Repositories;

public class SFRRepository: ISFRRepository
{
    #region ISFRRepository Members

    #region Private Methods

    SFR[] _loadedTable;
    /// <summary>
    /// Null until the first GetSFRByAddress call fills it from ListAllSFRs.
    /// </summary>
    Dictionary<string, SFR> _byAddress;

    public SFR GetSFRByAddress(string address)
    {
        if (string.IsNullOrEmpty(address))
        {
            return null;
        }

        // Indexed lookup, built on first call; "first wins" for a repeated address.
        if (_byAddress == null)
        {
            _byAddress = ListAllSFRs()
                .GroupBy(x => x.Address, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(x => x.Key, x => x.First(), StringComparer.OrdinalIgnoreCase);
        }

        // An address with no register gives null.
        return _byAddress.GetValueOrDefault(address);
    }

    public SFR[] ListAllSFRs()
    {
        return _loadedTable ??= Properties.Resources.SFRs.DeserializeFromXMLStr<SFR[]>();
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
