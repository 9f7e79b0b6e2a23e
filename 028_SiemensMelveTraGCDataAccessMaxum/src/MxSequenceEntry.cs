/*
 * Represents one row of the sequence_entry table as a typed object, with lookups to its related
 * sequence, method and stream. Column properties read and write through Field<T> and SetField<T>,
 * keyed by the same column strings listed in Property2FieldMap. Each navigation method loads every
 * object of the target type through All<T>() and takes the first one matching ApplicationId plus
 * one id column. A missing related row therefore raises InvalidOperationException from First
 * rather than returning null.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess.MxEntities;


namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    #region sequence_entry Business Object
    /// <summary>
    /// Three columns are typed as non-nullable Int32: application_id, id and sqid. All the rest
    /// allow null, and the navigation methods below rely on ApplicationId together with Id,
    /// MethodId or StreamId.
    /// </summary>
    public class MxSequenceEntry : BOBase<MxSequenceEntry>
    {
        public static string TableName = "sequence_entry";
        public static string FieldNames = "*";

        /// <summary>
        /// Runs before the first MxSequenceEntry is created or a static member of this class is
        /// referenced. The order of the entries does not matter for a Dictionary lookup, but each
        /// key must appear once.
        /// </summary>
        static MxSequenceEntry()
        {
            Property2FieldMap = new Dictionary<string, string>
            {
                
                {"ApplicationId","application_id"},
                {"Id","id"},
                {"Sqid","sqid"},
                {"Enable","enable"},
                {"MethodId","method_id"},
                {"Interrupt","interrupt"},
                {"State","state"},
                {"StreamState","stream_state"},
                {"Screenstatus","screenstatus"},
                {"CurrCal","curr_cal"},
                {"RunType","run_type"},
                {"StreamApp","stream_app"},
                {"StreamId","stream_id"},
                {"Smapp","smapp"},
                {"Smstream","smstream"},
                {"Smmethod","smmethod"},
                
            };
        }

        #region Column Properties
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
        public Int32 Sqid
        { 
            get {return Field<Int32>("sqid");}
            set { SetField<Int32>("sqid", value);} 
        }
        /// <summary>
        /// Nullable bool, so the column has three states: true, false and null. Code testing it
        /// must handle null explicitly, for example with == true or GetValueOrDefault().
        /// </summary>
        public Boolean? Enable
        { 
            get {return Field<Nullable<Boolean>>("enable");}
            set { SetField<Nullable<Boolean>>("enable", value);} 
        }
        public Int32? MethodId
        { 
            get {return Field<Nullable<Int32>>("method_id");}
            set { SetField<Nullable<Int32>>("method_id", value);} 
        }
        public Int32? Interrupt
        { 
            get {return Field<Nullable<Int32>>("interrupt");}
            set { SetField<Nullable<Int32>>("interrupt", value);} 
        }
        public Int32? State
        { 
            get {return Field<Nullable<Int32>>("state");}
            set { SetField<Nullable<Int32>>("state", value);} 
        }
        public Int32? StreamState
        { 
            get {return Field<Nullable<Int32>>("stream_state");}
            set { SetField<Nullable<Int32>>("stream_state", value);} 
        }
        public String Screenstatus
        { 
            get {return Field<String>("screenstatus");}
            set { SetField<String>("screenstatus", value);} 
        }
        public Int32? CurrCal
        { 
            get {return Field<Nullable<Int32>>("curr_cal");}
            set { SetField<Nullable<Int32>>("curr_cal", value);} 
        }
        public Int32? RunType
        { 
            get {return Field<Nullable<Int32>>("run_type");}
            set { SetField<Nullable<Int32>>("run_type", value);} 
        }
        public Int32? StreamApp
        { 
            get {return Field<Nullable<Int32>>("stream_app");}
            set { SetField<Nullable<Int32>>("stream_app", value);} 
        }
        public Int32? StreamId
        { 
            get {return Field<Nullable<Int32>>("stream_id");}
            set { SetField<Nullable<Int32>>("stream_id", value);} 
        }
        public Int32? Smapp
        { 
            get {return Field<Nullable<Int32>>("smapp");}
            set { SetField<Nullable<Int32>>("smapp", value);} 
        }
        public Int32? Smstream
        { 
            get {return Field<Nullable<Int32>>("smstream");}
            set { SetField<Nullable<Int32>>("smstream", value);} 
        }
        public Int32? Smmethod
        { 
            get {return Field<Nullable<Int32>>("smmethod");}
            set { SetField<Nullable<Int32>>("smmethod", value);} 
        }
 
        #endregion
        
        #region Navigation Properties

        /// <summary>
        /// Parent() - gets object parent BO
        /// </summary>
        public MxSequence Parent()
        {
            // Matches the entry's own Id against MxSequence.Id within the same application, so the
            // id column is what ties an entry to its sequence. If several sequences match, First
            // returns whichever the enumeration yields first.
            return this.All<MxSequence>().First(mx => mx.ApplicationId == this.ApplicationId 
            	&& mx.Id == this.Id);
        }

        /// <summary>
        /// Method() - gets object dependent BO
        /// </summary>
        public MxMethod Method()
        {
            // MethodId is nullable. When it is null, the lifted == against a non-null mx.Id
            // evaluates to false, so no method matches and First throws InvalidOperationException.
            return this.All<MxMethod>().First(mx => mx.ApplicationId == this.ApplicationId 
            	&& mx.Id == this.MethodId);
        }

        /// <summary>
        /// Stream() - gets object dependent BO
        /// </summary>
        public MxStream Stream()
        {
            // MxStream.StreamId is a plain Int32, so a null StreamId here never equals it. For
            // example, an entry with ApplicationId 2 and StreamId null finds nothing and First
            // throws. With StreamId 5, it returns the first stream of application 2 whose StreamId
            // is 5.
            return this.All<MxStream>().First(mx => mx.ApplicationId == this.ApplicationId 
            	&& mx.StreamId == this.StreamId);
        }


        #endregion
    }
    #endregion
}
