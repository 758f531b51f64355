/*
 * Code-behind that only loads the XAML of this view.
 */
namespace SSDFresh.View.Views
{
    public partial class IntroductionView
    {
        public IntroductionView()
        {
            InitializeComponent();
        }
    }
}
