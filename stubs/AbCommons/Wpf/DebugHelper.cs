// Stand-in for AbCommons.Helper.DebugHelper of the maker's shared library AbCommons:
// only the member this project calls (IsDesignTime).
using System.ComponentModel;
using System.Windows;

namespace AbCommons.Helper
{
    public static class DebugHelper
    {
        /// <summary>
        /// True while a XAML designer hosts the code rather than the running program.
        /// </summary>
        public static bool IsDesignTime()
        {
            return DesignerProperties.GetIsInDesignMode(new DependencyObject());
        }
    }
}
