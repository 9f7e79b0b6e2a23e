/*
 * Base for DTO accessors that holds the database connection; a connection of any type other than
 * RtrdbConnection is stored as null, and derived generic accessors hand it to their table accessor
 * before each call.
 */
using System;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DtoAccessorBase
    {
        [field: NonSerialized()]
        protected RtrdbConnection _con;

        //  connection management
        public virtual void SetConnection(Object connection)
        {
            _con = connection as RtrdbConnection;
        }

        public virtual Object GetConnection()
        {
            return _con;
        }
    }
}
