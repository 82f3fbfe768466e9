#region Using Directives

using ApplicationBase.Models;
using ApplicationBase.ViewControls;
using ApplicationBase.ViewModels;
using ApplicationBase.Views;

#endregion

namespace ApplicationBase.Services;

/// <summary>
/// This static class is designed for handling help menu related tasks
/// </summary>
public static class HelpMenuService
{
    private const string UpdatesComeFromTheInstallerMessage = "This copy is not a packaged installation, so it has no in-app updater. Updates for it are delivered by the installer.";

    #region About

    /// <summary>
    /// Shows the Modal form About specific the program
    /// </summary>
    public static void ShowAbout()
    {
        new AboutWindow
        {
            DataContext = new AboutViewModel(),
            Owner = QuadeTiaApplication.Current.MainWindow
        }.ShowDialog();
    }

    #endregion

    #region Online Tutorial / Support

    public static void OpenOnlineTutorial(string productDocPageUrl) => Helpers.OpenWebPage(productDocPageUrl);

    #endregion //Online Tutorial / Support

    #region Check for Update

    /// <summary>
    /// Runs the Help menu's "Check for Update" command and always gives the user an answer.
    /// When the application does not implement <see cref="IShellUpdateService"/>, the user is
    /// told that updates are delivered by the installer.
    /// </summary>
    /// <returns>What the check found.</returns>
    public static async Task<ShellUpdateCheckResult> CheckForUpdateFromGuiAsync()
    {
        if (QuadeTiaApplication.Current is not IShellUpdateService updateService)
        {
            CustomMessageBox.ShowInfo(UpdatesComeFromTheInstallerMessage, "Check for Update");
            return ShellUpdateCheckResult.InstallerManaged;
        }

        var result = await updateService.CheckForUpdateAsync();
        await ReportOutcomeAsync(updateService, result);
        return result;
    }

    /// <summary>
    /// Tells the user what a finished check found, and installs a ready update when the user agrees.
    /// </summary>
    public static async Task ReportOutcomeAsync(IShellUpdateService updateService, ShellUpdateCheckResult result)
    {
        switch (result.Outcome)
        {
            case ShellUpdateOutcome.InstallerManaged:
                CustomMessageBox.ShowInfo(UpdatesComeFromTheInstallerMessage, "Check for Update");
                break;

            case ShellUpdateOutcome.UpToDate:
                CustomMessageBox.ShowInfo($"You are using the latest version.{Environment.NewLine}No update is available at this time.", "No Update Available");
                break;

            case ShellUpdateOutcome.CheckFailed:
                CustomMessageBox.ShowError($"The update service could not be reached.{Environment.NewLine}Please check your internet connection and try again.", "Check for Update");
                break;

            case ShellUpdateOutcome.UpdateAvailable:
                var answer = CustomMessageBox.QuestionWithCustomAnswer(
                    $"Version {result.Version} is ready to install.{Environment.NewLine}{Environment.NewLine}" +
                    "It has already been downloaded. Installing takes a moment and restarts the application.",
                    "Update Available",
                    "Install and restart", "Not now");

                if (answer == CustomMessageBoxResult.True)
                    await updateService.ApplyDownloadedUpdateAndRestartAsync();
                break;

            default:
                throw new ArgumentOutOfRangeException(nameof(result), result.Outcome, "Unknown update outcome.");
        }
    }

    #endregion
}
