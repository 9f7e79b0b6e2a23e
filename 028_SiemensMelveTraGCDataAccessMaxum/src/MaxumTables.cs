/*
 * Gives business objects a generic base in which each object wraps one DataRow of an analyzer
 * table and maps C# property names to column names through static dictionaries kept per type. Init
 * must receive the analyzer and the row before any field access. Reads go through Field and
 * DoubleField; writes go through SetField, which blocks key changes on attached rows and marks the
 * analyzer modified. MxAlarmhandler is one such object: it registers its column map in a static
 * constructor and exposes each column as a typed property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Data;
using System.ComponentModel;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    // base class for Business Objects
    public class BOBase<T> : INPC, IBO, IDataErrorInfo
    {
        // BOName is desired for tables with multiple name formats
        public bool IsPrimKey(string columnName)
        {
            // An upper-case first letter marks a property name, which is translated to its column;
            // a property missing from the map is never a key.
            if (Char.IsUpper(columnName[0]))
            {
                string dbname;
                if (!Property2FieldMap.TryGetValue(columnName, out dbname))
                    return false;

                columnName = dbname;
            }
            // Compares by exact name against the primary key columns of the row's table.
            return DR.Table.PrimaryKey.Any(dc => dc.ColumnName == columnName);
        }

        public static string BOName { get { return typeof(T).Name; } }
        // One Property list used in many partial classes
        // Bei allen Maps wird von der DB ins jeweilige Fremdprogramm Gemappt
        public static Dictionary<string, string> property2FieldMap = new Dictionary<string, string>();

        /// <summary>
        /// Field2PropertyMap ist nur ein inverse to property2FieldMap
        /// </summary>
        public static Dictionary<string, string> Field2PropertyMap
        {
            get;
            set;
        }

        public static Dictionary<string, string> Property2FieldMap
        {
            get
            {
                return property2FieldMap;
            }

            set
            {
                // Static fields of a generic class exist once per T, so each business object type
                // keeps its own pair of maps.
                property2FieldMap = value;
                // Rebuilds the reverse map on every assignment; duplicate column names among the
                // values make ToDictionary throw.
                Field2PropertyMap = value.ToDictionary(x => x.Value, x => x.Key);
            }
        }

        public void RaiseFieldChanged(string fieldName)
        {
            string propName;

            // Requires Property2FieldMap to have been assigned, because the reverse map is created
            // only in that setter.
            if (Field2PropertyMap.TryGetValue(fieldName, out propName))
                OnPropertyChanged(propName);
        }

        public void Init(MxAnalyzer mxa, DataRow dr)
        {
            // Must run before any other member that touches DR or DAL.
            DAL = mxa;
            DR = dr;
        }
        // MemBers
        protected MxAnalyzer DAL { get; set; }

        public DataRow DR { get; set; }

        public MxAnalyzer Analyzer() { return DAL; }

        public BO[] All<BO>() where BO : IBO, new()
        {
            return DAL.All<BO>();
        }

        public BO Create<BO>() where BO : IBO, new()
        {
            return DAL.Create<BO>();
        }

        public virtual void InitCreated<X>() where X : IBO, new()
        {
            // SetField allows key writes only while the row is Detached, so this must run before
            // the new row joins its table.
            X[] existing = this.All<X>();
            var ints = this.PrimKeyFields();

            // find first free (max+1) in first int field
            foreach (var col in ints)
                if (DR.Table.Columns[col].DataType == typeof(int))
                {
                    // Each int key column gets the largest existing value plus one; for example,
                    // existing values 1, 3 and 7 give 8.
                    int max = existing.Max(bo => bo.Field<int>(col), 0);
                    SetField<int>(col, max + 1);
                }
        }

        public bool IsModified
        {
            // Only the Modified state counts; Added, Deleted and Unchanged rows report false.
            get { return DR.RowState == DataRowState.Modified; }
        }

        public void Persist()
        {
            ((IMaxumDataTable)DR.Table).Persist(this);
            // Marks the analyzer dirty after handing the row to its table's Persist.
            if (!DAL.IsModified) DAL.IsModified = true;
        }

        public virtual void Delete()
        {
            // Pending edits are rolled back first, so the row is deleted with its original values.
            if (DR.RowState == DataRowState.Modified)
                DR.RejectChanges();

            DR.Delete();
            if (!DAL.IsModified) DAL.IsModified = true;
        }

        public void SetField<DT>(string columnName, DT value)
        {
            // Key columns can be written only while the row is detached, that is, before it
            // belongs to a table.
            if (IsPrimKey(columnName) && DR.RowState != DataRowState.Detached)
                throw new Exception("PrimKey unchangeable");

            DR.SetField<DT>(columnName, value);
            if (!DAL.IsModified) DAL.IsModified = true;
            // Only IsModified is announced here; this method does not raise the property mapped to
            // the column.
            RaisePropertyChanged(new string[] { "IsModified" });
        }

        /// <summary>
        /// Shared by all instances of one BOBase&lt;T&gt; type, so once a column is found missing,
        /// every later read of it returns the default without touching the row.
        /// </summary>
        static HashSet<string> missingFields = new HashSet<string>();

        public DT Field<DT>(string columnName)
        {
            try
            {
                if (!missingFields.Contains(columnName))
                    return DR.Field<DT>(columnName);
            }
            catch (ArgumentException ex)
            {
                this.CS3Trace().Error(Ident=>DAL.IpAddress,Msg=>ex.Message+" "+ BOName, Col => columnName);
                missingFields.Add(columnName);
            }
            // A missing column yields default(DT), for example 0 for int and null for string.
            return default(DT);
        }

        public double? DoubleField(string columnName, int? pts = 2)
        {
            try
            {
                if (!missingFields.Contains(columnName))
                {
                    var v = DR.Field<double?>(columnName);
                    // Rounds to pts decimal places, or to two when pts is null.
                    return v != null ? Math.Round(v.Value, pts ?? 2) : v;
                }
            }
            catch (ArgumentException ex)
            {
                // Unlike Field, this logs the missing-column case through Log rather than Error.
                this.CS3Trace().Log(1, Msg => ex.Message+" "+BOName);
                missingFields.Add(columnName);
            }
            return null;
        }

        // This is the IDataErrorInfo Part of INPC
        public string Error
        {
            get { return null; }
        }

        ///<summary>
        /// IDataErrorInfo Schnittstelle https://msdn.microsoft.com/en-us/library/system.componentmodel.idataerrorinfo%28v=vs.110%29.aspx
        /// <para></para>
        /// Wird genutzt um UI-Meldungen zu verbessern. In der Version wurde es anhand einer ungültigen Sequence ermöglicht.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                // Only the ActiveSequence column reports an error, and always with the same text;
                // every other column returns null, which IDataErrorInfo reads as valid.
                if (columnName == "ActiveSequence")
                    return "Something wrong";

                string result = null;
                return result;
            }
        }

        /// <summary>
        /// Explicit interface member that forwards to the INPC base implementation.
        /// </summary>
        void IBO.RaisePropertyChanged(string[] a)
        {
            base.RaisePropertyChanged(a);
        }
    }

    public class MxAlarmhandler : BOBase<MxAlarmhandler>
    {

        public static string TableName = "alarmhandler";
        public static string FieldNames = "*";

        static MxAlarmhandler()
        {
            // Runs once before MxAlarmhandler is first used and fills the per-type maps that
            // IsPrimKey and RaiseFieldChanged translate through.
            Property2FieldMap = new Dictionary<string, string>() {
                    {"ApplicationId", "application_id"},
                    {"AlarmCode", "alarm_code"},
                    {"Enable", "enable"},
                    {"Programid", "programid"},
                    {"Text", "text"},
                    {"Dosetting", "dosetting"},
                    {"Doapp", "doapp"},
                    {"Doref", "doref"},
                    {"StreamFlag", "stream_flag"}

                };

        }

        // Properties
        public Int32 ApplicationId
        {
            // Field<Int32> returns 0 when the column is missing; the nullable properties below
            // return null in that case.
            get { return Field<Int32>("application_id"); }
            set { SetField<Int32>("application_id", value); }
        }
        public Int32 AlarmCode
        {
            get { return Field<Int32>("alarm_code"); }
            set { SetField<Int32>("alarm_code", value); }
        }
        public Boolean? Enable
        {
            get { return Field<Boolean?>("enable"); }
            set { SetField<Boolean?>("enable", value); }
        }
        public Int32? Programid
        {
            get { return Field<Int32?>("programid"); }
            set { SetField<Int32?>("programid", value); }
        }
        public String Text
        {
            get { return Field<String>("text"); }
            set { SetField<String>("text", value); }
        }
        public Boolean? Dosetting
        {
            get { return Field<Boolean?>("dosetting"); }
            set { SetField<Boolean?>("dosetting", value); }
        }
        public Int32? Doapp
        {
            get { return Field<Int32?>("doapp"); }
            set { SetField<Int32?>("doapp", value); }
        }
        public Int32? Doref
        {
            get { return Field<Int32?>("doref"); }
            set { SetField<Int32?>("doref", value); }
        }
        public Int32? StreamFlag
        {
            get { return Field<Int32?>("stream_flag"); }
            set { SetField<Int32?>("stream_flag", value); }
        }
    }
}
