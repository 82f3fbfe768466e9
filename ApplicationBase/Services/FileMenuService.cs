#region Using Directives

using System.Diagnostics;
using System.IO;
using ApplicationBase.Models;
using ApplicationBase.ViewControls;

#endregion

namespace ApplicationBase.Services;

/// <summary>
/// This static class is designed for handling file menu related tasks
/// </summary>
public static class FileMenuService
{
    #region New Project...

    /// <summary>
    /// Creates a new blank instance of the current app which is loaded with an empty project
    /// </summary>
    public static void NewProject()
    {
        try
        {
            Process.Start(Environment.ProcessPath);
        }
        catch (Exception ex)
        {
            CustomMessageBox.ShowError($"Error running a new instance of the application. {Environment.NewLine}{Environment.NewLine}{ex.Message}", "Error");
        }
    }

    #endregion //New Project...

    #region Open Project...

    public static async Task LoadProjectWithFilePath<T>(IApplicationBaseWindow baseWindow, IProjectModel senderProjectViewModel, string filePath)
    {
        // First things first let's display the busy indicator
        baseWindow.ShowBusyIndicator();

        try
        {
            // Refresh window title in loading state
            refreshWindowTitle(baseWindow, senderProjectViewModel.LoadedProjectFilePath, FileOperationType.Loading);

            //load the file content
            var fileContent = File.ReadAllText(filePath);

            // Load the file content in view models
            senderProjectViewModel.PerformTaskAfterLoadingFile(fileContent);
            //preparing for save
            senderProjectViewModel.IsThisProjectLoadedFromAFile = true;
            senderProjectViewModel.LoadedProjectFilePath = filePath;
            baseWindow.PrepareViewAfterLoadingFile();

            //Completed
            baseWindow.HideBusyIndicator();
            // Refresh window title in Loaded state
            refreshWindowTitle(baseWindow, senderProjectViewModel.LoadedProjectFilePath, FileOperationType.Loaded);
            await Task.Delay(1000).ConfigureAwait(true);

            // Refresh window title in None state
            refreshWindowTitle(baseWindow, senderProjectViewModel.LoadedProjectFilePath);
        }
        catch (Exception ex)
        {
            baseWindow.HideBusyIndicator();

            // Refresh window title in None state
            refreshWindowTitle(baseWindow, senderProjectViewModel.LoadedProjectFilePath);
            CustomMessageBox.ShowError($"There were some error on loading the file. Error: {ex.Message}", "Loading Data");
        }
    }
    public static async Task OpenProject<T>(IApplicationBaseWindow baseWindow, IProjectModel senderProjectViewModel)
    {
        var filePath = ShowOpenFileDialog(senderProjectViewModel.OpenFileDialogHeader, senderProjectViewModel.FileDialogFilter, 0).FilePath;
        if (string.IsNullOrEmpty(filePath))
        {
            return;
        }

        // Load the file in current window, if current project is not loaded from a file and there is not any data in project
        if (senderProjectViewModel is not null && !senderProjectViewModel.IsThisProjectLoadedFromAFile && senderProjectViewModel.IsProjectEmpty)
        {
            await LoadProjectWithFilePath<T>(baseWindow, senderProjectViewModel, filePath);
            return;
        }

        // Ok, Let's run a new instance of product with the path of the selected file
        try
        {
            Process.Start(Environment.ProcessPath, $"\"{filePath}\"");
        }
        catch (Exception ex)
        {
            CustomMessageBox.ShowError($"Error running a new instance of the application. {Environment.NewLine}{Environment.NewLine}{ex.Message}", "Error");
        }
    }

    #endregion //Open Project...

    #region Save Project...

    public static async Task SaveProject(IApplicationBaseWindow baseWindow, IProjectModel senderProjectViewModel)
    {
        if (!senderProjectViewModel.IsThisProjectLoadedFromAFile)
        {
            senderProjectViewModel.LoadedProjectFilePath = showSaveFileDialog(senderProjectViewModel, senderProjectViewModel.SaveFileDialogHeader, senderProjectViewModel.FileDialogFilter);
            if (string.IsNullOrEmpty(senderProjectViewModel.LoadedProjectFilePath))
            {
                baseWindow.SaveActionExecuted();
                return;
            }

            senderProjectViewModel.IsThisProjectLoadedFromAFile = true;
        }

        await saveProject(baseWindow, senderProjectViewModel);
    }
    public static async Task SaveAsProject(IApplicationBaseWindow baseWindow, IProjectModel senderProjectViewModel)
    {
        var projectFilePath = showSaveFileDialog(senderProjectViewModel, senderProjectViewModel.SaveFileDialogHeader,
                                                 senderProjectViewModel.FileDialogFilter);
        if (string.IsNullOrEmpty(projectFilePath))
        {
            return;
        }

        senderProjectViewModel.IsThisProjectLoadedFromAFile = true;
        senderProjectViewModel.LoadedProjectFilePath = projectFilePath;

        await saveProject(baseWindow, senderProjectViewModel);
    }

