using System;
using System.Windows;
using System.Windows.Input;

namespace SSDFresh.ViewModel.Commands
{
    /// <summary>
    /// Minimizes the main window; disabled while the window is already minimized.
    /// </summary>
    public class MinimizeApplicationCommand : ICommand
    {
        public void Execute(object parameter)
        {
            Application.Current.MainWindow.WindowState = WindowState.Minimized;


            // Bound controls re-query CanExecute now and disable themselves; WPF asks again on later
            // input, such as restoring the window from the taskbar.
            CommandManager.InvalidateRequerySuggested();
        }

        public bool CanExecute(object parameter)
        {
            // Application.Current.MainWindow must exist, or this throws a NullReferenceException.
            return !(Application.Current.MainWindow.WindowState == WindowState.Minimized);
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }
    }
}
