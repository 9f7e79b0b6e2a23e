/*
 * Non-generic shorthand for the library's DelegateCommand<object>, passing the execute delegate
 * and the optional can-execute predicate straight to the base constructors.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using System;
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    public class DelegateCommand : Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>
    {
        public DelegateCommand(Action<object> executeMethod) 
             : base(executeMethod)
        { 
        }

        public DelegateCommand(Action<object> executeMethod, Func<object, bool> canExecuteMethod)
                : base(executeMethod, canExecuteMethod)
        { 
        }
    }
}
