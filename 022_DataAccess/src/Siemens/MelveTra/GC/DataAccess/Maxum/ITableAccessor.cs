/*
 * Declares the basic create, read, query, update, insert and delete operations for one element
 * type.
 */
using System;
using System.Collections.Generic;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Type and SelectionKeyBase here are generic type parameters that hide System.Type and the
    /// SelectionKeyBase class.
    /// </summary>
    public interface ITableAccessor<Type, SelectionKeyBase>
    {
        IList<Type> QueryList(SelectionKeyBase identifier);
        Type CreateObject();
        Type ReadObject(SelectionKeyBase identifier);
        bool UpdateObject(Type obj);
        bool InsertObject(Type obj);
        bool DeleteObject(Type obj);
    }
}
