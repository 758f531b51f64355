/*
 * Code-behind for the settings-ok window, whose handler closes it when raised from the markup.
 */
using System.Windows;

namespace SSDFresh.View.Windows
{
    
    public partial class SettingsOkWindow
    {
        public SettingsOkWindow()
        {
            InitializeComponent();
        }

        private void WindowClose(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
