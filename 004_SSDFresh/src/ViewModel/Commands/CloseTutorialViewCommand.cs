/*
 * Always-enabled command that tells the optimization view model given at construction to close its
 * tutorial view, ignoring the command parameter.
 */
using SSDFresh.ViewModel.ViewModels;
using System;
using System.Windows.Input;

namespace SSDFresh.ViewModel.Commands
{
    public class CloseTutorialViewCommand : ICommand
    {
        /// <summary>
        /// The public setter lets the target view model be replaced after construction.
        /// </summary>
        public OptimizationViewModel OptimizationViewModel { get; set; }

        public CloseTutorialViewCommand(OptimizationViewModel optimizationViewModel)
        {
            OptimizationViewModel = optimizationViewModel;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            OptimizationViewModel.CloseTutorialView();
        }
    }
}
