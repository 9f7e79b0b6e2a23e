/*
 * Adds reads and queries for active records to the basic table accessor, plus an event whose
 * arguments carry one object of the element type.
 */
using System;
using System.Collections.Generic;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public interface IActiveTableAccessor<Type, SelectionKeyBase> : ITableAccessor<Type, SelectionKeyBase>
    {
        IList<Type> QueryActiveList(SelectionKeyBase identifier);
        Type ReadActiveObject(SelectionKeyBase identifier);

        event EventHandler<GenericEventArgs<Type>> DaoUpdateEvent;
    }
}
