/*
 * Disposable source of the path of the circuit background image.
 */
namespace QuadeTia.Explorer8051.Domain.DataAccess;

public interface IResourcePathRepository : IDisposable
{
    string GetCircuitBackgroundImagePath();
}
