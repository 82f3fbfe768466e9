/*
 * Base WPF application that a subclass completes by supplying the startup window, product
 * metadata, the executing assembly and a logo control. The constructor subscribes to Startup. The
 * Startup handler passes one command-line argument on as the file path to open, then shows the
 * window the subclass returns. Assembly details are built lazily into a static cache on first
 * access.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using ApplicationBase.Models;

namespace ApplicationBase
{
    public abstract class QuadeTiaApplication : Application
    {
        private IApplicationBaseWindow _mainApplicationBaseWindow;
        private static LightAssemblyInfo _assemblyInfo;
        private readonly DateTime _startTime;

        protected abstract IApplicationBaseWindow GetStartupWindow(string filePathToOpen);

        public abstract ProductMetaInfo ProductInfo { get; }
        protected abstract Assembly GetExecutingAssembly();
        public abstract ContentControl GetLogoWithText();

        public static new QuadeTiaApplication Current => (QuadeTiaApplication)Application.Current;

        protected QuadeTiaApplication()
        {
            _startTime = DateTime.Now;
            // Closing the main window ends the application even if other windows are still open.
            ShutdownMode = ShutdownMode.OnMainWindowClose;
            Startup += QuadeTiaApplication_Startup;
        }


        private void QuadeTiaApplication_Startup(object sender, StartupEventArgs e)
        {
            string fileToOpen = null;

            // Any other argument count, zero or two or more, opens no file and passes null.
            if (e.Args.Length == 1)
            {
                fileToOpen = e.Args[0];
            }

            _mainApplicationBaseWindow = GetStartupWindow(fileToOpen);
            _mainApplicationBaseWindow.ShowWindow();
        }

        public string LoadedAppComponentName { get; set; }

        public LightAssemblyInfo AssemblyInfo
        {
            get
            {
                // The cache is static, so the first computed result is shared by every instance,
                // and later reads do not call GetExecutingAssembly again.
                if (_assemblyInfo == null)
                {
                    var assembly = GetExecutingAssembly();
                    _assemblyInfo = new LightAssemblyInfo
                    {
                        AssemblyLocation = assembly.Location,
                        AssemblyName = assembly.GetName().Name
                    };
                }

                return _assemblyInfo;
            }
        }
    }
}
