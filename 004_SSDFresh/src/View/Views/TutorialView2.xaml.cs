/*
 * Code-behind for the second tutorial view; it only loads its markup.
 */
using System.Windows;

namespace SSDFresh.View.Views
{
    public partial class TutorialView2
    {
        public TutorialView2()
        {
            InitializeComponent();
        }
    }
}
