using System;
using System.Collections.Generic;


namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Active DTO Accessor. Notification when an object is updated.
    /// </summary>
    public interface IDtoActiveAccessor<Type, Criteria> : IDisposable
    {
        /// <summary>
        /// Queries the list of items that match the criteria
        /// </summary>
        /// <param name="identifier"></param>
        IList<Type> QueryActiveList(Criteria identifier);

        /// <summary>
        /// Reads the active object synchronized with the remote analyzer.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        Type ReadActiveObject(Criteria identifier);

        /// <summary>
        /// Raised with the changed object and its notification type.
        /// </summary>
        event EventHandler<GenericEventArgs<Type>> UpdateEvent;
    }
}
