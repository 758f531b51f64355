/*
 * Code-behind for a user control whose constructor only loads its XAML content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace SSDFresh.View.Controls
{
    /// <summary>
    /// Interaction logic for TitleBarNavigationControl.xaml
    /// </summary>
    public partial class TitleBarNavigationControl : UserControl
    {
        public TitleBarNavigationControl()
        {
            InitializeComponent();
        }
    }
}
