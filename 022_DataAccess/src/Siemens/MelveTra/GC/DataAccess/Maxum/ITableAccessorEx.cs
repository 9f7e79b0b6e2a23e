/*
 * Extends the active accessor with overloads that take field names to exclude, and makes
 * implementers disposable.
 */
using System;
using System.Collections.Generic;

using Siemens.MelveTra.GC.DataAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public interface ITableAccessorEx<Type, SelectionKeyBase> : IActiveTableAccessor<Type, SelectionKeyBase>, ITableAccessor<Type, SelectionKeyBase>, IDisposable
    {
        /// <summary>
        /// Each overload matches a base method of the same name, with an added list of field names
        /// to leave out of what is read.
        /// </summary>
        IList<Type> QueryList(SelectionKeyBase identifier, IList<string> excludedFieldnames);
        Type ReadObject(SelectionKeyBase identifier, IList<string> excludedFieldnames);
        IList<Type> QueryActiveList(SelectionKeyBase identifier, IList<string> excludedFieldnames);
        Type ReadActiveObject(SelectionKeyBase identifier, IList<string> excludedFieldnames);
    }
}
