using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Input;
using ApplicationBase.Models;
using ApplicationBase.Services;
using ApplicationBase.Tools;
using ApplicationBase.ViewControls;
using Fluent;
using FrameworkExtensions;

namespace ApplicationBase.Views
{
   /// <summary>
   /// Interaction logic for ApplicationBaseWindow.xaml
   /// </summary>
   public partial class ApplicationBaseWindow : IApplicationBaseWindow
   {
      // Data members
      private readonly ProductMetaInfo _productInfo;
      private string _projectFileToLoad;
      private IProjectModel _projectViewModel;
      private bool _windowClosePending;
      private IAppComponent _loadedAppComponent;
      private bool _isSyncingAutoUpdateCheckBox;
      private ShellUpdateCheckResult _stagedUpdate;


      /// <summary>
      /// Creates an instance of Main Window of the Product
      /// </summary>
      /// <param name="projectFilePath"></param>
      public ApplicationBaseWindow(string projectFilePath)
      {
         InitializeComponent();
         _productInfo = QuadeTiaApplication.Current.ProductInfo;
         _projectFileToLoad = projectFilePath;
         // Window title
         Title = BaseWindowTitle;
      }

      /// <summary>
      /// Micro-Manages the placement of Ribbon Title Bar out together with other elements on the title bar.
      /// </summary>
      private void InitializeRibbonTitleBar()
      {
         var titleBar = FindVisualChild<RibbonTitleBar>(this);
         if (titleBar != null)
         {
            // This will yield TitleBarControlsPanel to arrange its children - IT IS VERY IMPORTANT.
            titleBar.InvalidateArrange();
            // This will layout children of TitleBarControlsPanel right away.
            titleBar.UpdateLayout();
         }
      }

      /// <summary>
      /// Occurs during the loading of the application window
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void RibbonWindow_Loaded(object sender, RoutedEventArgs e)
      {
         InitializeRibbonTitleBar();
         // Prepare the product's data folder.
         ProductService.PrepareProductFolder(_productInfo.ProductKey);
         if (_loadedAppComponent != null)
         {
            // Attach the main window to the selected app component and do the prework before loading a file if an app component is selected.
            contentPlaceHolder.Content = _loadedAppComponent;
            performOperationAfterAppComponentIsLoaded();
         }

         _isSyncingAutoUpdateCheckBox = true;
         chkAutoCheckForUpdate.IsChecked = AutomaticUpdateCheckService.IsEnabled(_productInfo.ProductKey);
         _isSyncingAutoUpdateCheckBox = false;
         AutomaticUpdateCheckService.UpdateStaged += showUpdateButton;
         AutomaticUpdateCheckService.RunStartupCheck();
      }

      /// <summary>
      /// Notifies the loaded app component that the window has moved.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void RibbonWindow_OnLocationChanged(object sender, EventArgs e)
      {
         _loadedAppComponent?.BaseWindowLocationChanged();
      }

      private async void RibbonWindow_Closing(object sender, CancelEventArgs e)
      {
         if (_windowClosePending)
         {
            return;
         }
         if (_projectViewModel != null && (!_projectViewModel.IsProjectEmpty || _projectViewModel.IsThisProjectLoadedFromAFile))
         {
            // Ask the user to save the project
            switch (CustomMessageBox.QuestionWithCustomAnswer("Do you want to Save the Project?", _productInfo.ProductName, "Save", "Don't Save"))
            {
               case CustomMessageBoxResult.True:
                  e.Cancel = true; // Cancel the close action for the moment and close after saving the file.
                  _windowClosePending = true;
                  await FileMenuService.SaveProject(this, _projectViewModel);
                  _projectViewModel?.DisposeInstance();
                  break;
               case CustomMessageBoxResult.False:
                  _projectViewModel?.DisposeInstance();
                  break;
               case CustomMessageBoxResult.Cancel:
                  e.Cancel = true;
                  break;
               default:
                  throw new ArgumentOutOfRangeException();
            }
         }
         else
         {
            _projectViewModel?.DisposeInstance();
         }
      }

      public void ExpandAndSelectRibbonTab(RibbonTabItem selectedTab)
      {
         MainWindowRibbon.IsMinimized = false;
         MainWindowRibbon.SelectedTabItem = selectedTab;
      }

      /// <summary>
      /// Swaps the tab of the app component inside the main 'ribbon' tab.
      /// </summary>
      private void setupRibbonTabsForLoadedAppComponent()
      {
         var ribbonTabsFromAppComponent = _loadedAppComponent?.RibbonTabResources?.GetRibbonTabs();
         if (ribbonTabsFromAppComponent != null && ribbonTabsFromAppComponent.Length > 0)
         {
            for (int index = 0; index < ribbonTabsFromAppComponent.Length; index++)
            {
               MainWindowRibbon.Tabs.Insert(index, ribbonTabsFromAppComponent[index]);
            }
         }

         // Setup the commands in the application menu for the selected app component.
         setupApplicationMenuItemsForLoadedAppComponent();
      }

