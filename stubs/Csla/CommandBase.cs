// Replacement for the CSLA .NET 3.x framework (not served here): CommandBase, an object that runs
// an action through the data portal's Execute.
using System;
using Csla.Core;

namespace Csla
{
    [Serializable]
    public abstract class CommandBase : IBusinessObject
    {
        protected CommandBase()
        {
        }

        /// <summary>The action of the command; the data portal calls it.</summary>
        protected virtual void DataPortal_Execute()
        {
            throw new NotSupportedException("DataPortal_Execute is not implemented by " + GetType().Name);
        }
    }
}
