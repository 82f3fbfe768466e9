/*
 * Disposable lookup of bit definitions, either one by address text or all of them.
 */
using QuadeTia.Explorer8051.Domain.BOs.Entities;

namespace QuadeTia.Explorer8051.Domain.DataAccess;

public interface ISBitRespository : IDisposable
{
    SBit GetSbitByAddress(string address);
    SBit[] ListAllSbits();
}
