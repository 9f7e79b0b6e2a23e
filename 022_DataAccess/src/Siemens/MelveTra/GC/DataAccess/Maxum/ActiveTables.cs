/*
 * Dynamic lookup that hands out one cached ActiveDataTable2 per member name. For example,
 * tables.Foo always returns the same object, created with "select * from Foo" and not started.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System;
    using System.Collections.Generic;
    using System.Dynamic;
    using System.Linq;

    public class ActiveTables : DynamicObject
    {
        private Dictionary<string, ActiveDataTable2> tables = new Dictionary<string, ActiveDataTable2>();

        public MaxumDB MDB { get; set; }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            if (tables.TryGetValue(binder.Name, out var table))
            {
                result = table;
                return true;
            }

            var tableName = binder.Name;
            // MDB must be set before an uncached name is read.
            result        = tables[binder.Name] = new ActiveDataTable2(MDB.PC, "select * from " + tableName, tableName);
            return true;
        }
    }
}
