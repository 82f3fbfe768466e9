/*
 * Lookups of interrupt vectors: a name by hexadecimal address, or the whole list.
 */
using QuadeTia.Explorer8051.Domain.BOs.Entities;

namespace QuadeTia.Explorer8051.Domain.DataAccess;

public interface IInterruptVectorRepository : IDisposable
{
    string GetInterruptNameByAddress(string address);
    InterruptVector[] ListAllInterruptVectors();
}
