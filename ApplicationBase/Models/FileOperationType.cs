/*
 * The stages of loading or saving a file, or None.
 */
namespace ApplicationBase.Models;

public enum FileOperationType
{
    None,
    Loading,
    Loaded,
    Saving,
    Saved
}
