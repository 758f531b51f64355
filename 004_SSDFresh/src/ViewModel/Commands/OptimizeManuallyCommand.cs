/*
 * Always-enabled command that performs no optimization itself; it asks the OverviewViewModel to
 * switch to the optimization tab, ignoring its parameter.
 */
using SSDFresh.ViewModel.ViewModels;
using System;
using System.Windows.Input;

namespace SSDFresh.ViewModel.Commands
{
    public class OptimizeManuallyCommand : ICommand
    {
        private OverviewViewModel OverviewViewModel { get; set; }

        public OptimizeManuallyCommand(OverviewViewModel overviewViewModel)
        {
            OverviewViewModel = overviewViewModel;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) { return true; }

        public void Execute(object parameter)
        {
            // Only changes the tab.
            OverviewViewModel.ChangeTabToOptimization();
        }
    }
}
