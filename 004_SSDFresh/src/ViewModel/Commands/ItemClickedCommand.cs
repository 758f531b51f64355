/*
 * Handles a click on an optimization item. A tutorial item only opens the tutorial view and
 * returns early, skipping the quicksave. Any other item is switched to the opposite state. The
 * command then marks a manual optimization as done, copies the optimized count into the overview,
 * recalculates the optimization state and quicksaves the current settings.
 */
using System;
using System.Windows.Input;
using SSDFresh.ViewModel.ViewModels;

namespace SSDFresh.ViewModel.Commands
{
    public class ItemClickedCommand : ICommand
    {
        private OptimizationViewModel optimizationViewModel { get; set; }

        public ItemClickedCommand(OptimizationViewModel optimizationViewModel)
        {
            this.optimizationViewModel = optimizationViewModel;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // Any parameter that is not an OptimizationItemViewModel throws InvalidCastException;
            // null passes the cast but throws on the ShowTutorial read.
            OptimizationItemViewModel item = (OptimizationItemViewModel)parameter;

            if (item.ShowTutorial)
            {
                optimizationViewModel.ShowTutorialView();
                return;
            }
            else
            {
                // Chooses by the current state: a disabled item is turned on and an enabled one
                // off, and both branches then run the same three refresh steps.
                if (item.isEnabled == false)
                {
                    item.turnOn();

                    optimizationViewModel.MainViewModel.ManualOptimizationPerformed = true;
                    // Read after the toggle, so NumOptimized is taken once the item has changed
                    // state; CalculateOptimizationState then runs after the count is set.
                    optimizationViewModel.MainViewModel.OverviewViewModel.NumberOfOptimizedItems = optimizationViewModel.MainViewModel.SsdControl.NumOptimized;
                    optimizationViewModel.MainViewModel.OverviewViewModel.CalculateOptimizationState();

                }
                else
                {
                    item.turnOff();

                    optimizationViewModel.MainViewModel.ManualOptimizationPerformed = true;
                    optimizationViewModel.MainViewModel.OverviewViewModel.NumberOfOptimizedItems = optimizationViewModel.MainViewModel.SsdControl.NumOptimized;
                    optimizationViewModel.MainViewModel.OverviewViewModel.CalculateOptimizationState();
                }     
            }

            // Reached only through the toggle branches, so tutorial clicks save nothing.
            optimizationViewModel.QuicksaveCurrentSettings();
        }

        /// <summary>
        /// Tied to CommandManager.RequerySuggested, so WPF re-queries CanExecute on its own input
        /// cues.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
    }
}
