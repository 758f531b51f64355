/*
 * Always-enabled command that ignores its parameter and asks the given OptimizationViewModel to
 * save all settings.
 */
using System;
using System.Windows.Input;
using SSDFresh.ViewModel.ViewModels;

namespace SSDFresh.ViewModel.Commands
{
    public class SaveAllSettingsCommand : ICommand
    {
        private OptimizationViewModel optimizationViewModel { get; set; }

        public SaveAllSettingsCommand(OptimizationViewModel optimizationViewModel)
        {
            this.optimizationViewModel = optimizationViewModel;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) { return true; }

        public void Execute(object parameter)
        {
            // Unlike the restore and item-click commands, this calls SaveAllSettings only and does
            // no quicksave afterwards.
            this.optimizationViewModel.SaveAllSettings();
        }
    }
}
