using System;
using System.Windows.Input;

namespace ZalleVia.Core.Base
{
    /// <summary>
    /// A command that can always execute. The Action form ignores the parameter; the
    /// Action&lt;object&gt; form receives it.
    /// </summary>
    public class CustomCommand : ICommand
    {
        private readonly Action<object> _action;

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public CustomCommand(Action action) => _action = _ => action();

        public CustomCommand(Action<object> action) => _action = action;

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _action(parameter);
    }
}
