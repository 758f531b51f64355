using System.Windows;
using System.Windows.Input;

namespace SSDFresh
{
    /// <summary>
    /// The main window; its content follows MainWindowViewModel.SelectedView.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
    }
}
