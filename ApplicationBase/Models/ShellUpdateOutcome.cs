namespace ApplicationBase.Models;

/// <summary>
/// What a look for an update found. The zero value is none of them.
/// </summary>
public enum ShellUpdateOutcome
{
    UpToDate = 1,
    InstallerManaged,
    UpdateAvailable,
    CheckFailed
}
