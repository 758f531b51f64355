/*
 * Code-behind that only loads the XAML of this dialog.
 */
namespace SSDFresh.View.Dialogs
{
    public partial class WmiServiceNotRunningDialog
    {
        public WmiServiceNotRunningDialog()
        {
            InitializeComponent();
        }
    }
}
