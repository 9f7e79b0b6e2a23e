using System;
using System.Collections.Generic;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces
{
    /// <summary>
    /// Base DTO Accessor with default CRUD operations
    /// </summary>
    public interface IDtoAccessor<Type, Criteria>
    {
        /// <summary>
        /// Returns all objects matching the criteria.
        /// </summary>
        IList<Type> QueryList(Criteria identifier);

        /// <summary>
        /// Allocate and populate a new object.
        /// </summary>
        Type CreateObject();

        /// <summary>
        /// Read the object specified by the identifier.
        /// </summary>
        /// <param name="identifier">The object type identifier.</param>
        Type ReadObject(Criteria identifier);

        /// <summary>
        /// Insert the dto into the remote datastore
        /// </summary>
        /// <param name="obj">the dto inserted</param>
        bool InsertObject(Type obj);

        /// <summary>
        /// Write changed dto into the remote datastore
        /// </summary>
        /// <param name="obj">the dto updated</param>
        bool UpdateObject(Type obj);

        /// <summary>
        /// Delete the dto in the remote datastore
        /// </summary>
        /// <param name="obj">the deleted dto</param>
        bool DeleteObject(Type obj);

        /// <summary>
        /// The connection object is untyped, so implementations cast it to their own connection
        /// type.
        /// </summary>
        void SetConnection(object connection);
        object GetConnection();
    }
}
