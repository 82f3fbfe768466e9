/*
 * Maps interrupt vector addresses to names using the InterruptVectors XML resource, which is
 * deserialized on first use and cached. The address-to-name dictionary is built from that cached
 * array on the first name lookup. Dispose clears both, so later calls rebuild them.
 */
using FrameworkExtensions;
using QuadeTia.Explorer8051.Domain.BOs.Entities;
using QuadeTia.Explorer8051.Domain.DataAccess;

namespace QuadeTia.Explorer8051.DALXmlResource.Repositories;

public class InterruptVectorRepository: IInterruptVectorRepository
{
    #region IInterruptVectorRepository Members
    
    #region Private Methods

    InterruptVector[] _loadedTable;
    /// <summary>
    /// The comparer makes addresses that differ only in letter case find the same name.
    /// </summary>
    Dictionary<string, string> _nameByAddress;

    public string GetInterruptNameByAddress(string address)
    {
        if (string.IsNullOrEmpty(address))
        {
            return null;
        }

        // Build once, then O(1) per call. For a repeated address the first vector wins.
        if (_nameByAddress == null)
        {
            _nameByAddress = ListAllInterruptVectors()
                .GroupBy(x => x.Address, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(x => x.Key, x => x.First().InterruptName, StringComparer.OrdinalIgnoreCase);
        }

        // Returns null for an address with no vector.
        return _nameByAddress.GetValueOrDefault(address);
    }

    public InterruptVector[] ListAllInterruptVectors()
    {
        return _loadedTable ??= Properties.Resources.InterruptVectors.DeserializeFromXMLStr<InterruptVector[]>();
    }
    #endregion
    
    #region IDisposable Members

    public void Dispose()
    {
        _loadedTable = null;
        _nameByAddress = null;
        GC.SuppressFinalize(this);
    }

    #endregion
    
    #endregion
}
