namespace ApplicationBase.Services;

/// <summary>
/// The application's in-app updater, where it has one.
/// </summary>
public interface IShellUpdateService
{
    /// <summary>
    /// Looks for an update and downloads it when there is one.
    /// </summary>
    Task<ShellUpdateCheckResult> CheckForUpdateAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Installs the downloaded update and restarts the application.
    /// </summary>
    Task ApplyDownloadedUpdateAndRestartAsync(CancellationToken cancellationToken = default);
}
