/*
 * Code-behind for the settings-changed window, whose handler closes it when raised from the
 * markup.
 */
using System.Windows;

namespace SSDFresh.View.Windows
{
    public partial class SettingsChangedWindow
    {
        public SettingsChangedWindow()
        {
            InitializeComponent();
        }

        private void WindowClose(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
