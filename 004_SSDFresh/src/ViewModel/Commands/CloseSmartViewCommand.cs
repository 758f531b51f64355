/*
 * Always-enabled WPF command that ignores its parameter and asks the OverviewViewModel given at
 * construction to close the smart view.
 */
using System;
using System.Windows.Input;
using SSDFresh.ViewModel.ViewModels;

namespace SSDFresh.ViewModel.Commands
{
    public class CloseSmartViewCommand : ICommand
    {
        private OverviewViewModel overviewViewModel { get; set; }

        public CloseSmartViewCommand(OverviewViewModel overviewViewModel)
        {
            this.overviewViewModel = overviewViewModel;
        }

        /// <summary>
        /// Not raised by this class; CanExecute is constant true, so bound controls stay enabled.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) { return true; }

        public void Execute(object parameter)
        {
            overviewViewModel.CloseSmartView();
        }
    }
}
