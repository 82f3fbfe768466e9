using System.Diagnostics;

namespace ApplicationBase
{
    public static class Helpers
    {
        public static void OpenWebPage(string url)
        {
            if (string.IsNullOrWhiteSpace(url)) return;

            var sInfo = new ProcessStartInfo(url)
            {
                UseShellExecute = true,
            };
            Process.Start(sInfo);

        }
    }
}
