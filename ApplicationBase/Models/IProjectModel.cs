namespace ApplicationBase.Models;

/// <summary>
/// The project of an app component, as the file menu service loads and saves it.
/// </summary>
public interface IProjectModel
{
    string LoadedProjectFilePath { get; set; }
    bool IsThisProjectLoadedFromAFile { get; set; }
    bool IsProjectEmpty { get; }
    bool IsBusyInProcessing { get; set; }
    string OpenFileDialogHeader { get; }
    string SaveFileDialogHeader { get; }
    string FileDialogFilter { get; }
    string ProjectExtension { get; }

    /// <summary>
    /// The name offered in the save dialog.
    /// </summary>
    string ProblemStatement { get; }
    string AppName { get; set; }
    string AppAssemblyFilePath { get; set; }
    string AppAssemblyVersion { get; set; }
    void PerformTaskAfterLoadingFile(string fileContent);
    string GetContentForSave();
    void DisposeInstance();
}
