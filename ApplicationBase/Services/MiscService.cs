/*
 * Builds the window title from a project file path, a base title and a file operation state,
 * putting the state before the file name.
 */
#region Using Directives

using System.IO;
using ApplicationBase.Models;

#endregion

namespace ApplicationBase.Services;

/// <summary>
/// This static class is designed for handling misc tasks
/// </summary>
public static class MiscService
{
    public static string GetWindowTitle(string jsonSourceFilePath, string title, FileOperationType operationType)
    {
        var projectFileName = Path.GetFileNameWithoutExtension(jsonSourceFilePath);
        var prefix = string.Empty;
        switch (operationType)
        {
            case FileOperationType.None:
                break;
            case FileOperationType.Loading:
            case FileOperationType.Saving:
                // Ongoing operations get an ellipsis, so Loading with "C:\p\Report.json" and "App"
                // gives "Loading... Report - App".
                prefix = $"{operationType}...";
                break;
            default:
                prefix = operationType.ToString();
                break;
        }

        // With no state and no file name, only the base title is returned; with no state but a
        // file name, the result starts with a space, as in " Report - App".
        return !string.IsNullOrWhiteSpace(projectFileName) || !string.IsNullOrWhiteSpace(prefix)
                   ? $"{prefix} {projectFileName} - {title}"
                   : title;
    }
}
