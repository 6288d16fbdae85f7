/*
 * Adapts a caller-supplied action and predicate to WPF's ICommand, so a bound control runs the
 * action only while the predicate accepts the command parameter.
 */
using System;
using System.Windows.Input;

namespace App
{
    /// <summary>
    /// A command that runs an action, when its predicate allows.
    /// </summary>
    public sealed class RelayCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            // Handlers are handed to CommandManager.RequerySuggested, so WPF decides when controls
            // re-query CanExecute; this class never raises the event itself.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            // A null predicate makes the command always executable.
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}
