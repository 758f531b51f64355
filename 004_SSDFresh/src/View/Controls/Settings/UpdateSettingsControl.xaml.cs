/*
 * Code-behind whose constructor calls InitializeComponent so the control's XAML markup is loaded
 * on creation.
 */
using System.Windows.Controls;

namespace SSDFresh.View.Controls.Settings
{
    public partial class UpdateSettingsControl : UserControl
    {
        public UpdateSettingsControl()
        {
            InitializeComponent();
        }
    }
}
