/*
 * Always-enabled command that reaches the main view model through the given OptimizationViewModel
 * and starts its automatic optimization; the parameter is ignored.
 */
using SSDFresh.ViewModel.ViewModels;
using System;
using System.Windows.Input;

namespace SSDFresh.ViewModel.Commands
{
    public class OptimizeAutomaticallyCommand : ICommand
    {
        private OptimizationViewModel optimizationViewModel { get; set; }

        public OptimizeAutomaticallyCommand(OptimizationViewModel optimizationViewModel)
        {
            this.optimizationViewModel = optimizationViewModel;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) { return true; }

        public void Execute(object parameter)
        {
            // MainViewModel is read on each execution, not stored at construction, so it uses the
            // reference held at click time.
            optimizationViewModel.MainViewModel.OptimizeAutomatically();
        }
    }
}
