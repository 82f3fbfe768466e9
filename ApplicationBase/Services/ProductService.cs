#region Using Directives

using ApplicationBase.Models;
using Helper = FrameworkExtensions.CommonUtils;
using System.IO;
using System.Text.Json;

#endregion

namespace ApplicationBase.Services;

/// <summary>
/// This static class contains stuff related to the current executing product
/// </summary>
public static class ProductService
{
    #region FIELDs
    private static readonly string TheAppDataFolderPath;
    private static readonly JsonSerializerOptions JsonOptions;
    #endregion //Fields

    #region Constructor
    static ProductService()
    {
        JsonOptions = new()
        {
            PropertyNameCaseInsensitive = true,
            WriteIndented = true
        };

        // Set app user directory folder
        TheAppDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
    }

    #endregion // Constructor

    #region Paths

    /// <summary>
    /// Path where the licence key will be saved
    /// </summary>
    public static string GetLicenseKeyFilePath(string productKey)
        => GetProductDataFolderPath(productKey) + "\\LicensedApp.lic";

    private static string CompanyDataFolderPath => TheAppDataFolderPath + "\\QuadeTia Inc";
    public static string GetProductDataFolderPath(string productKey) => CompanyDataFolderPath + "\\" + productKey;

    /// <summary>
    /// Path of the product's app settings JSON file
    /// </summary>
    private static string GetProductAppSettingsFilePath(string productKey)
        => GetProductDataFolderPath(productKey) + "\\AppSettings.json";

    /// <summary>
    /// Prepares the product's data folder.
    /// </summary>
    public static void PrepareProductFolder(string productKey)
    {
        try
        {
            if (Directory.Exists(TheAppDataFolderPath) && Helper.HasWriteAccessToFolder(TheAppDataFolderPath))
            {
                // check whether the app data directory exists. If not, create it
                if (!Directory.Exists(CompanyDataFolderPath))
                {
                    Directory.CreateDirectory(CompanyDataFolderPath);
                }
                // Create the folder for the product
                if (!Directory.Exists(GetProductDataFolderPath(productKey)))
                {
                    Directory.CreateDirectory(GetProductDataFolderPath(productKey));
                }
            }
        }
        catch
        {
            // ignored.
        }
    }
        
    #endregion //Paths

    #region Settings file

    /// <summary>
    /// Saves user settings for this app to disk in a local json file
    /// </summary>
    public static void SaveAppSettings(ProductUserSettingData data, string productKey)
    {
        try
        {
            var fullPath = GetProductAppSettingsFilePath(productKey);

            if (Helper.HasWriteAccessToFolder(TheAppDataFolderPath)
                && Directory.Exists(CompanyDataFolderPath)
                && Directory.Exists(Path.GetDirectoryName(fullPath)!))
            {
                var json = JsonSerializer.Serialize(data, JsonOptions);
                File.WriteAllText(fullPath, json);
            }
        }
        catch
        {
            // ignored
        }
    }

    /// <summary>
    /// Loads file contents into target, done this way to enable load into viewmodel property
    /// </summary>
    /// <param name="productKey">The product key.</param>
    public static ProductUserSettingData LoadAppSettings(string productKey)
    {
        try
        {
            var filePath = GetProductAppSettingsFilePath(productKey);
            if (File.Exists(filePath))
            {
                var json = File.ReadAllText(filePath);

                return JsonSerializer.Deserialize<ProductUserSettingData>(json, JsonOptions) ?? new()
                {
                    CheckForUpdateAutomatically = true,
                    LastTimeCheckedUpdateAutomatically = DateTime.MinValue
                };
            }
            else
                return new()
                {
                    CheckForUpdateAutomatically = true,
                    LastTimeCheckedUpdateAutomatically = DateTime.MinValue
                };
        }
        catch
        {
            return new()
            {
                CheckForUpdateAutomatically = true,
                LastTimeCheckedUpdateAutomatically = DateTime.MinValue
            };
        }
    }

    #endregion //Settings file
}
