/*
 * Lets Velopack handle its install and uninstall hooks before any WPF code runs, reporting
 * uninstalls with their version, then starts the App's message loop.
 */
using Disassembler.Updates;
using System;
using Velopack;

namespace Disassembler
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            VelopackApp.Build()
                .OnBeforeUninstallFastCallback(version =>
                {
                    UninstallFeedback.ReportUninstall("8051hexExplorer", version.ToString());
                })
                .Run();

            var application = new App();
            application.InitializeComponent();
            application.Run();
        }
    }
}
