// Stand-in for AbCommons.Helpers.ApplicationContextHelper of the maker's shared library AbCommons:
// only IsAdministrator(), answered from the rights of the running process.
using System.Runtime.InteropServices;

namespace AbCommons.Helpers
{
    public static class ApplicationContextHelper
    {
        [DllImport("shell32.dll")]
        private static extern bool IsUserAnAdmin();

        [DllImport("libc")]
        private static extern uint geteuid();

        public static bool IsAdministrator()
        {
            return RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? IsUserAnAdmin() : geteuid() == 0;
        }
    }
}
