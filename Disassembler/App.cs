/*
 * Supplies the product key, description, startup window, logo and executing assembly that the
 * inherited application shell asks for, and answers the shell's update requests. A check creates
 * the Velopack service on first use, then reports installer-managed, up to date, available or
 * failed. Applying restarts only if an earlier check on this instance downloaded a release, so the
 * check must run first.
 */
using ApplicationBase;
using ApplicationBase.Models;
using ApplicationBase.Services;
using ApplicationBase.Views;
using Disassembler.AppComponent.Views;
using Disassembler.Updates;
using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using Disassembler.Logo;

namespace Disassembler
{
    /// <summary>
    /// Application shell for the 8051 Disassembler. Opens the main component inside an
    /// <see cref="ApplicationBaseWindow"/> and implements <see cref="IShellUpdateService"/>
    /// over the Velopack updater.
    /// </summary>
    public partial class App : QuadeTiaApplication, IShellUpdateService
    {
        /// <summary>
        /// Program passes the same literal to its uninstall report.
        /// </summary>
        private const string ThisProductKey = "8051hexExplorer";

        /// <summary>
        /// Constructed on first update check, not at app startup.
        /// </summary>
        private readonly Lazy<VelopackUpdateService> _updateService = new(
            () => new VelopackUpdateService(UpdateFeed.ForThisProduct(), UpdateChannel.ForThisArch()));

        public override ProductMetaInfo ProductInfo { get; } = new ProductMetaInfo(ThisProductKey)
        {
            ProductDescription = "This program is written targeting INTEL's 8051 family 8 bit Micro-controllers which can access at most 64KB of code memory. So, this software is limited to only '16 bit address' data records. For the time being, this program is not good for Extended Segment Address Record or Extended Linear Address Record."
        };

        async Task<ShellUpdateCheckResult> IShellUpdateService.CheckForUpdateAsync(CancellationToken cancellationToken)
        {
            var updater = _updateService.Value;
            // The process is not running from a Velopack install, so updates are left to whatever
            // installed it and no feed is contacted.
            if (!updater.IsUpdatable)
            {
                return ShellUpdateCheckResult.InstallerManaged;
            }

            try
            {
                // Resumes on the captured context, which is the UI thread when called from it; a
                // null version means nothing newer was found.
                string? version = await updater.CheckAndStageUpdateAsync(cancellationToken).ConfigureAwait(true);
                return version is null ? ShellUpdateCheckResult.UpToDate : ShellUpdateCheckResult.Available(version);
            }
            catch (Exception)
            {
                // Any failure, cancellation included, is reported as a failed check instead of
                // being thrown.
                return ShellUpdateCheckResult.CheckFailed;
            }
        }

        Task IShellUpdateService.ApplyDownloadedUpdateAndRestartAsync(CancellationToken cancellationToken)
        {
            // Runs synchronously and does nothing unless a previous check downloaded an update.
            _updateService.Value.ApplyUpdateAndRestart();
            return Task.CompletedTask;
        }


        protected override IApplicationBaseWindow GetStartupWindow(string filePathToOpen)
        {
            var window = new ApplicationBaseWindow(filePathToOpen)
            {
                MinWidth = 850, MinHeight = 570
            };
            window.SetAppComponent(new ucMainComponent(), filePathToOpen);
            return window;
        }

        protected override Assembly GetExecutingAssembly()
        {
            return Assembly.GetExecutingAssembly();
        }

        public override ContentControl GetLogoWithText()
        {
            return new icProductLogo();
        }
    }
}
