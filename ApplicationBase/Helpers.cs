/*
 * Opens a URL through the operating system shell and does nothing for null, empty or whitespace
 * input.
 */
using System.Diagnostics;

namespace ApplicationBase
{
    public static class Helpers
    {
        public static void OpenWebPage(string url)
        {
            if (string.IsNullOrWhiteSpace(url)) return;

            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });

        }
    }
}
