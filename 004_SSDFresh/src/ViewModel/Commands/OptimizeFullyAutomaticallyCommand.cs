/*
 * Always-enabled command that reaches the main view model through the given OverviewViewModel and
 * starts fully automatic optimization, ignoring its parameter.
 */
using SSDFresh.ViewModel.ViewModels;
using System;
using System.Windows.Input;

namespace SSDFresh.ViewModel.Commands
{
    public class OptimizeFullyAutomaticallyCommand : ICommand
    {
        private OverviewViewModel OverviewViewModel { get; set; }

        public OptimizeFullyAutomaticallyCommand(OverviewViewModel overviewViewModel)
        {
            OverviewViewModel = overviewViewModel;
        }
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) { return true; }

        public void Execute(object parameter)
        {
            // MainViewModel is read through the overview at each execution, not cached here.
            OverviewViewModel.MainViewModel.OptimizeFullyAutomatically();
        }
    }
}
