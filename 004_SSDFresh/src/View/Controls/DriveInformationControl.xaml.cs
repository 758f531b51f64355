/*
 * A WPF user control that only loads its XAML layout and adds no behavior of its own.
 */
using System.Windows.Controls;

namespace SSDFresh.View.Controls {
    /// <summary>
    /// Interaction logic for DriveInformationControl.xaml
    /// </summary>
    public partial class DriveInformationControl : UserControl {
        public DriveInformationControl()
        { 
            // Named XAML elements stay null until this runs, so it must come first.
            InitializeComponent();

        }
    }
}
