/*
 * Always-enabled command that flips the main window between maximized and normal size and then
 * raises CanExecuteChanged.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace SSDFresh.ViewModel.Commands
{
    public class ToggleApplicationSizeCommand : ICommand
    {
        public void Execute(object parameter)
        {
            // Any state other than Maximized, including Minimized, becomes Maximized; Maximized
            // becomes Normal.
            Application.Current.MainWindow.WindowState = Application.Current.MainWindow.WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;

            // Raised only when at least one handler is subscribed; otherwise it is skipped.
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, EventArgs.Empty);
            }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged;
    }
}
