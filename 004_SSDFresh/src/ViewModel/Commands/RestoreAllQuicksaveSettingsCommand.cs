/*
 * Always-enabled command that restores every quicksaved setting through the optimization view
 * model, quicksaves the resulting state again, and then swaps the settings check grid for the
 * confirmation grid.
 */
using System;
using System.Windows;
using System.Windows.Input;
using SSDFresh.ViewModel.ViewModels;

namespace SSDFresh.ViewModel.Commands
{
    public class RestoreAllQuicksaveSettingsCommand : ICommand
    {
        private OptimizationViewModel optimizationViewModel { get; set; }
        
        public event EventHandler CanExecuteChanged;

        public RestoreAllQuicksaveSettingsCommand(OptimizationViewModel optimizationViewModel)
        {
            this.optimizationViewModel = optimizationViewModel;
        }
        
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            optimizationViewModel.RestoreAllQuicksaveSettings();
            // Quicksaving right after the restore makes the stored snapshot match the settings
            // just restored.
            optimizationViewModel.QuicksaveCurrentSettings();
            optimizationViewModel.VisibilityOfSettingsCheckMainGrid = Visibility.Collapsed;
            optimizationViewModel.VisibilityOfOkGrid = Visibility.Visible;
        }
    }
}
