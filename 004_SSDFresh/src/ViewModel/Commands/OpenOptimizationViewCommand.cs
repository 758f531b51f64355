/*
 * Always-enabled command that opens the optimization view through the optimization view model's
 * main view model and then closes that view model's settings-changed window.
 */
using System;
using System.Windows.Input;
using SSDFresh.ViewModel.ViewModels;

namespace SSDFresh.ViewModel.Commands
{

    public class OpenOptimizationViewCommand : ICommand
    {
        private OptimizationViewModel optimizationViewModel;

        public event EventHandler CanExecuteChanged;

        public OpenOptimizationViewCommand(OptimizationViewModel optimizationViewModel)
        {
            this.optimizationViewModel = optimizationViewModel;
        }
        
        public bool CanExecute(object parameter)
        { 
            return true;
        }

        public void Execute(object parameter)
        {
            // The view is opened before the settings-changed window is closed.
            optimizationViewModel.MainViewModel.OpenOptimizationView();
            optimizationViewModel.SettingsChangedWindow.Close();
        }
    }
}
