/*
 * WPF user control code-behind; InitializeComponent in the constructor creates the elements
 * declared in its XAML.
 */
using System.Windows.Controls;

namespace SSDFresh.View.Controls.Settings
{
    public partial class VersionInformationSettingsControl : UserControl
    {
        public VersionInformationSettingsControl()
        {
            InitializeComponent();
        }
    }
}
