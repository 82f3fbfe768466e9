/*
 * Builds the path of a background image in a Resources folder under the application's base
 * directory, without checking that the file exists.
 */
using QuadeTia.Explorer8051.Domain.DataAccess;

namespace QuadeTia.Explorer8051.DALXmlResource.Repositories;

public class ResourcePathRepository: IResourcePathRepository
{
    #region IResourcePathRepository Members

    public string GetCircuitBackgroundImagePath()
    {
        return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "circuitback4html.jpg");
    }

    #endregion
    
    #region IDisposable Members

    /// <summary>
    /// Holds no state, so Dispose only suppresses finalization.
    /// </summary>
    public void Dispose()
    {
        GC.SuppressFinalize(this);
    }

    #endregion
}
