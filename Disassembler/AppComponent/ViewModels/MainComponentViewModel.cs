/*
 * Holds a disassembler project as the Intel HEX text it was loaded from and the listing built from
 * that text, and offers both to the file menu service through IProjectModel. Saving returns the
 * stored text unchanged. The ASM export and the HTML report are both produced from the current
 * listing.
 */
using System.Collections.Generic;
using System.IO;
using ApplicationBase.Models;
using CommunityToolkit.Mvvm.ComponentModel;
using QuadeTia.Explorer8051.Domain.BOs.Entities;
using QuadeTia.Explorer8051.Domain.Services;
using QuadeTia.Explorer8051.Factories;

namespace Disassembler.AppComponent.ViewModels
{
    /// <summary>
    /// The disassembler's project: the text of the loaded Intel HEX file and its listing.
    /// </summary>
    public partial class MainComponentViewModel : ObservableObject, IProjectModel
    {
        /// <summary>
        /// These are field initializers, so each service must be registered before the view model
        /// is constructed.
        /// </summary>
        private readonly IAlgorithmService _algorithmService = ServiceLocator.Resolve<IAlgorithmService>();
        private readonly IAsmExportService _asmExportService = ServiceLocator.Resolve<IAsmExportService>();
        private readonly IReportingService _reportingService = ServiceLocator.Resolve<IReportingService>();
        private string _intelHexText;

        [ObservableProperty]
        private List<ListingLine> _listing = [];

        [ObservableProperty]
        private bool _isBusyInProcessing;

        public string LoadedProjectFilePath { get; set; }
        public bool IsThisProjectLoadedFromAFile { get; set; }
        /// <summary>
        /// A project counts as empty until a file's text has been stored, and again after
        /// CloseProject.
        /// </summary>
        public bool IsProjectEmpty => _intelHexText == null;
        public string OpenFileDialogHeader => "Open an Intel HEX file";
        public string SaveFileDialogHeader => "Save the Intel HEX file";
        public string FileDialogFilter => "Intel HEX files (*.hex;*.ihx)|*.hex;*.ihx";
        public string ProjectExtension => "hex";
        /// <summary>
        /// This is null while no file is loaded, since Path.GetFileName returns null for a null
        /// path.
        /// </summary>
        public string ProblemStatement => Path.GetFileName(LoadedProjectFilePath);
        public string AppName { get; set; }
        public string AppAssemblyFilePath { get; set; }
        public string AppAssemblyVersion { get; set; }

        /// <summary>
        /// Builds the listing of the file's text; a malformed file throws, naming the line.
        /// </summary>
        public void PerformTaskAfterLoadingFile(string fileContent)
        {
            // The listing is built first, so a malformed text makes BuildListing throw before
            // either field changes, and the previous project stays intact.
            Listing = _algorithmService.BuildListing(fileContent);
            _intelHexText = fileContent;
        }

        /// <summary>
        /// The project is the Intel HEX text, so saving writes it back.
        /// </summary>
        public string GetContentForSave()
        {
            return _intelHexText;
        }

        public void CloseProject()
        {
            _intelHexText = null;
            LoadedProjectFilePath = null;
            IsThisProjectLoadedFromAFile = false;
            Listing = [];
        }

        public void DisposeInstance()
        {
            // Only the listing is dropped; the stored text and path stay as they are.
            Listing = [];
        }

        public string ExportAsm()
        {
            return _asmExportService.ExportAsm(Listing);
        }

        public string BuildHtmlReport()
        {
            return _reportingService.BuildHtmlReport(Listing, ProblemStatement);
        }
    }
}
