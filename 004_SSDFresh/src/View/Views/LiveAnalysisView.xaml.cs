/*
 * Code-behind for the live analysis view. The constructor loads the XAML, and the view exposes a
 * settable view-model property.
 */
using System.Windows;
using System.Windows.Controls;
using SSDFresh.ViewModel.ViewModels;

namespace SSDFresh.View.Views
{
    /// <summary>
    ///     Interaction logic for LiveAnalysisView.xaml
    /// </summary>
    public partial class LiveAnalysisView
    {
        public LiveAnalysisViewModel LiveAnalysisViewModel { get; set; }

        public LiveAnalysisView()
        {
            InitializeComponent();
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }
    }
}
