using Microsoft.Practices.Composite.Presentation.Commands;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    /// <summary>
    /// Aggagates several RoutedCommands so that "CanExecute" returns true as soon as one 
    /// of the registered command also returns true.  
    /// The command to execute is chosen by the command chain.
    /// </summary>
    public class AggregateCommand : CompositeCommand
    {
        /// <summary>
        /// Enabled as soon as one registered command can execute. With no registered commands it
        /// returns false.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            foreach(ICommand command in RegisteredCommands)
            {
                if (command.CanExecute(parameter))
                {
                    return true;
                }
            }
           return false;
        }

        /// <summary>
        /// Runs every registered command whose CanExecute is true, not just the first one.
        /// </summary>
        public override void Execute(object parameter)
        {
            // All candidates are picked before any of them runs, so executing one cannot change
            // which of the others run.
            Queue<ICommand> commandQueue = new Queue<ICommand>();
            // check if the command is able to execute
            foreach (ICommand command in RegisteredCommands)
            {
                if (command.CanExecute(parameter) )
                {
                    commandQueue.Enqueue(command);
                }
            }

            while (commandQueue.Count > 0)
            {
                ICommand command = commandQueue.Dequeue();
                command.Execute(parameter);
            }
        }
    }
}