      private void setupApplicationMenuItemsForLoadedAppComponent()
      {
         var appMenuItemsFromAppComponent = _loadedAppComponent?.RibbonTabResources?.GetApplicationMenuItems();
         if (appMenuItemsFromAppComponent != null && appMenuItemsFromAppComponent.Length > 0)
         {
            var insertPosition = ApplicationMenu.Items.IndexOf(menuClose) + 1;
            if (insertPosition <= 0)
            {
               insertPosition = ApplicationMenu.Items.Count;
            }
            foreach (var menuItem in appMenuItemsFromAppComponent)
            {
               ApplicationMenu.Items.Insert(insertPosition, menuItem);
               insertPosition++;
            }
            ApplicationMenu.Items.Insert(insertPosition, new System.Windows.Controls.Separator());
         }
      }


      /// <summary>
      /// Sets the visibility of menus and the tab file based on some conditions
      /// </summary>
      /// <param name="isAppComponent"></param>
      private void setVisibilityOfMenusBasedOnStatus(bool isAppComponent)
      {
         if (isAppComponent)
         {
            menuSave.Visibility = Visibility.Visible;
            menuSaveAs.Visibility = Visibility.Visible;
            menuClose.Visibility = Visibility.Visible;
         }
         else
         {
            MainWindowRibbon.SelectedTabItem = ribbonTabHelp;
            menuClose.Visibility = Visibility.Collapsed;
            menuSave.Visibility = Visibility.Collapsed;
            menuSaveAs.Visibility = Visibility.Collapsed;
         }
      }

      /// <summary>
      /// Executes the operations that needs to be performed after the main component has been loaded.
      /// </summary>
      private void performOperationAfterAppComponentIsLoaded()
      {
         // Note that in some instances, like scanner app, the app component is loaded with a new project
         // at the first time itself. Therefore, the project file to load will be null
         // because we already loaded one to the instance.
         _loadedAppComponent.Initialize(this);
         _projectViewModel = _loadedAppComponent.ProjectViewModel;
         setupRibbonTabsForLoadedAppComponent();
         setVisibilityOfMenusBasedOnStatus(true);
         if (!string.IsNullOrEmpty(_projectFileToLoad) && File.Exists(_projectFileToLoad))
         {
            _loadedAppComponent.LoadProjectFromFilePath(_projectFileToLoad);
            _projectFileToLoad = null;
         }
         else
         {
            _loadedAppComponent.PrepareViewAfterLoadingTheMainComponent();
            if (_loadedAppComponent.RibbonTabResources?.SelectedTabAfterLoading != null)
            {
               ExpandAndSelectRibbonTab(_loadedAppComponent.RibbonTabResources.SelectedTabAfterLoading);
            }
         }
      }

      /// <summary>
      /// Toggles the minimized state of the ribbon on Ctrl+F1
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
      {
         if (e.Key == Key.F1 && Keyboard.IsKeyDown(Key.LeftCtrl))
         {
            MainWindowRibbon.IsMinimized = !MainWindowRibbon.IsMinimized;
         }
      }

      /// <summary>
      /// Dismisses the file menu to a state in which the state of some ribbon tabs are refreshed.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void MainWindow_OnMouseDown(object sender, MouseButtonEventArgs e)
      {
         GrdMain.Focus();
      }

      /// <summary>
      /// Occurs when the file menu gets opened
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void ApplicationMenu_DropDownOpened(object sender, EventArgs e)
      {
         if (ApplicationMenu.IsDropDownOpen)
         {
            var isEmpty = _projectViewModel?.IsProjectEmpty ?? true;
            menuSave.IsEnabled = !isEmpty;
            menuSaveAs.IsEnabled = !isEmpty;
            menuClose.IsEnabled = !isEmpty;
            menuSaveAs.Visibility = _projectViewModel?.IsThisProjectLoadedFromAFile == true ? Visibility.Visible : Visibility.Collapsed;
         }
      }

      #region Methods related to Processing Commands

      /// <summary>
      /// Occurs when an item in the file menu is clicked to create a new project
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void btnNew_Click(object sender, RoutedEventArgs e)
      {
         FileMenuService.NewProject();
      }

      /// <summary>
      /// Occurs when an item in the file menu is clicked to close the current project
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void menuClose_Click(object sender, RoutedEventArgs e)
      {
         _loadedAppComponent.CloseProject();
         SetWindowTitle(BaseWindowTitle);
      }


      /// <summary>
      /// Occurs when an item in the file menu is clicked to open a project
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void btnOpen_Click(object sender, RoutedEventArgs e)
      {
         _loadedAppComponent?.OpenProject();
      }

      /// <summary>
      /// Occurs when an item in the file menu is clicked to save the current project
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private async void btnSave_Click(object sender, RoutedEventArgs e)
      {
         await FileMenuService.SaveProject(this, _projectViewModel);
      }

      /// <summary>
      /// Occurs when an item in the file menu is clicked to save the current project in a new file
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private async void btnSaveAs_Click(object sender, RoutedEventArgs e)
      {
         await FileMenuService.SaveAsProject(this, _projectViewModel);
      }

