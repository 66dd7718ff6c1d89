using System;
using System.Windows.Input;

namespace NNViewModel
{
    /// <summary>
    /// A command around an action and an optional test; without a test it can always run.
    /// RaiseCanExecute tells bound controls to ask the test again.
    /// </summary>
    public class Command : ICommand
    {
        #region Fields

        readonly Action<object> _execute;
        readonly Func<object, bool> _canExecute;

        #endregion

        #region Constructor

        public Command(Action execute, Func<bool> canExecute = null)
            : this(p => execute(), canExecute == null ? (Func<object, bool>)null : p => canExecute())
        {
        }

        public Command(Action<object> execute, Func<object, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        #endregion

        #region ICommand

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute?.Invoke(parameter) ?? true;
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        public void RaiseCanExecute()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
