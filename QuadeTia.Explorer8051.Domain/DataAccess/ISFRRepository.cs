/*
 * Disposable lookup of special function registers, either one by address text or all of them.
 */
using QuadeTia.Explorer8051.Domain.BOs.Entities;

namespace QuadeTia.Explorer8051.Domain.DataAccess;

public interface ISFRRepository : IDisposable
{
    SFR GetSFRByAddress(string address);
    SFR[] ListAllSFRs();
}
