namespace ApplicationBase.Models;

/// <summary>
/// The component that the main window hosts: its view, its project and its ribbon tabs.
/// </summary>
public interface IAppComponent
{
    /// <summary>
    /// The component's name in the business resources' AppComponentDocUrls.
    /// </summary>
    string AppComponentName { get; }
    IProjectModel ProjectViewModel { get; }
    RibbonTabResources RibbonTabResources { get; }
    void Initialize(IApplicationBaseWindow baseWindow);
    void OpenProject();
    void LoadProjectFromFilePath(string filePath);
    void CloseProject();
    void PrepareViewAfterLoadingTheMainComponent();
    void PrepareViewAfterLoadingAFile();
    void BaseWindowLocationChanged();
}
