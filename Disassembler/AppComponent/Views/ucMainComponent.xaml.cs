/*
 * Hosts the disassembler's view inside the main window. It gives the window one ribbon tab and two
 * File menu entries. Opening and loading go through the file menu service, with the view model as
 * the project. It also writes the ASM export or the HTML report to a file the user picks.
 * Initialize must run before a project is opened or loaded, because it supplies the window that
 * those calls pass on and sets the view model as data context.
 */
using System;
using System.IO;
using System.Windows;
using ApplicationBase.Models;
using ApplicationBase.Services;
using ApplicationBase.ViewControls;
using Disassembler.AppComponent.ViewModels;
using Fluent;
using Microsoft.Win32;

namespace Disassembler.AppComponent.Views
{
    /// <summary>
    /// Interaction logic for ucMainComponent.xaml: the disassembly of an Intel HEX file.
    /// </summary>
    public partial class ucMainComponent : IAppComponent
    {
        private readonly MainComponentViewModel _viewModel = new();
        private IApplicationBaseWindow _baseWindow;

        public ucMainComponent()
        {
            InitializeComponent();
            // The same tab object is both the component's only ribbon tab and the tab selected
            // after a file loads.
            var disassemblerTab = (RibbonTabItem)Resources["tabDisassembler"];
            RibbonTabResources = new RibbonTabResources(
                [disassemblerTab],
                [(MenuItem)Resources["menuExportAsm"], (MenuItem)Resources["menuHtmlReport"]],
                disassemblerTab);
        }

        #region IAppComponent Members

        public string AppComponentName => "Disassembler8051";

        public IProjectModel ProjectViewModel => _viewModel;

        public RibbonTabResources RibbonTabResources { get; }

        public void Initialize(IApplicationBaseWindow baseWindow)
        {
            _baseWindow = baseWindow;
            DataContext = _viewModel;
        }

        public async void OpenProject()
        {
            await FileMenuService.OpenProject<MainComponentViewModel>(_baseWindow, _viewModel);
        }

        public async void LoadProjectFromFilePath(string filePath)
        {
            await FileMenuService.LoadProjectWithFilePath<MainComponentViewModel>(_baseWindow, _viewModel, filePath);
        }

        public void CloseProject()
        {
            _viewModel.CloseProject();
        }

        public void PrepareViewAfterLoadingTheMainComponent()
        {
        }

        public void PrepareViewAfterLoadingAFile()
        {
            // An empty listing has no first line to scroll to, so the grid is left as it is.
            if (_viewModel.Listing.Count > 0)
            {
                gridListing.ScrollIntoView(_viewModel.Listing[0]);
            }
        }

        public void BaseWindowLocationChanged()
        {
        }

        #endregion

        private void btnExportAsm_Click(object sender, RoutedEventArgs e)
        {
            saveTextFile("Export ASM", "ASM files (*.asm)|*.asm", "asm", _viewModel.ExportAsm);
        }

        private void btnHtmlReport_Click(object sender, RoutedEventArgs e)
        {
            saveTextFile("HTML Report", "HTML files (*.html)|*.html", "html", _viewModel.BuildHtmlReport);
        }

        /// <summary>
        /// Asks for a target file and only then calls getText, so nothing is built when the dialog
        /// is cancelled. The default name is the loaded file's name without its extension, or empty
        /// when no file is loaded.
        /// </summary>
        private void saveTextFile(string title, string filter, string extension, Func<string> getText)
        {
            var sfd = new SaveFileDialog
            {
                Title = title,
                Filter = filter,
                DefaultExt = extension,
                AddExtension = true,
                FileName = Path.GetFileNameWithoutExtension(_viewModel.LoadedProjectFilePath) ?? string.Empty
            };

            if (sfd.ShowDialog() == true)
            {
                try
                {
                    // getText runs inside the try, so a failure while building the text is
                    // reported in the same error dialog as a failure to write.
                    File.WriteAllText(sfd.FileName, getText());
                }
                catch (Exception ex)
                {
                    CustomMessageBox.ShowError($"There were some error on saving the file. Error: {ex.Message}", title);
                }
            }
        }
    }
}
