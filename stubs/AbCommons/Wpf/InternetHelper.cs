// Stand-in for AbCommons.Helper.InternetHelper of the maker's shared library AbCommons:
// only the member this project calls (OpenUrl).
using System.Diagnostics;

namespace AbCommons.Helper
{
    public static class InternetHelper
    {
        /// <summary>
        /// Opens the URL with the program the shell has for it, normally the default browser.
        /// </summary>
        public static void OpenUrl(string url)
        {
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }
    }
}
