// Replacement for the Prism 2 composite library (Microsoft.Practices.Composite.Presentation),
// written from its callers in this code base: a command that calls delegates, and a command that
// runs all commands registered with it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Microsoft.Practices.Composite.Presentation.Commands
{
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _executeMethod;
        private readonly Func<T, bool> _canExecuteMethod;

        public DelegateCommand(Action<T> executeMethod)
            : this(executeMethod, null)
        {
        }

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            if (executeMethod == null)
                throw new ArgumentNullException("executeMethod");
            _executeMethod = executeMethod;
            _canExecuteMethod = canExecuteMethod;
        }

        /// <summary>
        /// This is a plain event that holds its handlers strongly, so a subscriber that never
        /// unsubscribes stays reachable for as long as the command does. Prism's DelegateCommand
        /// and CompositeCommand hold CanExecuteChanged handlers only through weak references.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(T parameter)
        {
            return _canExecuteMethod == null || _canExecuteMethod(parameter);
        }

        public void Execute(T parameter)
        {
            _executeMethod(parameter);
        }

        /// <summary>Tells bound controls to ask CanExecute again.</summary>
        public void RaiseCanExecuteChanged()
        {
            EventHandler handler = CanExecuteChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute((T)parameter);
        }

        void ICommand.Execute(object parameter)
        {
            Execute((T)parameter);
        }
    }

    /// <summary>
    /// Executable when it holds commands and every one of them can execute; Execute runs them all
    /// in registration order.
    /// </summary>
    public class CompositeCommand : ICommand
    {
        private readonly List<ICommand> _registeredCommands = new List<ICommand>();
        // Kept in a field: routed commands hold CanExecuteChanged handlers weakly.
        private readonly EventHandler _onRegisteredCommandCanExecuteChanged;

        public CompositeCommand()
        {
            _onRegisteredCommandCanExecuteChanged = (s, e) => OnCanExecuteChanged();
        }

        public event EventHandler CanExecuteChanged;

        public IList<ICommand> RegisteredCommands
        {
            get
            {
                lock (_registeredCommands)
                    return _registeredCommands.ToList().AsReadOnly();
            }
        }

        /// <summary>
        /// Registration is permanent in this stub: unlike Prism's CompositeCommand, there is no
        /// UnregisterCommand, so a registered command and the handler attached to it stay in place.
        /// </summary>
        public virtual void RegisterCommand(ICommand command)
        {
            if (command == this)
                throw new ArgumentException("A composite command cannot be registered with itself.");
            lock (_registeredCommands)
            {
                if (_registeredCommands.Contains(command))
                    throw new InvalidOperationException("The command is registered already.");
                _registeredCommands.Add(command);
            }
            command.CanExecuteChanged += _onRegisteredCommandCanExecuteChanged;
            OnCanExecuteChanged();
        }

        public virtual bool CanExecute(object parameter)
        {
            IList<ICommand> commands = RegisteredCommands;
            return commands.Count > 0 && commands.All(c => c.CanExecute(parameter));
        }

        public virtual void Execute(object parameter)
        {
            foreach (ICommand command in RegisteredCommands)
                command.Execute(parameter);
        }

        protected virtual void OnCanExecuteChanged()
        {
            EventHandler handler = CanExecuteChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
