/*
 * Dynamic lookup that returns a new, uncached Table for each member read, named after the member
 * and given this MDB.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    using System.Dynamic;

    public class Tables : DynamicObject
    {
        public MaxumDB MDB { get; set; }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            var tableName = binder.Name;
            result        = new Table { MDB = MDB, TableName = tableName };
            return true;
        }
    }
}
