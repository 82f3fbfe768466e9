namespace ApplicationBase.Models;

/// <summary>
/// The button of a message dialog: True for Yes (or Ok), False for No. Cancel comes first, so that a
/// dialog closed without a button answers Cancel.
/// </summary>
public enum CustomMessageBoxResult
{
    Cancel,
    True,
    False
}
