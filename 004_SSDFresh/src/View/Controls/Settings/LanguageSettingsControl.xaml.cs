/*
 * Code-behind for a WPF user control whose constructor builds its XAML-declared layout through
 * InitializeComponent.
 */
using System.Windows.Controls;


namespace SSDFresh.View.Controls.Settings
{
    public partial class LanguageSettingsControl : UserControl
    {
        public LanguageSettingsControl()
        {
            InitializeComponent();
        }
    }
}
