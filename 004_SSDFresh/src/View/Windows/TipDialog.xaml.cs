namespace SSDFresh.View.Windows
{
    /// <summary>
    ///     Interaction logic for TipDialog.xaml
    /// </summary>
    public partial class TipDialog
    {
        /// <summary>
        /// All layout and the close button live in TipDialog.xaml.
        /// </summary>
        public TipDialog()
        {
            InitializeComponent();
        }
    }
}
