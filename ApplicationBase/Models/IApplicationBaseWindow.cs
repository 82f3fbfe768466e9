namespace ApplicationBase.Models;

/// <summary>
/// The main window, as the app component and the file menu service see it.
/// </summary>
public interface IApplicationBaseWindow
{
    string BaseWindowTitle { get; }
    void SetAppComponent(IAppComponent component, string projectFileToLoad);
    void SaveActionExecuted();
    void ShowBusyIndicator();
    void HideBusyIndicator();
    void SetWindowTitle(string title);
    void PrepareViewAfterLoadingFile();
    void ShowWindow();
}
