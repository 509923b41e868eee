/*
 * Wraps a delegate as an ICommand that can always run and passes the command parameter straight to
 * it.
 */
using System;
using System.Windows.Input;

namespace MVVMClasses
{
    /// <summary>
    /// Polecenie widoku wykonujące akcję z parametrem polecenia
    /// </summary>
    public class MvvmCommand : ICommand
    {
        private readonly Action<object> _akcja;

        public MvvmCommand(Action<object> akcja)
        {
            _akcja = akcja;
        }

        /// <summary>
        /// Handlers are discarded; CanExecute is fixed at true, so there is no change to report.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _akcja(parameter);
        }
    }
}
