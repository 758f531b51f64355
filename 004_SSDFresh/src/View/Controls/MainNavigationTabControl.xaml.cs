using System.Windows.Controls;
namespace SSDFresh.View.Controls
{
    /// <summary>
    /// Interaction logic for MainNavigationTabControl.xaml
    /// </summary>
    public partial class MainNavigationTabControl : UserControl
    {
        /// <summary>
        /// Buttons that select the main views through the window's SelectViewCommand.
        /// </summary>
        public MainNavigationTabControl()
        {
            InitializeComponent();
        }
    }
}
