/*
 * Always-enabled command that ignores its parameter and asks its OptimizationViewModel to show the
 * tutorial view.
 */
using SSDFresh.ViewModel.ViewModels;
using System;
using System.Windows.Input;

namespace SSDFresh.ViewModel.Commands
{
    public class ShowTutorialViewCommand : ICommand
    {
        /// <summary>
        /// Public and settable, so the target can be replaced after construction; Execute uses
        /// whatever it holds at that moment.
        /// </summary>
        public OptimizationViewModel OptimizationViewModel { get; set; }
        public ShowTutorialViewCommand(OptimizationViewModel optimizationViewModel)
        {
            OptimizationViewModel = optimizationViewModel;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) { return true; }

        public void Execute(object parameter)
        {
            OptimizationViewModel.ShowTutorialView();
        }
    }
}