      /// <summary>
      /// Occurs when an item in the file menu is clicked to exit the software
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void btnExit_Click(object sender, RoutedEventArgs e)
      {
         FileMenuService.Exit();
      }

      private void showUpdateButton(ShellUpdateCheckResult result)
      {
         _stagedUpdate = result;
         btnApplyUpdate.Header = "Update to " + result.Version;
         btnApplyUpdate.Visibility = Visibility.Visible;
      }

      private async void btnApplyUpdate_Click(object sender, RoutedEventArgs e)
      {
         if (_stagedUpdate == null || QuadeTiaApplication.Current is not IShellUpdateService service)
         {
            return;
         }
         await HelpMenuService.ReportOutcomeAsync(service, _stagedUpdate);
      }

      private void chkAutoCheckForUpdate_Changed(object sender, RoutedEventArgs e)
      {
         if (_isSyncingAutoUpdateCheckBox)
         {
            return;
         }
         AutomaticUpdateCheckService.SetEnabled(_productInfo.ProductKey, chkAutoCheckForUpdate.IsChecked == true);
      }

      private async void btnCheckForUpdate_Click(object sender, RoutedEventArgs e)
      {
         var result = await HelpMenuService.CheckForUpdateFromGuiAsync();
         if (result.Outcome == ShellUpdateOutcome.UpdateAvailable)
         {
            showUpdateButton(result);
         }
      }

      private void btnTutorial_Click(object sender, RoutedEventArgs e)
      {
         HelpMenuService.OpenOnlineTutorial(QuadeTiaApplication.Current.ProductInfo.ProductVideoTutorialPageUrl);
      }

      private void btnDocumentation_Click(object sender, RoutedEventArgs e)
      {
         HelpMenuService.OpenOnlineTutorial(QuadeTiaApplication.Current.LoadedAppComponentName != null
            ? BusinessResourceFactory.AppComponentDocUrls[QuadeTiaApplication.Current.LoadedAppComponentName]
            : QuadeTiaApplication.Current.ProductInfo.ProductDocumentationPageUrl);
      }

      private void btnAbout_Click(object sender, RoutedEventArgs e)
      {
         HelpMenuService.ShowAbout();
      }

      #endregion

      #region Implementations of the IApplicationBaseWindow Interface

      /// <summary>
      /// Sets the app component and loads it if the main window is already loaded
      /// </summary>
      /// <param name="component"></param>
      /// <param name="projectFileToLoad"></param>
      public void SetAppComponent(IAppComponent component, string projectFileToLoad)
      {
         _loadedAppComponent = component;
         QuadeTiaApplication.Current.LoadedAppComponentName = component.AppComponentName;
         // The window is already loaded, load the component
         if (IsLoaded)
         {
            using (new WaitCursor())
            {
               contentPlaceHolder.Content = component;
            }
            _projectFileToLoad = projectFileToLoad;
            performOperationAfterAppComponentIsLoaded();
         }
      }

      /// <summary>
      /// Will be called when the user saves or not saves the data from the prompt on closing the window.
      /// This is helpful in shutting down the application later.
      /// </summary>
      public void SaveActionExecuted()
      {
         if (_windowClosePending)
         {
            // Save action completed, so exit the application.
            Application.Current.Shutdown();
         }
      }

      /// <summary>
      /// Gets the title of the Base Window
      /// </summary>
      public string BaseWindowTitle => _productInfo.ProductName + " " + QuadeTiaApplication.Current.AssemblyInfo.ProductVersion.ToShortVersionString();

      /// <summary>
      /// Shows the progress bar in the Main window. Call this in the UI thread
      /// </summary>
      public void ShowBusyIndicator()
      {
         _projectViewModel.IsBusyInProcessing = true;
         overLayGrid.Visibility = Visibility.Visible;
      }

      /// <summary>
      /// Hides the progress bar in the main window. Call this in the UI Thread
      /// </summary>
      public void HideBusyIndicator()
      {
         _projectViewModel.IsBusyInProcessing = false;
         overLayGrid.Visibility = Visibility.Collapsed;
      }

      /// <summary>
      /// Sets the title of the main window
      /// </summary>
      /// <param name="title"></param>
      public void SetWindowTitle(string title)
      {
         Title = title;
      }

      /// <summary>
      /// This method should be called by the app component in the LoadProjectFromFilePath() method as the last steps after loading
      /// an explicit file chosen by the user. It lets the app component prepare its view after the respective file is loaded.
      /// </summary>
      public void PrepareViewAfterLoadingFile()
      {
         _loadedAppComponent.PrepareViewAfterLoadingAFile();
      }

      /// <summary>
      /// Shows the window
      /// </summary>
      public void ShowWindow()
      {
         Show();
      }

      #endregion


      #region Tools Event Handlers

      /// <summary>
      /// Occurs when the number converter button is clicked
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void btnNumberConverter_Click(object sender, RoutedEventArgs e)
      {
         new NumberConverter { Owner = this }.Show();
      }

      #endregion
   }
}
