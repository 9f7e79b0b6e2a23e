using System;
using System.Collections.Generic;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    /// <summary>
    /// Business object for one row of the sequence table, keyed by ApplicationId plus Id; its
    /// entries (MxSequenceEntry) find it by both.
    /// </summary>
    public class MxSequence : BOBase<MxSequence>
    {
        public static string TableName = "sequence";
        public static string FieldNames = "*";

        static MxSequence()
        {
            Property2FieldMap = new Dictionary<string, string>
            {
                {"ApplicationId","application_id"},
                {"Id","id"},
            };
        }

        public Int32 ApplicationId
        { 
            get {return Field<Int32>("application_id");}
            set { SetField<Int32>("application_id", value);} 
        }
        public Int32 Id
        { 
            get {return Field<Int32>("id");}
            set { SetField<Int32>("id", value);} 
        }
    }
}
