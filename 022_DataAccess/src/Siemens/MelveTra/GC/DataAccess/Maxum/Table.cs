/*
 * Fluent query over one table. Select and Where collect fields and arguments in a lazily created
 * select builder. Reading DataTable runs the SQL, returns a newly filled table and discards the
 * builder, so the next query starts empty.
 */
using Siemens.MelveTra.GC.CommonUtilities;
using System;
using System.Data;
using System.Linq;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using Brimetia.PolyProvider;

    public class Table
    {
        SqlSelectBuilder builder;

        public MaxumDB MDB { get; set; }
        public string TableName { get; set; }

        SqlSelectBuilder Builder
        {
            get
            {
                if (builder != null)
                    return builder;

                return builder = new SqlSelectBuilder(TableName);
            }
        }

        public Table Select(params string[] fields)
        {
            fields.ToList().ForEach(f => Builder.AddSelectField(f));
            return this;
        }

        public Table Where(params Func<string, object>[] args)
        {
            // For Where(Id => 5), the lambda's parameter name "Id" becomes the key, and calling
            // the lambda with null yields 5. Dynamic dispatch picks the AddValueArgument overload
            // by the value's runtime type.
            args.ToList().ForEach(arg => Builder.AddValueArgument(arg.Method.GetParameters()[0].Name, (dynamic)arg(null)));
            return this;
        }

        public DataTable DataTable
        {
            get
            {
                var log = this.CS3Trace();
                var sql = Builder.ToString();
                var ip  = MDB.IpAddress;

                // Reset before running, so each DataTable or Rows read consumes the collected
                // criteria and runs a fresh query.
                builder = null;
                var cmd = new PolyCommand(sql, MDB.PC);

                try
                {
                    var tab = new DataTable();
                    tab.Load(cmd.ExecuteReader());
                    log.Info(IP => ip, Rows => tab.Rows.Count, SQL => sql);
                    return tab;
                }
                finally
                {
                    cmd?.Dispose();
                }
            }
        }

        public DataRowCollection Rows
        {
            get
            {
                return DataTable.Rows;
            }
        }

        public ActiveDataTable2 ActiveTable
        {
            get
            {
                // Uses the current builder without resetting it and without starting the query.
                var activeTable = new ActiveDataTable2(MDB.PC, Builder.ToString(), TableName);

                return activeTable;
            }
        }
    }
}
