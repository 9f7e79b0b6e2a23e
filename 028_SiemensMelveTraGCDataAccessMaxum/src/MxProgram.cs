using System;
using System.Collections.Generic;
using System.IO;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    /// <summary>
    /// Business object for one row of the program table; a program belongs to the application named
    /// by its appcontext column and goes into that application's binary configuration as an event.
    /// </summary>
    public class MxProgram : BOBase<MxProgram>
    {
        public static string TableName = "program";
        public static string FieldNames = "*";

        static MxProgram()
        {
            Property2FieldMap = new Dictionary<string, string>
            {
                {"Appcontext","appcontext"},
                {"Id","id"},
                {"Name","name"},
            };
        }

        public int Appcontext
        {
            get { return this.Field<int>("appcontext"); }
            set { this.SetField<int>("appcontext", value); }
        }

        public int Id
        {
            get { return this.Field<int>("id"); }
            set { this.SetField<int>("id", value); }
        }

        public string Name
        {
            get { return this.Field<string>("name"); }
            set { this.SetField<string>("name", value); }
        }

        /// <summary>
        /// Writes this program as one event record of the binary configuration: type code 3, class
        /// tag, version 1, then its name and its id as text.
        /// </summary>
        public void WriteCfgBinary(BinaryWriter bw)
        {
            const Int32 CONFIG_TYPE_CODE = 0x00000003;
            const string CONFIG_TYPE = "[CConfigEvent]";
            const UInt32 CONFIG_VERSION = 0x00000001;

            bw.Write(CONFIG_TYPE_CODE);
            bw.WriteString(CONFIG_TYPE);
            bw.Write(CONFIG_VERSION);
            bw.WriteString(this.Name ?? "");
            bw.WriteString(this.Id.ToString());
        }
    }
}
