/*
 * Code-behind for the advertisement window. It keeps a typed reference to its data context and
 * opens a resource-defined link from its button. Its command clears the main window's
 * shadowed-opacity flag through that reference, which is refreshed on every data-context change.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SSDFresh.ViewModel.ViewModels;

namespace SSDFresh.View.Windows
{
    public partial class AdvertisementWindow
    {
        public LiveAnalysisViewModel LiveAnalysisViewModel { get; set; }

        public AdvertisementWindow()
        {
            InitializeComponent();

            // The cast throws if the data context is another type; a null context leaves the
            // property null.
            LiveAnalysisViewModel = (LiveAnalysisViewModel) DataContext;
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            LiveAnalysisViewModel = (LiveAnalysisViewModel) DataContext;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The URL comes from an application resource key; a missing key yields null here.
            AbCommons.Helper.InternetHelper.OpenUrl((string) Application.Current.TryFindResource("SSDFresh.Advertisement.Url"));
        }

        private void CommandBinding_Executed_1(object sender, ExecutedRoutedEventArgs e)
        {
            // Needs the view model and its main view model to be set by now.
            LiveAnalysisViewModel.MainViewModel.IsMainWindowOpacityShadowed = false;
        }

        private void CommandBinding_CanExecute_1(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command is always enabled.
            e.CanExecute = true;
        }

        private void CloseWindowButton_Click(object sender, RoutedEventArgs e)
        {
            SystemCommands.CloseWindow(this);
        }
    }
}
