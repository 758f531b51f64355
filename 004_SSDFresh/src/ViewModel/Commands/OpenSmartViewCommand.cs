/*
 * Always-enabled WPF command that ignores its parameter and asks the OverviewViewModel given at
 * construction to open the smart view.
 */
using SSDFresh.ViewModel.ViewModels;
using System;
using System.Windows.Input;

namespace SSDFresh.ViewModel.Commands
{
    public class OpenSmartViewCommand : ICommand
    {
        private OverviewViewModel OverviewViewModel { get; set; }

        public OpenSmartViewCommand(OverviewViewModel overviewViewModel)
        {
            OverviewViewModel = overviewViewModel;
        }

        /// <summary>
        /// Not raised by this class, since CanExecute always returns true.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) { return true; }

        public void Execute(object parameter)
        {
            OverviewViewModel.OpenSmartView();
        }

    }
}
