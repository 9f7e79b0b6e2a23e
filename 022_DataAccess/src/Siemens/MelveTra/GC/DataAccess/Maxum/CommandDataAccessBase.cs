/*
 * Holds the database connection for derived command classes; the field is excluded from
 * serialization, so a deserialized instance has no connection until SetConnection runs again.
 */
using System;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    #region classes

    [System.Serializable()]
    public class CommandDataAccessBase
    {
        [field: System.NonSerialized()]
        protected RtrdbConnection _con;

        //  connection management
        public void SetConnection(Object connection)
        {
            // The "as" cast stores null when the argument is not an RtrdbConnection, rather than
            // throwing.
            _con = connection as RtrdbConnection;
        }

        public Object GetConnection()
        {
            return _con;
        }
    }

	#endregion	//	classes

}
