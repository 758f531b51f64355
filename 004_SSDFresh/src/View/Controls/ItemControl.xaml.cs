using System.Windows.Controls;

namespace SSDFresh.View.Controls
{
    /// <summary>
    /// Interaction logic for ItemControl.xaml
    /// </summary>
    public partial class ItemControl : UserControl
    {
        /// <summary>
        /// Only shows a header label; no logic of its own.
        /// </summary>
        public ItemControl()
        {
            InitializeComponent();
        }
    }
}
