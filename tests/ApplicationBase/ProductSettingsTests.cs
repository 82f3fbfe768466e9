/*
 * Exercises the per-product settings kept on disk. Each test instance takes a unique product key,
 * prepares that key's folder in its constructor and deletes it in Dispose, so no test sees
 * settings saved by another. The tests cover the defaults before any save, a save-and-reload round
 * trip, the rule for a dialog's initial folder, and the automatic update flag, which is stored in
 * the same settings.
 */
using ApplicationBase.Services;

namespace Disassembler.Tests.ApplicationBase;

public class ProductSettingsTests : IDisposable
{
    /// <summary>
    /// A random key without dashes keeps this test's folder apart from real product data and from
    /// every other test run.
    /// </summary>
    private readonly string _productKey = "test-" + Guid.NewGuid().ToString("N");

    static ProductSettingsTests()
    {
        // A fresh machine may not have the folder that ProductService keeps the settings under.
        Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify));
    }

    public ProductSettingsTests()
    {
        ProductService.PrepareProductFolder(_productKey);
    }

    public void Dispose()
    {
        // Cleanup deletes the settings file, then the whole product folder with everything in it.
        var productFolderPath = ProductService.GetProductDataFolderPath(_productKey);
        File.Delete(productFolderPath + "\\AppSettings.json");
        Directory.Delete(productFolderPath, true);
    }

    [Fact]
    public void ProductService_GivesTheDefaultsUntilSettingsAreSavedAndThenReadsThemBack()
    {
        var defaults = ProductService.LoadAppSettings(_productKey);
        Assert.True(defaults.CheckForUpdateAutomatically);
        Assert.Equal(DateTime.MinValue, defaults.LastTimeCheckedUpdateAutomatically);
        Assert.Null(defaults.FirstRunTimeStamp);

        defaults.LastBrowsedFolderPath = Path.GetTempPath();
        defaults.FirstRunTimeStamp = new DateTime(2026, 1, 2);
        ProductService.SaveAppSettings(defaults, _productKey);

        var saved = ProductService.LoadAppSettings(_productKey);
        Assert.Equal(new DateTime(2026, 1, 2), saved.FirstRunTimeStamp);
        Assert.Equal(Path.GetTempPath(), saved.GetInitialDirectory());
    }

    [Fact]
    public void ProductUserSettingData_OpensDialogsInTheLastFolderOnlyWhileItExists()
    {
        var settings = ProductService.LoadAppSettings(_productKey);
        settings.LastBrowsedFolderPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        // A remembered folder that no longer exists gives an empty string, not the stored path.
        Assert.Equal(string.Empty, settings.GetInitialDirectory());
    }

    [Fact]
    public void AutomaticUpdateCheckService_SavesCheckAutomatically()
    {
        Assert.True(AutomaticUpdateCheckService.IsEnabled(_productKey));

        AutomaticUpdateCheckService.SetEnabled(_productKey, false);

        Assert.False(AutomaticUpdateCheckService.IsEnabled(_productKey));
        Assert.False(ProductService.LoadAppSettings(_productKey).CheckForUpdateAutomatically);
        // A null product key reports the check as disabled rather than throwing.
        Assert.False(AutomaticUpdateCheckService.IsEnabled(null));
    }
}
