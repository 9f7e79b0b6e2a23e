using System.Collections.Generic;

namespace Siemens.Analyzer.GC.DBUtil
{
    /// <summary>
    /// A table named in ConversionTables.cfg with the attributes listed on the line after it:
    /// the attributes the automatic copy leaves out, or those a post-automatic pass converts.
    /// </summary>
    public class TableAttributes
    {
        private readonly string _tableName;
        private readonly List<string> _attributes = new List<string>();

        public TableAttributes(string table)
        {
            _tableName = table;
        }

        public string TableName
        {
            get { return _tableName; }
        }

        public List<string> Attributes
        {
            get { return _attributes; }
        }
    }

    /// <summary>
    /// A group of tables offered for selection, with the tables listed on the line after its name.
    /// </summary>
    public class GroupTables
    {
        private readonly string _groupName;
        private readonly List<string> _tables = new List<string>();

        public GroupTables(string group)
        {
            _groupName = group;
        }

        public string GroupName
        {
            get { return _groupName; }
        }

        public List<string> Tables
        {
            get { return _tables; }
        }
    }
}
