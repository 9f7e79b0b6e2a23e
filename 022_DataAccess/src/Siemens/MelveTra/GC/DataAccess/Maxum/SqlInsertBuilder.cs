/*
 * Thin subclass of the DbAccess insert builder; the constructor passes the table name through.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

    public class SqlInsertBuilder : Siemens.MelveTra.GC.DbAccess.SqlInsertBuilder
    {
        public SqlInsertBuilder(string tablename)
            : base(tablename)
        {
        }
    }
}
