using System.IO;

namespace ApplicationBase.Models;

/// <summary>
/// The user's settings of a product, saved in its AppSettings.json.
/// </summary>
public class ProductUserSettingData
{
    public bool CheckForUpdateAutomatically { get; set; }
    public DateTime LastTimeCheckedUpdateAutomatically { get; set; }
    public DateTime? FirstRunTimeStamp { get; set; }
    public DateTime? LastRunTimeStamp { get; set; }
    public string LastBrowsedFolderPath { get; set; }

    /// <summary>
    /// The folder a file dialog opens in: the last browsed folder while it still exists.
    /// </summary>
    public string GetInitialDirectory()
    {
        return Directory.Exists(LastBrowsedFolderPath) ? LastBrowsedFolderPath : string.Empty;
    }
}
