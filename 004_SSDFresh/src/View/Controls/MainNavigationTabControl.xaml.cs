using System.Windows.Controls;
namespace SSDFresh.View.Controls
{
    /// <summary>
    /// Interaction logic for MainNavigationTabControl.xaml
    /// </summary>
    public partial class MainNavigationTabControl : UserControl
    {
        /// <summary>
        /// Only an empty grid as a host for navigation content.
        /// </summary>
        public MainNavigationTabControl()
        {
            InitializeComponent();
        }
    }
}
