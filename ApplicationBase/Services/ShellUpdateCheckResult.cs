namespace ApplicationBase.Services;

using ApplicationBase.Models;

/// <summary>
/// The answer from a single look for an update.
/// </summary>
/// <param name="Outcome">What the check found.</param>
/// <param name="Version">
/// The version to install, present only when <see cref="ShellUpdateOutcome.UpdateAvailable"/>
/// and empty otherwise.
/// </param>
public sealed record ShellUpdateCheckResult(ShellUpdateOutcome Outcome, string Version)
{
    /// <summary>Nothing is on offer.</summary>
    public static ShellUpdateCheckResult UpToDate { get; } = new(ShellUpdateOutcome.UpToDate, string.Empty);

    /// <summary>
    /// The application has no in-app updater; its updates are delivered by the installer.
    /// </summary>
    public static ShellUpdateCheckResult InstallerManaged { get; } = new(ShellUpdateOutcome.InstallerManaged, string.Empty);

    /// <summary>
    /// Something is ready to install. This is what the user is asked about.
    /// </summary>
    public static ShellUpdateCheckResult Available(string version) => new(ShellUpdateOutcome.UpdateAvailable, version);
    
    
    /// <summary>
    /// The check could not be completed.
    /// </summary>
    public static ShellUpdateCheckResult CheckFailed { get; } = new(ShellUpdateOutcome.CheckFailed, string.Empty);
}
