// Stand-in for AbCommons.Commands.RelayCommandGeneric<T> of the maker's shared library AbCommons:
// only the constructor this project calls; the command parameter is passed on as T.
using System;
using System.Windows.Input;

namespace AbCommons.Commands
{
    public class RelayCommandGeneric<T> : ICommand
    {
        private readonly Action<T> _execute;

        public RelayCommandGeneric(Action<T> execute)
        {
            _execute = execute;
        }

        /// <summary>
        /// Never raised: the command can always execute.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute((T)parameter);
        }
    }
}
