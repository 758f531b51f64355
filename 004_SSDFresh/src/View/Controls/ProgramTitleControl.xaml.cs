using System.Windows.Controls;

namespace SSDFresh.View.Controls
{
    /// <summary>
    /// Interaction logic for ProgramTitleControl.xaml
    /// </summary>
    public partial class ProgramTitleControl : UserControl
    {
        /// <summary>
        /// Only shows the program title text block.
        /// </summary>
        public ProgramTitleControl()
        {
            InitializeComponent(); 
        }
    }
}
