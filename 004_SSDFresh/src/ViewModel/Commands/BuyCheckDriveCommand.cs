/*
 * Always-enabled command that asks the live analysis view model given at construction to show its
 * advertisement window; the command parameter is ignored.
 */
using System;
using System.Windows.Input;
using SSDFresh.ViewModel.ViewModels;

namespace SSDFresh.ViewModel.Commands
{
    public class BuyCheckDriveCommand : ICommand
    {
        private LiveAnalysisViewModel LiveAnalysisViewModel;

        public BuyCheckDriveCommand(LiveAnalysisViewModel liveAnalysisViewModel)
        {
            LiveAnalysisViewModel = liveAnalysisViewModel;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            LiveAnalysisViewModel.ShowAdvertisementWindow();
        }
    }
}
