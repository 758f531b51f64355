/*
 * WPF user control code-behind; constructing it calls InitializeComponent to load the
 * markup-defined content.
 */
using System.Windows.Controls;

namespace SSDFresh.View.Controls.Settings
{
    public partial class SupportSettingsControl : UserControl
    {
        public SupportSettingsControl()
        {
            InitializeComponent();
        }
    }
}
