using System;
using System.Threading;
using System.Threading.Tasks;
using Velopack;
using Velopack.Sources;

namespace Disassembler.Updates
{
    /// <summary>
    /// Checks, downloads and applies updates from this product's feed through Velopack.
    /// </summary>
    public sealed class VelopackUpdateService
    {
        private readonly UpdateManager _updateManager;
        private UpdateInfo? _pendingUpdate;

        /// <summary>
        /// Creates an update manager for the given feed URL and release channel.
        /// </summary>
        public VelopackUpdateService(string feedBaseUrl, string channel)
        {
            _updateManager = new UpdateManager(
                new SimpleWebSource(feedBaseUrl, null, 30),
                new UpdateOptions { ExplicitChannel = channel },
                locator: null);
        }

        /// <summary>
        /// Whether this process is running from a Velopack install.
        /// </summary>
        public bool IsUpdatable => _updateManager.IsInstalled;

        /// <summary>
        /// Checks the feed and downloads a newer release if one exists. Returns the new version's
        /// string form when one was found and downloaded, or <c>null</c> when the install is
        /// already current.
        /// </summary>
        public async Task<string?> CheckAndStageUpdateAsync(CancellationToken cancellationToken)
        {
            UpdateInfo? info = await _updateManager.CheckForUpdatesAsync().ConfigureAwait(false);
            if (info is null)
            {
                _pendingUpdate = null;
                return null;
            }

            await _updateManager.DownloadUpdatesAsync(info, progress: null, cancelToken: cancellationToken)
                .ConfigureAwait(false);
            _pendingUpdate = info;
            return info.TargetFullRelease.Version.ToString();
        }

        /// <summary>
        /// Applies the update downloaded by <see cref="CheckAndStageUpdateAsync"/> and restarts.
        /// Does nothing when the app is not installed or nothing has been downloaded.
        /// </summary>
        public void ApplyUpdateAndRestart()
        {
            if (!_updateManager.IsInstalled || _pendingUpdate is null)
            {
                return;
            }

            _updateManager.ApplyUpdatesAndRestart(_pendingUpdate);
        }
    }
}
