/*
 * Wraps delegates as a WPF command: Execute calls the object-taking delegate when one was given,
 * otherwise the parameterless one, and CanExecute consults the optional predicate.
 */
using System;
using System.Windows.Input;

namespace MvvmLight.Command
{
    public class RelayCommand : ICommand
    {
        public RelayCommand(Action action)
        {
            this.ExecuteAction = action;
        }
        public RelayCommand(Action<object> action)
        {
            this.ExecuteCommand = action;
        }
        /// <summary>
        /// Chains to the Action&lt;object&gt; constructor, so the predicate always pairs with a
        /// parameter-taking action.
        /// </summary>
        public RelayCommand(Action<object> action,Func<object,bool> can):this(action)
        {
            this.CanExecuteCommand = can;
        }

        public event EventHandler CanExecuteChanged
        {
            // Handlers go to CommandManager.RequerySuggested, so WPF re-queries CanExecute on its
            // own triggers; nothing here raises the event.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            if (this.ExecuteAction != null)
                return true;
            return CanExecuteCommand == null || CanExecuteCommand(parameter);
        }
        public void Execute(object parameter)
        {
            if (this.ExecuteCommand != null)
                this.ExecuteCommand(parameter);
            else
                this.ExecuteAction();
        }
        public Action ExecuteAction;
        public Action<object> ExecuteCommand;
        public Func<object,bool> CanExecuteCommand;
    }
}
