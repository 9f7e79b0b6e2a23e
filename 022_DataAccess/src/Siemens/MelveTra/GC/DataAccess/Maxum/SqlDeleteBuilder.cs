/*
 * Thin subclass of the DbAccess delete builder; the constructor passes the table name through.
 */
using System;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

    public class SqlDeleteBuilder : Siemens.MelveTra.GC.DbAccess.SqlDeleteBuilder
    {
        public SqlDeleteBuilder(string tablename)
            : base(tablename)
        {
        }
    }
}
