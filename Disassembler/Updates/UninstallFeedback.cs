using System;
using System.Diagnostics;
using System.Management;
using System.Net.Http;

namespace Disassembler.Updates
{
    /// <summary>
    /// Reports an uninstall in one of two ways:
    /// <list type="bullet">
    /// <item>Manual uninstall -> open the feedback page in the default browser.</item>
    /// <item>Silent uninstall (parent command line carries <c>--silent</c>) -> request the same
    ///   URL in the background, so no browser window pops up.</item>
    /// </list>
    /// All failures are swallowed and the background request is bounded by a 3s timeout.
    /// </summary>
    public static class UninstallFeedback
    {
        private static readonly TimeSpan PingTimeout = TimeSpan.FromSeconds(3);
        private const string ListenerBaseUrl = "https://listener.feedback.example/uninstallproduct/";

        /// <summary>
        /// The feedback URL for this product (<c>/{productKey}</c>, with an optional
        /// <c>version</c> query param).
        /// </summary>
        public static string BuildFeedbackUrl(string productKey, string version)
        {
            string url = ListenerBaseUrl + Uri.EscapeDataString(productKey);
            return string.IsNullOrWhiteSpace(version)
                ? url
                : url + "?version=" + Uri.EscapeDataString(version);
        }

        /// <summary>
        /// Called from the Velopack OnBeforeUninstallFastCallback. Decides between the
        /// background request and opening the page. Never throws: on any failure it returns
        /// without reporting.
        /// </summary>
        public static void ReportUninstall(string productKey, string version)
        {
            if (string.IsNullOrWhiteSpace(productKey))
            {
                return;
            }

            string url = BuildFeedbackUrl(productKey, version);
            if (IsUnattendedUninstall())
            {
                pingQuietly(url);
            }
            else
            {
                openFeedbackPage(url);
            }
        }

        /// <summary>
        /// True when the parent process command line carries <c>--silent</c>. WMI access can be
        /// blocked, so any failure here defaults to the manual path.
        /// </summary>
        public static bool IsUnattendedUninstall()
        {
            try
            {
                var parentCommandLine = getParentCommandLine();
                return parentCommandLine != null && parentCommandLine.Contains("--silent", StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static string? getParentCommandLine()
        {
            uint parentProcessId = 0;
            using (var searcher = new ManagementObjectSearcher($"SELECT ParentProcessId FROM Win32_Process WHERE ProcessId = {Environment.ProcessId}"))
            foreach (ManagementBaseObject row in searcher.Get())
            {
                using (row)
                {
                    parentProcessId = (uint)(row["ParentProcessId"] ?? 0u);
                    break;
                }
            }

            if (parentProcessId == 0)
            {
                return null;
            }

            using (var searcher = new ManagementObjectSearcher($"SELECT CommandLine FROM Win32_Process WHERE ProcessId = {parentProcessId}"))
            foreach (ManagementBaseObject row in searcher.Get())
            {
                using (row)
                {
                    return row["CommandLine"] as string;
                }
            }

            return null;
        }

        private static void pingQuietly(string url)
        {
            try
            {
                using var client = new HttpClient { Timeout = PingTimeout };
                client.GetAsync(url).GetAwaiter().GetResult();
            }
            catch (Exception)
            {
                // Best effort: an offline machine or a firewalled host must never
                // break the uninstall that has already started.
            }
        }

        private static void openFeedbackPage(string url)
        {
            try
            {
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
            catch (Exception)
            {
                // No default browser registered or the shell handoff is blocked: the uninstall
                // itself still proceeds.
            }
        }
    }
}
