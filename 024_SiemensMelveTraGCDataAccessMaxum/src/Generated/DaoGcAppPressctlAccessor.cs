/*
 * Reads and writes rows of the app_pressctl table as DaoGcAppPressctl objects. Each statement is
 * built with a select, update, insert or delete builder and run on the base class's connection
 * member. Reads restrict the query by a primary-key object and can leave out named columns; the
 * same exclusion list then decides which properties ConvertRecordToObject fills. Writes send only
 * the fields the object reports as used, while deletes send just application_id and id. When a
 * read starts through ReadActiveObject or QueryActiveList, the accessor asks for an active table,
 * keeps it in _table and turns its row changes and deletions into DaoUpdateEvent notifications
 * until Dispose detaches them. Every failure is traced, written to the event log and rethrown as
 * DaoGcCommonException with the original exception inside.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
/// <summary>
/// One instance serves both the plain and the active accessor interfaces. The active side works
/// only once per instance, because this class only ever sets the flag that marks an active query to
/// true.
/// </summary>
internal class DaoGcAppPressctlAccessor : DBAccessBase, ITableAccessorEx<DaoGcAppPressctl, DaoGcAppPressctlPrimaryKey>, IActiveTableAccessor<DaoGcAppPressctl, DaoGcAppPressctlPrimaryKey>
{

        /// <summary>
        /// Event-log writer, used next to the per-call trace so that every error reaches both
        /// outputs before it is rethrown.
        /// </summary>
        Logging log = Logging.GetInstance();
        /// <summary>
        /// Table name handed to every builder; every query and change in this class targets this
        /// one table.
        /// </summary>
        private const string dbTable = "app_pressctl";
        /// <summary>
        /// Active table kept after a successful active read so that Dispose can detach the row
        /// handlers and release it; it stays null as long as only plain reads have run.
        /// </summary>
        private DataTable _table = null;
        /// <summary>
        /// Both read methods check this flag to choose between a static and an active table and to
        /// decide whether to subscribe to row events. ReadActiveObject and QueryActiveList set it
        /// before delegating, and nothing here sets it back to false, so a second active call on
        /// the same instance throws even after Dispose.
        /// </summary>
        private bool _registerEvents = false;
        /// <summary>
        /// Exclusions remembered from the active read, so that rows converted later in the change
        /// handlers fill the same properties the first result did.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;
        /// <summary>
        /// One static list shared by every accessor of this class and used wherever no exclusion is
        /// wanted; it has to stay empty, since any name added to it would be dropped from every
        /// later read that passes it.
        /// </summary>
        private static List<string> emptyList = new List<string>();

	#region Read/Query

	/// <summary>
	/// Returns one object per row that matches the key, converting the rows one at a time. A row
	/// that fails to convert does not stop the query: it is replaced by a blank object flagged as
	/// invalid, so whenever the method returns, the list has one entry per row. Failures outside
	/// the row loop, such as building the query or opening the table, are logged and rethrown as
	/// DaoGcCommonException.
	/// </summary>
	public IList<DaoGcAppPressctl> QueryList(DaoGcAppPressctlPrimaryKey identifier, IList<string> excludedFieldnames)
	{
            var defaultTrace = OBJECT.CS3Trace(this);
            defaultTrace.Debug(msg => logInfoBeg2);

            IList<DaoGcAppPressctl> _listOfDaoGcAppPressctl = new List<DaoGcAppPressctl>();
            // Declared outside the loop so the outer catch can report the index of the row being
            // handled; it is still 0 when the failure comes before the loop starts.
            int i = 0;
            // Stays empty until the builder renders it, so an error raised while the key or
            // columns are added reports an empty statement.
            string sql = string.Empty;

            try
            {
                // A new builder per call, so nothing from an earlier query carries over into this
                // one.
                SqlSelectBuilder sqlBuilder = new SqlSelectBuilder(dbTable);

                sqlBuilder.AddKeyBase(identifier);
                // A column list is built only for a non-empty exclusion list. With null or an
                // empty list no select field is added at all, and ConvertRecordToObject then reads
                // every one of the 48 columns. With exclusions, each of the 48 names below is
                // added unless listed; for example, excluding name and meas leaves 46 select
                // fields.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    // Names are checked with the list's own Contains, so an exclusion takes effect
                    // only when it is spelled the way these column names are written here.
                    // Excluding a key column such as application_id or id is allowed and leaves
                    // that property at the value a new object has.
                    if (!excludedFieldnames.Contains((string)"application_id"))
                    {
                        sqlBuilder.AddSelectField("application_id");
                    }
                    if (!excludedFieldnames.Contains((string)"id"))
                    {
                        sqlBuilder.AddSelectField("id");
                    }
                    if (!excludedFieldnames.Contains((string)"ezid"))
                    {
                        sqlBuilder.AddSelectField("ezid");
                    }
                    if (!excludedFieldnames.Contains((string)"hrdwr_id"))
                    {
                        sqlBuilder.AddSelectField("hrdwr_id");
                    }
                    if (!excludedFieldnames.Contains((string)"name"))
                    {
                        sqlBuilder.AddSelectField("name");
                    }
                    if (!excludedFieldnames.Contains((string)"type"))
                    {
                        sqlBuilder.AddSelectField("type");
                    }
                    if (!excludedFieldnames.Contains((string)"ezname"))
                    {
                        sqlBuilder.AddSelectField("ezname");
                    }
                    if (!excludedFieldnames.Contains((string)"meas"))
                    {
                        sqlBuilder.AddSelectField("meas");
                    }
                    if (!excludedFieldnames.Contains((string)"measapp"))
                    {
                        sqlBuilder.AddSelectField("measapp");
                    }
                    if (!excludedFieldnames.Contains((string)"measref"))
                    {
                        sqlBuilder.AddSelectField("measref");
                    }
                    if (!excludedFieldnames.Contains((string)"status"))
                    {
                        sqlBuilder.AddSelectField("status");
                    }
                    if (!excludedFieldnames.Contains((string)"epctype"))
                    {
                        sqlBuilder.AddSelectField("epctype");
                    }
                    if (!excludedFieldnames.Contains((string)"unitstype"))
                    {
                        sqlBuilder.AddSelectField("unitstype");
                    }
                    if (!excludedFieldnames.Contains((string)"outofcontrol"))
                    {
                        sqlBuilder.AddSelectField("outofcontrol");
                    }
                    if (!excludedFieldnames.Contains((string)"outdiapp"))
                    {
                        sqlBuilder.AddSelectField("outdiapp");
                    }
                    if (!excludedFieldnames.Contains((string)"outdiref"))
                    {
                        sqlBuilder.AddSelectField("outdiref");
                    }
                    if (!excludedFieldnames.Contains((string)"pwmenread"))
                    {
                        sqlBuilder.AddSelectField("pwmenread");
                    }
                    if (!excludedFieldnames.Contains((string)"pwmenwrite"))
                    {
                        sqlBuilder.AddSelectField("pwmenwrite");
                    }
                    if (!excludedFieldnames.Contains((string)"pwmendoapp"))
                    {
                        sqlBuilder.AddSelectField("pwmendoapp");
                    }
                    if (!excludedFieldnames.Contains((string)"pwmendoref"))
                    {
                        sqlBuilder.AddSelectField("pwmendoref");
                    }
                    if (!excludedFieldnames.Contains((string)"setread"))
                    {
                        sqlBuilder.AddSelectField("setread");
                    }
                    if (!excludedFieldnames.Contains((string)"setwrite"))
                    {
                        sqlBuilder.AddSelectField("setwrite");
                    }
                    if (!excludedFieldnames.Contains((string)"setaoapp"))
                    {
                        sqlBuilder.AddSelectField("setaoapp");
                    }
                    if (!excludedFieldnames.Contains((string)"setaoref"))
                    {
                        sqlBuilder.AddSelectField("setaoref");
                    }
                    if (!excludedFieldnames.Contains((string)"devread"))
                    {
                        sqlBuilder.AddSelectField("devread");
                    }
                    if (!excludedFieldnames.Contains((string)"devwrite"))
                    {
                        sqlBuilder.AddSelectField("devwrite");
                    }
                    if (!excludedFieldnames.Contains((string)"devaoapp"))
                    {
                        sqlBuilder.AddSelectField("devaoapp");
                    }
                    if (!excludedFieldnames.Contains((string)"devaoref"))
                    {
                        sqlBuilder.AddSelectField("devaoref");
                    }
                    if (!excludedFieldnames.Contains((string)"maxread"))
                    {
                        sqlBuilder.AddSelectField("maxread");
                    }
                    if (!excludedFieldnames.Contains((string)"maxwrite"))
                    {
                        sqlBuilder.AddSelectField("maxwrite");
                    }
                    if (!excludedFieldnames.Contains((string)"maxaoapp"))
                    {
                        sqlBuilder.AddSelectField("maxaoapp");
                    }
                    if (!excludedFieldnames.Contains((string)"maxaoref"))
                    {
                        sqlBuilder.AddSelectField("maxaoref");
                    }
                    if (!excludedFieldnames.Contains((string)"rampable"))
                    {
                        sqlBuilder.AddSelectField("rampable");
                    }
                    if (!excludedFieldnames.Contains((string)"equilibrate"))
                    {
                        sqlBuilder.AddSelectField("equilibrate");
                    }
                    if (!excludedFieldnames.Contains((string)"sne_master"))
                    {
                        sqlBuilder.AddSelectField("sne_master");
                    }
                    if (!excludedFieldnames.Contains((string)"devicemin"))
                    {
                        sqlBuilder.AddSelectField("devicemin");
                    }
                    if (!excludedFieldnames.Contains((string)"devicemax"))
                    {
                        sqlBuilder.AddSelectField("devicemax");
                    }
                    if (!excludedFieldnames.Contains((string)"maxwait"))
                    {
                        sqlBuilder.AddSelectField("maxwait");
                    }
                    if (!excludedFieldnames.Contains((string)"waitdelta"))
                    {
                        sqlBuilder.AddSelectField("waitdelta");
                    }
                    if (!excludedFieldnames.Contains((string)"targetai"))
                    {
                        sqlBuilder.AddSelectField("targetai");
                    }
                    if (!excludedFieldnames.Contains((string)"targetaiapp"))
                    {
                        sqlBuilder.AddSelectField("targetaiapp");
                    }
                    if (!excludedFieldnames.Contains((string)"targetairef"))
                    {
                        sqlBuilder.AddSelectField("targetairef");
                    }
                    if (!excludedFieldnames.Contains((string)"dev"))
                    {
                        sqlBuilder.AddSelectField("dev");
                    }
                    if (!excludedFieldnames.Contains((string)"devaiapp"))
                    {
                        sqlBuilder.AddSelectField("devaiapp");
                    }
                    if (!excludedFieldnames.Contains((string)"devairef"))
                    {
                        sqlBuilder.AddSelectField("devairef");
                    }
                    if (!excludedFieldnames.Contains((string)"pwm"))
                    {
                        sqlBuilder.AddSelectField("pwm");
                    }
                    if (!excludedFieldnames.Contains((string)"pwmaiapp"))
                    {
                        sqlBuilder.AddSelectField("pwmaiapp");
                    }
                    if (!excludedFieldnames.Contains((string)"pwmairef"))
                    {
                        // Last of the 48 columns. A column added to the table has to be added
                        // here, in ReadObject, in ConvertRecordToObject and in both write methods,
                        // or that path will skip it.
                        sqlBuilder.AddSelectField("pwmairef");
                    }
                }
                // The rendered text serves only tracing and error messages; the connection
                // receives the builder object, not this string.
                sql = sqlBuilder.ToString();
                defaultTrace.Debug(msg => string.Format(logInfoSql, sql));

                DataTable table = null;
                // The builder goes to CreateStaticTable for plain reads and to CreateActiveTable
                // only when an active entry point has set _registerEvents; only the active table
                // is kept and subscribed to below.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sqlBuilder);
                }
                else
                {
                    table = connection.CreateActiveTable(sqlBuilder);
                }
                defaultTrace.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

                // Despite its name this counts the rows that failed to convert; it only feeds the
                // summary error after the loop.
                int recordIsValidCounter = 0;
                for (i = 0; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];

                    // Created before the try so the catch block has an object to flag; when
                    // conversion throws, the assignment below never happens and this blank
                    // instance is what gets added.
                    DaoGcAppPressctl element = new DaoGcAppPressctl();
                    try
                    {
                        // ConvertRecordToObject logs and wraps its own failure, so a bad row is
                        // reported once there and once more as a warning here.
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        _listOfDaoGcAppPressctl.Add(element);
                    }
                    catch (Exception e)
                    {
                        // Example: with five rows where the third fails, the list holds five
                        // objects. The third is blank, has RecordIsValid false, and carries an
                        // info text with the message, index 2 and the SQL.
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = string.Format(errCommonErrorLoop2, e.Message, i.ToString(), sql);
                        _listOfDaoGcAppPressctl.Add(element);
                        recordIsValidCounter++;
                        defaultTrace.Warn(msg => element.RecordIsInvalidInfo);
                    }

                }
                // One error entry sums up the invalid rows, so the logs show the count even though
                // the query itself returns normally.
                if (recordIsValidCounter > 0)
                {
                    defaultTrace.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }

                // Handlers are attached only after every row has been converted, and the table is
                // stored so Dispose can later detach them and release it; plain reads skip this
                // block.
                if (_registerEvents)
                {
                    table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                    table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                    _table = table;
                }
            }
            catch (Exception e)
            {
                // Reached when building, loading or the loop bookkeeping fails. The message
                // carries the row index, which is 0 if the loop never started, and the rendered
                // SQL if it was built.
                string error = string.Format(errCommonErrorLoop2, e.Message, i.ToString(), sql);
                defaultTrace.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                // The original exception travels as the inner exception, and callers never get a
                // partial list from this path.
                throw new DaoGcCommonException(error, e);
            }

            defaultTrace.Debug(msg => logInfoEnd2);
            return _listOfDaoGcAppPressctl;
        }


        /// <summary>
        /// Returns the single row that matches the key. Any other row count, zero or more than one,
        /// is treated as an error, so callers must pass a key that matches exactly one row of the
        /// table.
        /// </summary>
        public DaoGcAppPressctl ReadObject(DaoGcAppPressctlPrimaryKey identifier, IList<string> excludedFieldnames)
        {
	    var defaultTrace = OBJECT.CS3Trace(this);
            defaultTrace.Debug(msg => logInfoBeg2);

            string sql = string.Empty;
            DaoGcAppPressctl _singleDaoGcAppPressctl = null;

            try
            {
                SqlSelectBuilder sqlBuilder = new SqlSelectBuilder(dbTable);

                // The key is added first, exactly as in QueryList; the count check below expects
                // the result to hold exactly one row.
                sqlBuilder.AddKeyBase(identifier);

                // Same column rule as in QueryList: with null or no exclusions no select field is
                // added, and every column is converted.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains((string)"application_id"))
                    {
                        sqlBuilder.AddSelectField("application_id");
                    }
                    if (!excludedFieldnames.Contains((string)"id"))
                    {
                        sqlBuilder.AddSelectField("id");
                    }
                    if (!excludedFieldnames.Contains((string)"ezid"))
                    {
                        sqlBuilder.AddSelectField("ezid");
                    }
                    if (!excludedFieldnames.Contains((string)"hrdwr_id"))
                    {
                        sqlBuilder.AddSelectField("hrdwr_id");
                    }
                    if (!excludedFieldnames.Contains((string)"name"))
                    {
                        sqlBuilder.AddSelectField("name");
                    }
                    if (!excludedFieldnames.Contains((string)"type"))
                    {
                        sqlBuilder.AddSelectField("type");
                    }
                    if (!excludedFieldnames.Contains((string)"ezname"))
                    {
                        sqlBuilder.AddSelectField("ezname");
                    }
                    if (!excludedFieldnames.Contains((string)"meas"))
                    {
                        sqlBuilder.AddSelectField("meas");
                    }
                    if (!excludedFieldnames.Contains((string)"measapp"))
                    {
                        sqlBuilder.AddSelectField("measapp");
                    }
                    if (!excludedFieldnames.Contains((string)"measref"))
                    {
                        sqlBuilder.AddSelectField("measref");
                    }
                    if (!excludedFieldnames.Contains((string)"status"))
                    {
                        sqlBuilder.AddSelectField("status");
                    }
                    if (!excludedFieldnames.Contains((string)"epctype"))
                    {
                        sqlBuilder.AddSelectField("epctype");
                    }
                    if (!excludedFieldnames.Contains((string)"unitstype"))
                    {
                        sqlBuilder.AddSelectField("unitstype");
                    }
                    if (!excludedFieldnames.Contains((string)"outofcontrol"))
                    {
                        sqlBuilder.AddSelectField("outofcontrol");
                    }
                    if (!excludedFieldnames.Contains((string)"outdiapp"))
                    {
                        sqlBuilder.AddSelectField("outdiapp");
                    }
                    if (!excludedFieldnames.Contains((string)"outdiref"))
                    {
                        sqlBuilder.AddSelectField("outdiref");
                    }
                    if (!excludedFieldnames.Contains((string)"pwmenread"))
                    {
                        sqlBuilder.AddSelectField("pwmenread");
                    }
                    if (!excludedFieldnames.Contains((string)"pwmenwrite"))
                    {
                        sqlBuilder.AddSelectField("pwmenwrite");
                    }
                    if (!excludedFieldnames.Contains((string)"pwmendoapp"))
                    {
                        sqlBuilder.AddSelectField("pwmendoapp");
                    }
                    if (!excludedFieldnames.Contains((string)"pwmendoref"))
                    {
                        sqlBuilder.AddSelectField("pwmendoref");
                    }
                    if (!excludedFieldnames.Contains((string)"setread"))
                    {
                        sqlBuilder.AddSelectField("setread");
                    }
                    if (!excludedFieldnames.Contains((string)"setwrite"))
                    {
                        sqlBuilder.AddSelectField("setwrite");
                    }
                    if (!excludedFieldnames.Contains((string)"setaoapp"))
                    {
                        sqlBuilder.AddSelectField("setaoapp");
                    }
                    if (!excludedFieldnames.Contains((string)"setaoref"))
                    {
                        sqlBuilder.AddSelectField("setaoref");
                    }
                    if (!excludedFieldnames.Contains((string)"devread"))
                    {
                        sqlBuilder.AddSelectField("devread");
                    }
                    if (!excludedFieldnames.Contains((string)"devwrite"))
                    {
                        sqlBuilder.AddSelectField("devwrite");
                    }
                    if (!excludedFieldnames.Contains((string)"devaoapp"))
                    {
                        sqlBuilder.AddSelectField("devaoapp");
                    }
                    if (!excludedFieldnames.Contains((string)"devaoref"))
                    {
                        sqlBuilder.AddSelectField("devaoref");
                    }
                    if (!excludedFieldnames.Contains((string)"maxread"))
                    {
                        sqlBuilder.AddSelectField("maxread");
                    }
                    if (!excludedFieldnames.Contains((string)"maxwrite"))
                    {
                        sqlBuilder.AddSelectField("maxwrite");
                    }
                    if (!excludedFieldnames.Contains((string)"maxaoapp"))
                    {
                        sqlBuilder.AddSelectField("maxaoapp");
                    }
                    if (!excludedFieldnames.Contains((string)"maxaoref"))
                    {
                        sqlBuilder.AddSelectField("maxaoref");
                    }
                    if (!excludedFieldnames.Contains((string)"rampable"))
                    {
                        sqlBuilder.AddSelectField("rampable");
                    }
                    if (!excludedFieldnames.Contains((string)"equilibrate"))
                    {
                        sqlBuilder.AddSelectField("equilibrate");
                    }
                    if (!excludedFieldnames.Contains((string)"sne_master"))
                    {
                        sqlBuilder.AddSelectField("sne_master");
                    }
                    if (!excludedFieldnames.Contains((string)"devicemin"))
                    {
                        sqlBuilder.AddSelectField("devicemin");
                    }
                    if (!excludedFieldnames.Contains((string)"devicemax"))
                    {
                        sqlBuilder.AddSelectField("devicemax");
                    }
                    if (!excludedFieldnames.Contains((string)"maxwait"))
                    {
                        sqlBuilder.AddSelectField("maxwait");
                    }
                    if (!excludedFieldnames.Contains((string)"waitdelta"))
                    {
                        sqlBuilder.AddSelectField("waitdelta");
                    }
                    if (!excludedFieldnames.Contains((string)"targetai"))
                    {
                        sqlBuilder.AddSelectField("targetai");
                    }
                    if (!excludedFieldnames.Contains((string)"targetaiapp"))
                    {
                        sqlBuilder.AddSelectField("targetaiapp");
                    }
                    if (!excludedFieldnames.Contains((string)"targetairef"))
                    {
                        sqlBuilder.AddSelectField("targetairef");
                    }
                    if (!excludedFieldnames.Contains((string)"dev"))
                    {
                        sqlBuilder.AddSelectField("dev");
                    }
                    if (!excludedFieldnames.Contains((string)"devaiapp"))
                    {
                        sqlBuilder.AddSelectField("devaiapp");
                    }
                    if (!excludedFieldnames.Contains((string)"devairef"))
                    {
                        sqlBuilder.AddSelectField("devairef");
                    }
                    if (!excludedFieldnames.Contains((string)"pwm"))
                    {
                        sqlBuilder.AddSelectField("pwm");
                    }
                    if (!excludedFieldnames.Contains((string)"pwmaiapp"))
                    {
                        sqlBuilder.AddSelectField("pwmaiapp");
                    }
                    if (!excludedFieldnames.Contains((string)"pwmairef"))
                    {
                        sqlBuilder.AddSelectField("pwmairef");
                    }
                }
                // Unlike in QueryList, the statement is not traced here; it is kept only for the
                // error message.
                sql = sqlBuilder.ToString();

                DataTable table = null;
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(sqlBuilder);
                }
                else
                {
                    table = connection.CreateActiveTable(sqlBuilder);
                }
                // The row count is logged before it is checked, so the trace shows how many rows a
                // key that matched more than once produced.
                defaultTrace.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

                // Example: a key that matches no row gives a count of 0, and a key that matches
                // two rows gives 2; both take the else branch and throw.
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    _singleDaoGcAppPressctl = ConvertRecordToObject(row, excludedFieldnames);

                    // Handlers are attached only when exactly one row came back. On any failure
                    // the table is not stored, while _registerEvents stays as the caller set it.
                    if (_registerEvents)
                    {
                        table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
                        table.RowDeleted += new DataRowChangeEventHandler(table_RowDeleted);
                        _table = table;
                    }
                }
                else
                {
                    // This throw is inside the try, so the catch below catches it too. The count
                    // message becomes the inner exception of a second DaoGcCommonException whose
                    // text joins it with the SQL, and the error is logged twice.
                    string error = string.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    defaultTrace.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }


            }
            catch (Exception e)
            {
                // Wraps every failure in this method, including the row-count error above and
                // conversion errors that ConvertRecordToObject has already wrapped once.
                string error = string.Format(errCommonError2, e.Message, sql);
                defaultTrace.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            defaultTrace.Debug(msg => logInfoEnd2);
            return _singleDaoGcAppPressctl;
        }

        /// <summary>
        /// Copies one DataRow into a new DaoGcAppPressctl, filling every property whose column is
        /// not excluded and leaving excluded ones as a new object has them. The getter sets each
        /// column's type: hrdwr_id, name and ezname are strings; outofcontrol, pwmenread,
        /// pwmenwrite, rampable and equilibrate are booleans; thirteen columns such as meas,
        /// setread and devicemax are doubles; the other 27 are integers. The change handlers of an
        /// active table use it as well.
        /// </summary>
        private DaoGcAppPressctl ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
	    var defaultTrace = OBJECT.CS3Trace(this);
            defaultTrace.Debug(msg => logInfoBeg2);

            // Null means nothing is excluded; switching to the shared empty list lets every
            // Contains check below run without a null test.
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;
            }

            DaoGcAppPressctl _DaoGcAppPressctl = null;
            try
            {
                _DaoGcAppPressctl = new DaoGcAppPressctl();
                // The two key columns are the only ones read through the overload with an extra
                // argument 0; every other column uses the two-argument getter.
                if (!excludedFieldnames.Contains((string)"application_id"))
                {
                    _DaoGcAppPressctl.Application_id = GetInt32FromDbField("application_id", row, 0);
                }
                if (!excludedFieldnames.Contains((string)"id"))
                {
                    _DaoGcAppPressctl.Id = GetInt32FromDbField("id", row, 0);
                }
                if (!excludedFieldnames.Contains((string)"ezid"))
                {
                    _DaoGcAppPressctl.Ezid = GetInt32FromDbField("ezid", row);
                }
                if (!excludedFieldnames.Contains((string)"hrdwr_id"))
                {
                    _DaoGcAppPressctl.Hrdwr_id = GetStringFromDbField("hrdwr_id", row);
                }
                if (!excludedFieldnames.Contains((string)"name"))
                {
                    _DaoGcAppPressctl.Name = GetStringFromDbField("name", row);
                }
                if (!excludedFieldnames.Contains((string)"type"))
                {
                    _DaoGcAppPressctl.Type = GetInt32FromDbField("type", row);
                }
                if (!excludedFieldnames.Contains((string)"ezname"))
                {
                    _DaoGcAppPressctl.Ezname = GetStringFromDbField("ezname", row);
                }
                if (!excludedFieldnames.Contains((string)"meas"))
                {
                    _DaoGcAppPressctl.Meas = GetDoubleFromDbField("meas", row);
                }
                if (!excludedFieldnames.Contains((string)"measapp"))
                {
                    _DaoGcAppPressctl.Measapp = GetInt32FromDbField("measapp", row);
                }
                if (!excludedFieldnames.Contains((string)"measref"))
                {
                    _DaoGcAppPressctl.Measref = GetInt32FromDbField("measref", row);
                }
                if (!excludedFieldnames.Contains((string)"status"))
                {
                    _DaoGcAppPressctl.Status = GetInt32FromDbField("status", row);
                }
                if (!excludedFieldnames.Contains((string)"epctype"))
                {
                    _DaoGcAppPressctl.Epctype = GetInt32FromDbField("epctype", row);
                }
                if (!excludedFieldnames.Contains((string)"unitstype"))
                {
                    _DaoGcAppPressctl.Unitstype = GetInt32FromDbField("unitstype", row);
                }
                if (!excludedFieldnames.Contains((string)"outofcontrol"))
                {
                    _DaoGcAppPressctl.Outofcontrol = GetBooleanFromDbField("outofcontrol", row);
                }
                if (!excludedFieldnames.Contains((string)"outdiapp"))
                {
                    _DaoGcAppPressctl.Outdiapp = GetInt32FromDbField("outdiapp", row);
                }
                if (!excludedFieldnames.Contains((string)"outdiref"))
                {
                    _DaoGcAppPressctl.Outdiref = GetInt32FromDbField("outdiref", row);
                }
                if (!excludedFieldnames.Contains((string)"pwmenread"))
                {
                    _DaoGcAppPressctl.Pwmenread = GetBooleanFromDbField("pwmenread", row);
                }
                if (!excludedFieldnames.Contains((string)"pwmenwrite"))
                {
                    _DaoGcAppPressctl.Pwmenwrite = GetBooleanFromDbField("pwmenwrite", row);
                }
                if (!excludedFieldnames.Contains((string)"pwmendoapp"))
                {
                    _DaoGcAppPressctl.Pwmendoapp = GetInt32FromDbField("pwmendoapp", row);
                }
                if (!excludedFieldnames.Contains((string)"pwmendoref"))
                {
                    _DaoGcAppPressctl.Pwmendoref = GetInt32FromDbField("pwmendoref", row);
                }
                if (!excludedFieldnames.Contains((string)"setread"))
                {
                    _DaoGcAppPressctl.Setread = GetDoubleFromDbField("setread", row);
                }
                if (!excludedFieldnames.Contains((string)"setwrite"))
                {
                    _DaoGcAppPressctl.Setwrite = GetDoubleFromDbField("setwrite", row);
                }
                if (!excludedFieldnames.Contains((string)"setaoapp"))
                {
                    _DaoGcAppPressctl.Setaoapp = GetInt32FromDbField("setaoapp", row);
                }
                if (!excludedFieldnames.Contains((string)"setaoref"))
                {
                    _DaoGcAppPressctl.Setaoref = GetInt32FromDbField("setaoref", row);
                }
                if (!excludedFieldnames.Contains((string)"devread"))
                {
                    _DaoGcAppPressctl.Devread = GetDoubleFromDbField("devread", row);
                }
                if (!excludedFieldnames.Contains((string)"devwrite"))
                {
                    _DaoGcAppPressctl.Devwrite = GetDoubleFromDbField("devwrite", row);
                }
                if (!excludedFieldnames.Contains((string)"devaoapp"))
                {
                    _DaoGcAppPressctl.Devaoapp = GetInt32FromDbField("devaoapp", row);
                }
                if (!excludedFieldnames.Contains((string)"devaoref"))
                {
                    _DaoGcAppPressctl.Devaoref = GetInt32FromDbField("devaoref", row);
                }
                if (!excludedFieldnames.Contains((string)"maxread"))
                {
                    _DaoGcAppPressctl.Maxread = GetDoubleFromDbField("maxread", row);
                }
                if (!excludedFieldnames.Contains((string)"maxwrite"))
                {
                    _DaoGcAppPressctl.Maxwrite = GetDoubleFromDbField("maxwrite", row);
                }
                if (!excludedFieldnames.Contains((string)"maxaoapp"))
                {
                    _DaoGcAppPressctl.Maxaoapp = GetInt32FromDbField("maxaoapp", row);
                }
                if (!excludedFieldnames.Contains((string)"maxaoref"))
                {
                    _DaoGcAppPressctl.Maxaoref = GetInt32FromDbField("maxaoref", row);
                }
                if (!excludedFieldnames.Contains((string)"rampable"))
                {
                    _DaoGcAppPressctl.Rampable = GetBooleanFromDbField("rampable", row);
                }
                if (!excludedFieldnames.Contains((string)"equilibrate"))
                {
                    _DaoGcAppPressctl.Equilibrate = GetBooleanFromDbField("equilibrate", row);
                }
                if (!excludedFieldnames.Contains((string)"sne_master"))
                {
                    _DaoGcAppPressctl.Sne_master = GetInt32FromDbField("sne_master", row);
                }
                if (!excludedFieldnames.Contains((string)"devicemin"))
                {
                    _DaoGcAppPressctl.Devicemin = GetDoubleFromDbField("devicemin", row);
                }
                if (!excludedFieldnames.Contains((string)"devicemax"))
                {
                    _DaoGcAppPressctl.Devicemax = GetDoubleFromDbField("devicemax", row);
                }
                if (!excludedFieldnames.Contains((string)"maxwait"))
                {
                    _DaoGcAppPressctl.Maxwait = GetInt32FromDbField("maxwait", row);
                }
                if (!excludedFieldnames.Contains((string)"waitdelta"))
                {
                    _DaoGcAppPressctl.Waitdelta = GetDoubleFromDbField("waitdelta", row);
                }
                if (!excludedFieldnames.Contains((string)"targetai"))
                {
                    _DaoGcAppPressctl.Targetai = GetDoubleFromDbField("targetai", row);
                }
                if (!excludedFieldnames.Contains((string)"targetaiapp"))
                {
                    _DaoGcAppPressctl.Targetaiapp = GetInt32FromDbField("targetaiapp", row);
                }
                if (!excludedFieldnames.Contains((string)"targetairef"))
                {
                    _DaoGcAppPressctl.Targetairef = GetInt32FromDbField("targetairef", row);
                }
                if (!excludedFieldnames.Contains((string)"dev"))
                {
                    _DaoGcAppPressctl.Dev = GetDoubleFromDbField("dev", row);
                }
                if (!excludedFieldnames.Contains((string)"devaiapp"))
                {
                    _DaoGcAppPressctl.Devaiapp = GetInt32FromDbField("devaiapp", row);
                }
                if (!excludedFieldnames.Contains((string)"devairef"))
                {
                    _DaoGcAppPressctl.Devairef = GetInt32FromDbField("devairef", row);
                }
                if (!excludedFieldnames.Contains((string)"pwm"))
                {
                    _DaoGcAppPressctl.Pwm = GetDoubleFromDbField("pwm", row);
                }
                if (!excludedFieldnames.Contains((string)"pwmaiapp"))
                {
                    _DaoGcAppPressctl.Pwmaiapp = GetInt32FromDbField("pwmaiapp", row);
                }
                if (!excludedFieldnames.Contains((string)"pwmairef"))
                {
                    _DaoGcAppPressctl.Pwmairef = GetInt32FromDbField("pwmairef", row);
                }
            }
            catch (Exception e)
            {
                // No SQL is in scope here, so the message carries a fixed text instead of a
                // statement.
                string error = string.Format(errCommonError2, e.Message, "n.a.");
                defaultTrace.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                // Callers handle this differently: QueryList turns it into an invalid placeholder
                // row, ReadObject wraps it again, and the active-table handlers let it propagate
                // out of the table event.
                throw new DaoGcCommonException(error, e);
            }

            defaultTrace.Debug(msg => logInfoEnd2);
            return _DaoGcAppPressctl;
        }

        #endregion

	#region Change

        /// <summary>
        /// Sends only the fields the object marks as used through IsFieldUsed, so a partly filled
        /// object changes only those columns. The third argument is true only for application_id
        /// and id, the same two columns that DeleteObject and the delete notification treat as the
        /// key. The method either returns true or throws; it never returns false.
        /// </summary>
        public bool UpdateObject(DaoGcAppPressctl obj)
        {
            var defaultTrace = OBJECT.CS3Trace(this);
            defaultTrace.Debug(msg => logInfoBeg2);
            defaultTrace.Debug(input => obj.ToString());

            bool success = false;
            string sql = string.Empty;

            try
            {
                SqlUpdateBuilder sqlBuilder = new SqlUpdateBuilder(dbTable);
                               
                if (obj.IsFieldUsed("application_id"))
                {
                    sqlBuilder.AddValueField("application_id", obj.Application_id, true);
                }
                if (obj.IsFieldUsed("id"))
                {
                    sqlBuilder.AddValueField("id", obj.Id, true);
                }
                if (obj.IsFieldUsed("ezid"))
                {
                    sqlBuilder.AddValueField("ezid", obj.Ezid, false);
                }
                if (obj.IsFieldUsed("hrdwr_id"))
                {
                    sqlBuilder.AddValueField("hrdwr_id", obj.Hrdwr_id, false);
                }
                if (obj.IsFieldUsed("name"))
                {
                    sqlBuilder.AddValueField("name", obj.Name, false);
                }
                if (obj.IsFieldUsed("type"))
                {
                    sqlBuilder.AddValueField("type", obj.Type, false);
                }
                if (obj.IsFieldUsed("ezname"))
                {
                    sqlBuilder.AddValueField("ezname", obj.Ezname, false);
                }
                if (obj.IsFieldUsed("meas"))
                {
                    sqlBuilder.AddValueField("meas", obj.Meas, false);
                }
                if (obj.IsFieldUsed("measapp"))
                {
                    sqlBuilder.AddValueField("measapp", obj.Measapp, false);
                }
                if (obj.IsFieldUsed("measref"))
                {
                    sqlBuilder.AddValueField("measref", obj.Measref, false);
                }
                if (obj.IsFieldUsed("status"))
                {
                    sqlBuilder.AddValueField("status", obj.Status, false);
                }
                if (obj.IsFieldUsed("epctype"))
                {
                    sqlBuilder.AddValueField("epctype", obj.Epctype, false);
                }
                if (obj.IsFieldUsed("unitstype"))
                {
                    sqlBuilder.AddValueField("unitstype", obj.Unitstype, false);
                }
                if (obj.IsFieldUsed("outofcontrol"))
                {
                    sqlBuilder.AddValueField("outofcontrol", obj.Outofcontrol, false);
                }
                if (obj.IsFieldUsed("outdiapp"))
                {
                    sqlBuilder.AddValueField("outdiapp", obj.Outdiapp, false);
                }
                if (obj.IsFieldUsed("outdiref"))
                {
                    sqlBuilder.AddValueField("outdiref", obj.Outdiref, false);
                }
                if (obj.IsFieldUsed("pwmenread"))
                {
                    sqlBuilder.AddValueField("pwmenread", obj.Pwmenread, false);
                }
                if (obj.IsFieldUsed("pwmenwrite"))
                {
                    sqlBuilder.AddValueField("pwmenwrite", obj.Pwmenwrite, false);
                }
                if (obj.IsFieldUsed("pwmendoapp"))
                {
                    sqlBuilder.AddValueField("pwmendoapp", obj.Pwmendoapp, false);
                }
                if (obj.IsFieldUsed("pwmendoref"))
                {
                    sqlBuilder.AddValueField("pwmendoref", obj.Pwmendoref, false);
                }
                if (obj.IsFieldUsed("setread"))
                {
                    sqlBuilder.AddValueField("setread", obj.Setread, false);
                }
                if (obj.IsFieldUsed("setwrite"))
                {
                    sqlBuilder.AddValueField("setwrite", obj.Setwrite, false);
                }
                if (obj.IsFieldUsed("setaoapp"))
                {
                    sqlBuilder.AddValueField("setaoapp", obj.Setaoapp, false);
                }
                if (obj.IsFieldUsed("setaoref"))
                {
                    sqlBuilder.AddValueField("setaoref", obj.Setaoref, false);
                }
                if (obj.IsFieldUsed("devread"))
                {
                    sqlBuilder.AddValueField("devread", obj.Devread, false);
                }
                if (obj.IsFieldUsed("devwrite"))
                {
                    sqlBuilder.AddValueField("devwrite", obj.Devwrite, false);
                }
                if (obj.IsFieldUsed("devaoapp"))
                {
                    sqlBuilder.AddValueField("devaoapp", obj.Devaoapp, false);
                }
                if (obj.IsFieldUsed("devaoref"))
                {
                    sqlBuilder.AddValueField("devaoref", obj.Devaoref, false);
                }
                if (obj.IsFieldUsed("maxread"))
                {
                    sqlBuilder.AddValueField("maxread", obj.Maxread, false);
                }
                if (obj.IsFieldUsed("maxwrite"))
                {
                    sqlBuilder.AddValueField("maxwrite", obj.Maxwrite, false);
                }
                if (obj.IsFieldUsed("maxaoapp"))
                {
                    sqlBuilder.AddValueField("maxaoapp", obj.Maxaoapp, false);
                }
                if (obj.IsFieldUsed("maxaoref"))
                {
                    sqlBuilder.AddValueField("maxaoref", obj.Maxaoref, false);
                }
                if (obj.IsFieldUsed("rampable"))
                {
                    sqlBuilder.AddValueField("rampable", obj.Rampable, false);
                }
                if (obj.IsFieldUsed("equilibrate"))
                {
                    sqlBuilder.AddValueField("equilibrate", obj.Equilibrate, false);
                }
                if (obj.IsFieldUsed("sne_master"))
                {
                    sqlBuilder.AddValueField("sne_master", obj.Sne_master, false);
                }
                if (obj.IsFieldUsed("devicemin"))
                {
                    sqlBuilder.AddValueField("devicemin", obj.Devicemin, false);
                }
                if (obj.IsFieldUsed("devicemax"))
                {
                    sqlBuilder.AddValueField("devicemax", obj.Devicemax, false);
                }
                if (obj.IsFieldUsed("maxwait"))
                {
                    sqlBuilder.AddValueField("maxwait", obj.Maxwait, false);
                }
                if (obj.IsFieldUsed("waitdelta"))
                {
                    sqlBuilder.AddValueField("waitdelta", obj.Waitdelta, false);
                }
                if (obj.IsFieldUsed("targetai"))
                {
                    sqlBuilder.AddValueField("targetai", obj.Targetai, false);
                }
                if (obj.IsFieldUsed("targetaiapp"))
                {
                    sqlBuilder.AddValueField("targetaiapp", obj.Targetaiapp, false);
                }
                if (obj.IsFieldUsed("targetairef"))
                {
                    sqlBuilder.AddValueField("targetairef", obj.Targetairef, false);
                }
                if (obj.IsFieldUsed("dev"))
                {
                    sqlBuilder.AddValueField("dev", obj.Dev, false);
                }
                if (obj.IsFieldUsed("devaiapp"))
                {
                    sqlBuilder.AddValueField("devaiapp", obj.Devaiapp, false);
                }
                if (obj.IsFieldUsed("devairef"))
                {
                    sqlBuilder.AddValueField("devairef", obj.Devairef, false);
                }
                if (obj.IsFieldUsed("pwm"))
                {
                    sqlBuilder.AddValueField("pwm", obj.Pwm, false);
                }
                if (obj.IsFieldUsed("pwmaiapp"))
                {
                    sqlBuilder.AddValueField("pwmaiapp", obj.Pwmaiapp, false);
                }
                if (obj.IsFieldUsed("pwmairef"))
                {
                    sqlBuilder.AddValueField("pwmairef", obj.Pwmairef, false);
                }

                sql = sqlBuilder.ToString();
                defaultTrace.Debug(msg => string.Format(logInfoSql, sql));

                // Success means only that no exception was thrown; the method discards the return
                // value of ExecuteNonQuery.
                connection.ExecuteNonQuery(sqlBuilder);
                success = true;
            }
            catch (Exception e)
            {
                // This value is never returned, because the throw below always follows it.
                success = false;

                string error = string.Format(errCommonError2, e.Message, sql);
                defaultTrace.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            defaultTrace.Debug(msg => logInfoEnd2);
            return success;
        }

        /// <summary>
        /// Builds an insert from the used fields only, with no key flag; the statement leaves out
        /// every column the object does not mark as used. Like UpdateObject, it returns true or
        /// throws.
        /// </summary>
        public bool InsertObject(DaoGcAppPressctl obj)
        {
            var defaultTrace = OBJECT.CS3Trace(this);
            defaultTrace.Debug(msg => logInfoBeg2);
            defaultTrace.Debug(input => obj.ToString());

            bool success = false;
            string sql = string.Empty;

            try
            {
                SqlInsertBuilder sqlBuilder = new SqlInsertBuilder(dbTable);
                                
                if (obj.IsFieldUsed("application_id"))
                {
                    sqlBuilder.AddValueField("application_id", obj.Application_id);
                }
                if (obj.IsFieldUsed("id"))
                {
                    sqlBuilder.AddValueField("id", obj.Id);
                }
                if (obj.IsFieldUsed("ezid"))
                {
                    sqlBuilder.AddValueField("ezid", obj.Ezid);
                }
                if (obj.IsFieldUsed("hrdwr_id"))
                {
                    sqlBuilder.AddValueField("hrdwr_id", obj.Hrdwr_id);
                }
                if (obj.IsFieldUsed("name"))
                {
                    sqlBuilder.AddValueField("name", obj.Name);
                }
                if (obj.IsFieldUsed("type"))
                {
                    sqlBuilder.AddValueField("type", obj.Type);
                }
                if (obj.IsFieldUsed("ezname"))
                {
                    sqlBuilder.AddValueField("ezname", obj.Ezname);
                }
                if (obj.IsFieldUsed("meas"))
                {
                    sqlBuilder.AddValueField("meas", obj.Meas);
                }
                if (obj.IsFieldUsed("measapp"))
                {
                    sqlBuilder.AddValueField("measapp", obj.Measapp);
                }
                if (obj.IsFieldUsed("measref"))
                {
                    sqlBuilder.AddValueField("measref", obj.Measref);
                }
                if (obj.IsFieldUsed("status"))
                {
                    sqlBuilder.AddValueField("status", obj.Status);
                }
                if (obj.IsFieldUsed("epctype"))
                {
                    sqlBuilder.AddValueField("epctype", obj.Epctype);
                }
                if (obj.IsFieldUsed("unitstype"))
                {
                    sqlBuilder.AddValueField("unitstype", obj.Unitstype);
                }
                if (obj.IsFieldUsed("outofcontrol"))
                {
                    sqlBuilder.AddValueField("outofcontrol", obj.Outofcontrol);
                }
                if (obj.IsFieldUsed("outdiapp"))
                {
                    sqlBuilder.AddValueField("outdiapp", obj.Outdiapp);
                }
                if (obj.IsFieldUsed("outdiref"))
                {
                    sqlBuilder.AddValueField("outdiref", obj.Outdiref);
                }
                if (obj.IsFieldUsed("pwmenread"))
                {
                    sqlBuilder.AddValueField("pwmenread", obj.Pwmenread);
                }
                if (obj.IsFieldUsed("pwmenwrite"))
                {
                    sqlBuilder.AddValueField("pwmenwrite", obj.Pwmenwrite);
                }
                if (obj.IsFieldUsed("pwmendoapp"))
                {
                    sqlBuilder.AddValueField("pwmendoapp", obj.Pwmendoapp);
                }
                if (obj.IsFieldUsed("pwmendoref"))
                {
                    sqlBuilder.AddValueField("pwmendoref", obj.Pwmendoref);
                }
                if (obj.IsFieldUsed("setread"))
                {
                    sqlBuilder.AddValueField("setread", obj.Setread);
                }
                if (obj.IsFieldUsed("setwrite"))
                {
                    sqlBuilder.AddValueField("setwrite", obj.Setwrite);
                }
                if (obj.IsFieldUsed("setaoapp"))
                {
                    sqlBuilder.AddValueField("setaoapp", obj.Setaoapp);
                }
                if (obj.IsFieldUsed("setaoref"))
                {
                    sqlBuilder.AddValueField("setaoref", obj.Setaoref);
                }
                if (obj.IsFieldUsed("devread"))
                {
                    sqlBuilder.AddValueField("devread", obj.Devread);
                }
                if (obj.IsFieldUsed("devwrite"))
                {
                    sqlBuilder.AddValueField("devwrite", obj.Devwrite);
                }
                if (obj.IsFieldUsed("devaoapp"))
                {
                    sqlBuilder.AddValueField("devaoapp", obj.Devaoapp);
                }
                if (obj.IsFieldUsed("devaoref"))
                {
                    sqlBuilder.AddValueField("devaoref", obj.Devaoref);
                }
                if (obj.IsFieldUsed("maxread"))
                {
                    sqlBuilder.AddValueField("maxread", obj.Maxread);
                }
                if (obj.IsFieldUsed("maxwrite"))
                {
                    sqlBuilder.AddValueField("maxwrite", obj.Maxwrite);
                }
                if (obj.IsFieldUsed("maxaoapp"))
                {
                    sqlBuilder.AddValueField("maxaoapp", obj.Maxaoapp);
                }
                if (obj.IsFieldUsed("maxaoref"))
                {
                    sqlBuilder.AddValueField("maxaoref", obj.Maxaoref);
                }
                if (obj.IsFieldUsed("rampable"))
                {
                    sqlBuilder.AddValueField("rampable", obj.Rampable);
                }
                if (obj.IsFieldUsed("equilibrate"))
                {
                    sqlBuilder.AddValueField("equilibrate", obj.Equilibrate);
                }
                if (obj.IsFieldUsed("sne_master"))
                {
                    sqlBuilder.AddValueField("sne_master", obj.Sne_master);
                }
                if (obj.IsFieldUsed("devicemin"))
                {
                    sqlBuilder.AddValueField("devicemin", obj.Devicemin);
                }
                if (obj.IsFieldUsed("devicemax"))
                {
                    sqlBuilder.AddValueField("devicemax", obj.Devicemax);
                }
                if (obj.IsFieldUsed("maxwait"))
                {
                    sqlBuilder.AddValueField("maxwait", obj.Maxwait);
                }
                if (obj.IsFieldUsed("waitdelta"))
                {
                    sqlBuilder.AddValueField("waitdelta", obj.Waitdelta);
                }
                if (obj.IsFieldUsed("targetai"))
                {
                    sqlBuilder.AddValueField("targetai", obj.Targetai);
                }
                if (obj.IsFieldUsed("targetaiapp"))
                {
                    sqlBuilder.AddValueField("targetaiapp", obj.Targetaiapp);
                }
                if (obj.IsFieldUsed("targetairef"))
                {
                    sqlBuilder.AddValueField("targetairef", obj.Targetairef);
                }
                if (obj.IsFieldUsed("dev"))
                {
                    sqlBuilder.AddValueField("dev", obj.Dev);
                }
                if (obj.IsFieldUsed("devaiapp"))
                {
                    sqlBuilder.AddValueField("devaiapp", obj.Devaiapp);
                }
                if (obj.IsFieldUsed("devairef"))
                {
                    sqlBuilder.AddValueField("devairef", obj.Devairef);
                }
                if (obj.IsFieldUsed("pwm"))
                {
                    sqlBuilder.AddValueField("pwm", obj.Pwm);
                }
                if (obj.IsFieldUsed("pwmaiapp"))
                {
                    sqlBuilder.AddValueField("pwmaiapp", obj.Pwmaiapp);
                }
                if (obj.IsFieldUsed("pwmairef"))
                {
                    sqlBuilder.AddValueField("pwmairef", obj.Pwmairef);
                }

                sql = sqlBuilder.ToString();
                defaultTrace.Debug(msg => string.Format(logInfoSql, sql));

                // As with the update, the result of ExecuteNonQuery is discarded, and success only
                // means that no exception was thrown.
                connection.ExecuteNonQuery(sqlBuilder);
                success = true;
            }
            catch (Exception e)
            {
                success = false;

                string error = string.Format(errCommonError2, e.Message, sql);
                defaultTrace.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            defaultTrace.Debug(msg => logInfoEnd2);
            return success;
        }

        /// <summary>
        /// Deletes by key alone: application_id and id are always sent, whether or not IsFieldUsed
        /// reports them, and every other property of obj is ignored.
        /// </summary>
        public bool DeleteObject(DaoGcAppPressctl obj)
        {
            var defaultTrace = OBJECT.CS3Trace(this);
            defaultTrace.Debug(msg => logInfoBeg2);
            defaultTrace.Debug(input => obj.ToString());

            bool success = false;
            string sql = "";

            try
            {
                SqlDeleteBuilder sqlBuilder = new SqlDeleteBuilder(dbTable);

                // Because these are sent without any IsFieldUsed check, obj must carry the
                // intended values in both key properties; a blank object sends whatever a new
                // instance holds.
                sqlBuilder.AddValueArgument("application_id", obj.Application_id);
                sqlBuilder.AddValueArgument("id", obj.Id);

                sql = sqlBuilder.ToString();
                defaultTrace.Debug(msg => string.Format(logInfoSql, sql));

                connection.ExecuteNonQuery(sqlBuilder);
                success = true;
            }
            catch (Exception e)
            {
                success = false;

                string error = string.Format(errCommonError2, e.Message, sql);
                defaultTrace.Error(msg => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, e);
            }

            defaultTrace.Debug(msg => logInfoEnd2);
            return success;
        }

        #endregion

        #region Active Events

        /// <summary>
        /// Raised only from the handlers of an active table, so subscribers receive nothing unless
        /// ReadActiveObject or QueryActiveList was called on this instance and Dispose has not run
        /// since.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcAppPressctl>> DaoUpdateEvent;       

	/// <summary>
	/// Returns a blank object with the defaults a new DaoGcAppPressctl has; nothing is read or
	/// written.
	/// </summary>
	public DaoGcAppPressctl CreateObject()
        {
            return new DaoGcAppPressctl();
        }

        /// <summary>
        /// Turns the next read into an active one. The flag is raised before ReadObject runs
        /// because ReadObject checks it to choose the active table; if ReadObject then throws, the
        /// flag stays set and this instance cannot start another active read.
        /// </summary>
        public DaoGcAppPressctl ReadActiveObject(DaoGcAppPressctlPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            {
                // This is a plain Exception thrown before any logging, so a handler that catches
                // only DaoGcCommonException does not see it.
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;
            // Stored for the change handlers, which convert later rows with these same exclusions;
            // ConvertRecordToObject turns a null here into the empty list each time it is used.
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);            
        }

	/// <summary>
	/// List form of ReadActiveObject with the same single-use guard; later changes to any row of
	/// the stored table raise DaoUpdateEvent.
	/// </summary>
	public IList<DaoGcAppPressctl> QueryActiveList(DaoGcAppPressctlPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Turns RowChanged into notifications: a row in state Modified becomes an Update, and a
        /// row in state Added becomes an Insert. Other states, such as Unchanged after changes are
        /// accepted, raise nothing.
        /// </summary>
        private void table_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;

            if (row != null)
            {
                if (row.RowState == DataRowState.Modified)
                {
                    // The row is converted before the check for subscribers; a conversion failure
                    // throws DaoGcCommonException out of this handler to whatever changed the
                    // table.
                    DaoGcAppPressctl changedObject = ConvertRecordToObject(row, _excludedFieldnames);
                    // With no subscribers the converted object is dropped.
                    if (DaoUpdateEvent != null)
                    {
                        DaoUpdateEvent(this, new GenericEventArgs<DaoGcAppPressctl>(changedObject, ActiveDataNotificationType.Update));
                    }
                }
                else if (row.RowState == DataRowState.Added)
                {
                    DaoGcAppPressctl addedObject = ConvertRecordToObject(row, _excludedFieldnames);
                    if (DaoUpdateEvent != null)
                    {
                        DaoUpdateEvent(this, new GenericEventArgs<DaoGcAppPressctl>(addedObject, ActiveDataNotificationType.Insert));
                    }
                }
            }
        }

        /// <summary>
        /// Sends a Delete notification that carries only the key of the removed row.
        /// </summary>
        private void table_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;

            if (row != null)
            {
                if (row.RowState == DataRowState.Deleted)
                {
                    // A deleted DataRow has no current values in ADO.NET, so ConvertRecordToObject
                    // cannot read it; the key comes from the row's original values instead.
                    DaoGcAppPressctl deletedObject = mapOriginalPrimaryKeyToDao(row);
                    if (DaoUpdateEvent != null)
                    {
                        DaoUpdateEvent(this, new GenericEventArgs<DaoGcAppPressctl>(deletedObject, ActiveDataNotificationType.Delete));
                    }
                }
            }
        }

        /// <summary>
        /// Builds a key-only object from application_id and id through the helper's original-field
        /// getter; every other property keeps the value a new object has. It is static because it
        /// uses no instance state.
        /// </summary>
        private static DaoGcAppPressctl mapOriginalPrimaryKeyToDao(DataRow row)
        {
            return new DaoGcAppPressctl
            {
                Application_id = DataConversionHelper.GetInt32FromOriginalDbField("application_id", row),
                Id = DataConversionHelper.GetInt32FromOriginalDbField("id", row),
            };
        }

        #endregion

        #region special Accessor interface convenient methods and ressources cleanup

        /// <summary>
        /// These overloads pass the shared empty list, which means no exclusions: no select field
        /// is added, and every column is converted, both now and in later change notifications.
        /// </summary>
        public IList<DaoGcAppPressctl> QueryActiveList(DaoGcAppPressctlPrimaryKey identifier)
        {
            return QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// Single-row active read without exclusions; the same single-use guard applies.
        /// </summary>
        public DaoGcAppPressctl ReadActiveObject(DaoGcAppPressctlPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// Plain read without exclusions. Once an active read has set _registerEvents, this
        /// overload also reads an active table and replaces _table, because both read methods check
        /// only that flag.
        /// </summary>
        public IList<DaoGcAppPressctl> QueryList(DaoGcAppPressctlPrimaryKey identifier)
        {
            return QueryList(identifier, emptyList);
        }

        /// <summary>
        /// Single-row plain read without exclusions; it throws unless exactly one row matches.
        /// </summary>
        public DaoGcAppPressctl ReadObject(DaoGcAppPressctlPrimaryKey identifier)
        {
            return ReadObject(identifier, emptyList);
        }

        /// <summary>
        /// Detaches both handlers and disposes the active table if one was stored. Removal works
        /// with new delegate instances because delegates compare equal by target and method. After
        /// this no DaoUpdateEvent is raised, but _registerEvents stays set.
        /// </summary>
        public override void Dispose()
        {
            if (_table != null)
            {
                _table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new DataRowChangeEventHandler(table_RowDeleted);
                _table.Dispose();
                _table = null;
            }
        }
        #endregion
}
} // namespace 
