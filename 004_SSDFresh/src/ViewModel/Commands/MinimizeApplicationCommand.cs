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


            // Raised by hand after the state change so bound controls re-query CanExecute and
            // disable themselves.
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, EventArgs.Empty);
            }
        }

        public bool CanExecute(object parameter)
        {
            // Application.Current.MainWindow must exist, or this throws a NullReferenceException.
            return !(Application.Current.MainWindow.WindowState == WindowState.Minimized);
        }

        public event EventHandler CanExecuteChanged;
    }
}
