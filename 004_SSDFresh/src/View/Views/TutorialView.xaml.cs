/*
 * Code-behind for the tutorial view; the constructor only loads its markup.
 */
using System.Windows;

namespace SSDFresh.View.Views
{
    public partial class TutorialView
    {
        public TutorialView()
        {
            InitializeComponent();
        }
    }
}
