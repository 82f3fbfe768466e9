using System.Diagnostics;

namespace ApplicationBase
{
    public class LightAssemblyInfo
    {
        public string AssemblyName { get; set; }

        public string AssemblyLocation { get; set; }

        private string _productVersion;
        public string ProductVersion
        {
            get
            {
                if (_productVersion == null && AssemblyLocation != null)
                {
                    _productVersion = FileVersionInfo.GetVersionInfo(AssemblyLocation).ProductVersion;
                }

                return _productVersion;
            }
        }

        private string _friendlyVersionString;

        public string FriendlyVersionString
        {
            get
            {
                if (_friendlyVersionString == null && AssemblyLocation != null)
                {
                    var fvi = FileVersionInfo.GetVersionInfo(AssemblyLocation);
                    _friendlyVersionString = $"{fvi.FileMajorPart}.{fvi.FileMinorPart}.{fvi.FileBuildPart}";
                }

                return _friendlyVersionString ?? "0.0.0";
            }
        }
    }
}
