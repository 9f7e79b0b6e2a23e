/*
 * Thin subclass of the DbAccess update builder; the constructor passes the table name through.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

    public class SqlUpdateBuilder : Siemens.MelveTra.GC.DbAccess.SqlUpdateBuilder
    {
        public SqlUpdateBuilder(string tablename)
            : base(tablename)
        {
        }
    }
}
