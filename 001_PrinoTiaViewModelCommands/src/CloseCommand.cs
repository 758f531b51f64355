/*
 * An ICommand that is always executable and, ignoring its parameter, calls
 * RegistrationHelper.CloseRegistraiton when run.
 */
using System;
using System.Windows.Input;

namespace PrinoTia.ViewModel.Commands
{
    public class CloseCommand : ICommand
    {
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            RegistrationHelper.CloseRegistraiton();
        }

        /// <summary>
        /// Required by ICommand; nothing here raises it.
        /// </summary>
        public event EventHandler CanExecuteChanged;
    }
}