    #endregion //Save Project...

    #region Common

    public static SelectedFileInfoFromDialog ShowOpenFileDialog(string title, string filter, int filterIndex)
    {
        var productMetaInfo = QuadeTiaApplication.Current.ProductInfo;
        var appSettings = ProductService.LoadAppSettings(productMetaInfo.ProductKey);

        var ofd = new Microsoft.Win32.OpenFileDialog
        {
            Title = title,
            InitialDirectory = appSettings.GetInitialDirectory(),
            Filter = filter + "|" + "All files (*.*)|*.*",
            FilterIndex = filterIndex
        };

        if (ofd.ShowDialog() == true)
        {
            appSettings.LastBrowsedFolderPath = Path.GetDirectoryName(ofd.FileName);
            ProductService.SaveAppSettings(appSettings, productMetaInfo.ProductKey);
            return new SelectedFileInfoFromDialog(ofd.FileName, ofd.FilterIndex);
        }

        return new SelectedFileInfoFromDialog("");
    }
    private static string showSaveFileDialog(IProjectModel senderProjectViewModel, string title, string filter, int filterIndex = 0)
    {
        var productMetaInfo = QuadeTiaApplication.Current.ProductInfo;
        var appSettings = ProductService.LoadAppSettings(productMetaInfo.ProductKey);

        var sfd = new Microsoft.Win32.SaveFileDialog
        {
            FileName = senderProjectViewModel.ProblemStatement?.Trim() ?? "",
            Title = title,
            InitialDirectory = appSettings.GetInitialDirectory(),
            Filter = filter + "|" + "All files (*.*)|*.*",
            DefaultExt = senderProjectViewModel.ProjectExtension,
            AddExtension = true,
            FilterIndex = filterIndex
        };

        if (sfd.ShowDialog() == true)
        {
            appSettings.LastBrowsedFolderPath = Path.GetDirectoryName(sfd.FileName);
            ProductService.SaveAppSettings(appSettings, productMetaInfo.ProductKey);
            return sfd.FileName;
        }

        return string.Empty;
    }
    private static async Task saveProject(IApplicationBaseWindow baseWindow, IProjectModel senderProjectViewModel)
    {
        try
        {
            // First things first let's display the busy indicator
            baseWindow.ShowBusyIndicator();

            // Refresh window before saving the file
            refreshWindowTitle(baseWindow, senderProjectViewModel.LoadedProjectFilePath, FileOperationType.Saving);

            var currentApp = QuadeTiaApplication.Current;
            await Task.Run(() =>
            {
                //Save App information
                senderProjectViewModel.AppName = currentApp.ProductInfo.ProductKey;
                var assemblyInfo = currentApp.AssemblyInfo;
                senderProjectViewModel.AppAssemblyFilePath = assemblyInfo.AssemblyLocation;
                senderProjectViewModel.AppAssemblyVersion = assemblyInfo.ProductVersion;

                // Get project data convert to json format and save it as a file
                File.WriteAllText(senderProjectViewModel.LoadedProjectFilePath, senderProjectViewModel.GetContentForSave());
            }).ConfigureAwait(true);

            //Completed
            baseWindow.HideBusyIndicator();

            // Refresh window after saving the file. This is for showing final message for about a second
            refreshWindowTitle(baseWindow, senderProjectViewModel.LoadedProjectFilePath, FileOperationType.Saved);
            await Task.Delay(1000).ConfigureAwait(true);

            // Refresh window title.
            refreshWindowTitle(baseWindow, senderProjectViewModel.LoadedProjectFilePath);
            baseWindow.SaveActionExecuted();
        }
        catch (Exception ex)
        {
            baseWindow.HideBusyIndicator();

            // Refresh window title.
            refreshWindowTitle(baseWindow, senderProjectViewModel.LoadedProjectFilePath);
            CustomMessageBox.ShowError($"There were some error on saving the file. Error: {ex.Message}", "Saving Data");
        }
    }
    private static void refreshWindowTitle(IApplicationBaseWindow baseWindow, string loadedProjectFileName, FileOperationType operationType = FileOperationType.None)
    {
        baseWindow.SetWindowTitle(MiscService.GetWindowTitle(loadedProjectFileName, baseWindow.BaseWindowTitle, operationType));
    }

    #endregion //Common

    #region Exit

    /// <summary>
    /// Terminates The current process
    /// </summary>
    public static void Exit() => Environment.Exit(Environment.ExitCode);

    #endregion //Exit
}
