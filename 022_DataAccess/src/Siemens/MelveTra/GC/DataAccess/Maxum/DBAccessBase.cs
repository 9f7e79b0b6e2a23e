/*
 * Base class for table accessors that keeps the RtrdbConnection shared with their queries and the
 * format strings used for log entries and exception texts. Its field-read helpers only forward to
 * the static methods of DataConversionHelper, so their null handling and error wrapping are
 * defined there. Callers such as the generic DTO accessors call SetDbConnection before each
 * operation, and Dispose is a virtual no-op that derived accessors can override to release their
 * own resources.
 */
using System;
using System.Data.SqlTypes;
using System.Data;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    public class DBAccessBase : IDisposable
    {
        #region Variables

        /// <summary>
        /// Null until SetDbConnection is called; derived accessors read it directly.
        /// </summary>
        protected RtrdbConnection connection;

        #region constants

        //  Do we want to be very rigorous? I.e., do we want to throw, e.g,
        //  an exception if a field is read without a previous check if the
        //  field may be read (because it has been NOT been projected by
        //  the query, e.g.)?

        protected readonly Boolean pessimisticTest = true;

        #endregion constants

        #region messages

        /// <summary>
        /// Static and shared by all instances; the leading CR/LF puts the hint on its own line when
        /// appended to another message.
        /// </summary>
        protected static String msgSeeLogFile = "\r\n(For further information see log file.)";

        #region log Info messages

        /// <summary>
        /// Log formats filled by String.Format with a single argument in {0}.
        /// </summary>
        protected String logInfoBeg = "(( {0} -- started";
        protected String logInfoEnd = ")) {0} -- ended successfully";
        protected String logInfoInp = "   Input object= {0}";
        protected String logInfoSql = "   SQL= {0}";
        protected String logInfoCnt = "   Items.Count= {0}";

        /// <summary>
        /// Fixed log texts for callers that do not pass a function name.
        /// </summary>
        protected String logInfoBeg2 = "Started";
        protected String logInfoEnd2 = "Ended successfully";
        #endregion log Info messages

        #region getDataFromDbField error messages

        /// <summary>
        /// Placeholder {0} receives the field name and {1} the message of the underlying exception,
        /// matching the text used in DataConversionHelper.
        /// </summary>
        protected static String msgRetrieveError = "Retrieve data from field '{0}' failed ({1})";

        #endregion getDataFromDbField error messages

        #region exception messages

        /// <summary>
        /// Exception formats whose first placeholder receives the name of the failing function, for
        /// instance one built by GetNameOf.
        /// </summary>
        protected String errDbNotConnected = "Error in '{0}': DB not connected!";
        protected String errNoUnicRecord = "Error in '{0}': No unique data-record found, table.Rows.Count={0}!";
        protected String errCommonError = "Error in '{0}': '{1}'. SQL={2}";
        protected String errCommonErrorLoop = "Error in '{0}': '{1}' (LoopIndex={2}). SQL={3}";
        protected String errRecordExists = "Error in '{0}': This data-record already exists in table '{1}'!";

        #region messages without function name

        /// <summary>
        /// Variants for callers that have no function name to report.
        /// </summary>
        protected String errNoUnicRecord2 = "Error: No unique data-record found, table.Rows.Count={0}!";
        protected String errCommonError2 = "Error: '{0}'. SQL={1}";
        protected String errCommonErrorLoop2 = "Loop Error: '{0}' (LoopIndex={1}). SQL={2}";
        protected String errRecordExists2 = "Error: This data-record already exists in table '{1}'!";
        #endregion messages without function name

        #endregion exception messages

        #endregion messages

        #endregion Variables

        #region Helper Methods

        /// <summary>
        /// Builds a qualified name from the runtime type, not the declared type: an object of type
        /// OrderDao with suffix "Read" gives "OrderDao.Read". A null obj throws
        /// NullReferenceException.
        /// </summary>
        protected String GetNameOf(Object obj, String sSuffix)
        {
            Type type = obj.GetType();
            return type.Name + "." + sSuffix;
        }

        /// <summary>
        /// Overloads with a defaultValue return that value when the field is DBNull; overloads
        /// without one return null instead.
        /// </summary>
        public Int32 GetInt32FromDbField(String sfieldName, DataRow dr, Int32 defaultValue)
        {
            return Siemens.MelveTra.GC.DataAccess.Maxum.DataConversionHelper.GetInt32FromDbField(sfieldName, dr, defaultValue);
        }

        public Int32? GetInt32FromDbField(String sfieldName, DataRow dr)
        {
            return Siemens.MelveTra.GC.DataAccess.Maxum.DataConversionHelper.GetInt32FromDbField(sfieldName, dr);
        }

        public UInt32 GetUInt32FromDbField(String sfieldName, DataRow dr, UInt32 defaultValue)
        {
            return DataConversionHelper.GetUInt32FromDbField(sfieldName, dr, defaultValue);
        }

        public Boolean GetBooleanFromDbField(String sfieldName, DataRow dr, Boolean defaultValue)
        {
            return DataConversionHelper.GetBooleanFromDbField(sfieldName, dr, defaultValue);
        }

        public Boolean? GetBooleanFromDbField(String sfieldName, DataRow dr)
        {
            return DataConversionHelper.GetBooleanFromDbField(sfieldName, dr);
        }

        public Double GetDoubleFromDbField(String sfieldName, DataRow dr, Double defaultValue)
        {
            return DataConversionHelper.GetDoubleFromDbField(sfieldName, dr, defaultValue);
        }

        public Double? GetDoubleFromDbField(String sfieldName, DataRow dr)
        {
            return DataConversionHelper.GetDoubleFromDbField(sfieldName, dr);
        }

        /// <summary>
        /// Because defaultValue is a Byte[], this resolves to the byte-array overload of
        /// DataConversionHelper, not the single-Byte one.
        /// </summary>
        public Byte[] GetByteFromDbField(String sfieldName, DataRow dr, Byte[] defaultValue = null)
        {
            return DataConversionHelper.GetByteFromDbField(sfieldName, dr, defaultValue);
        }

        public Byte[] GetByteArrayFromDbField(String sfieldName, DataRow dr)
        {
            return DataConversionHelper.GetByteArrayFromDbField(sfieldName, dr);
        }

        public String GetStringFromDbField(String sfieldName, DataRow dr, String defaultValue = null)
        {
            return DataConversionHelper.GetStringFromDbField(sfieldName, dr, defaultValue);
        }

        public DateTime GetDateTimeFromDbField(String sfieldName, DataRow dr, DateTime defaultValue)
        {
            return DataConversionHelper.GetDateTimeFromDbField(sfieldName, dr, defaultValue);
        }

        public DateTime? GetDateTimeFromDbField(String sfieldName, DataRow dr)
        {
            return DataConversionHelper.GetDateTimeFromDbField(sfieldName, dr);
        }

        /// <summary>
        /// Must run before any query; DtoGcGenericAccessorBase calls it at the start of each
        /// operation.
        /// </summary>
        public void SetDbConnection(RtrdbConnection con)
        {
            connection = con;
        }

        public RtrdbConnection GetDbConnection()
        {
            return connection;
        }

        #endregion Helper Methods

        #region IDisposable Members
        /// <summary>
        /// Virtual so derived accessors can release resources;
        /// DtoGcGenericActiveAccessorBase.Dispose calls it on its internal accessor.
        /// </summary>
        public virtual void Dispose()
        {
            //Nothing to do
        }
        #endregion
    }
}
