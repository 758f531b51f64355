/*
 * Always-enabled WPF command that ignores its parameter and calls OpenSettings on the
 * MainWindowViewModel given at construction.
 */
using SSDFresh.ViewModel.ViewModels;
using System;
using System.Windows.Input;

namespace SSDFresh.ViewModel.Commands
{
    public class OpenSettingsCommand : ICommand
    {
        private MainWindowViewModel MainViewModel { get; set; }

        public OpenSettingsCommand(MainWindowViewModel mainViewModel)
        {
            MainViewModel = mainViewModel;
        }
        /// <summary>
        /// Not raised by this class, as CanExecute never changes.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) { return true; }

        public void Execute(object parameter)
        {
            MainViewModel.OpenSettings();
        }
    }
}
