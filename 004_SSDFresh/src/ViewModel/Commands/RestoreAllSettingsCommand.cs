/*
 * Always-enabled command that restores all settings through the given OptimizationViewModel and
 * then quicksaves them; its parameter is ignored.
 */
using System;
using System.Windows.Input;
using SSDFresh.ViewModel.ViewModels;

namespace SSDFresh.ViewModel.Commands
{
    public class RestoreAllSettingsCommand : ICommand
    {
        private OptimizationViewModel optimizationViewModel { get; set; }

        public RestoreAllSettingsCommand(OptimizationViewModel optimizationViewModel)
        {
            this.optimizationViewModel = optimizationViewModel;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) { return true; }

        public void Execute(object parameter)
        {
            this.optimizationViewModel.RestoreAllSettings();
            // Runs after the restore, so the quicksave sees the restored state rather than the one
            // before it; swapping the two calls would save the old values.
            this.optimizationViewModel.QuicksaveCurrentSettings();
        }
    }
}
