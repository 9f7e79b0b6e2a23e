/*
 * Maps rows of the extresult table to DaoGcExtresult objects and writes such objects back,
 * building each select, update, insert or delete statement with a builder class and running it on
 * the inherited connection. Both read paths build the same select, and every returned row passes
 * through ConvertRecordToObject, which honours the same list of excluded field names. In active
 * mode, the loaded DataTable is kept in _table and its row events are turned into DaoUpdateEvent
 * notifications. The flags and fields set by ReadActiveObject or QueryActiveList must be in place
 * before ReadObject or QueryList run, and Dispose detaches the table afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Siemens.MelveTra.GC.BusinessLogic;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    /// <summary>
    /// Accessor Class for DbTable 'extresult'
    /// </summary>
    internal class DaoGcExtresultAccessor : DBAccessBase
        ,ITableAccessorEx<DaoGcExtresult, DaoGcExtresultPrimaryKey>
    {
        /// <summary>
        /// Table name handed to every builder, so all four kinds of statement in this class target
        /// the same table.
        /// </summary>
        private const string dbTable = "extresult";
        /// <summary>
        /// Holds the table from the one active query so that Dispose can unsubscribe its row events
        /// and dispose it; it stays null while only static reads have run.
        /// </summary>
        private DataTable _table;
        /// <summary>
        /// Decides whether reads create an active table and subscribe its events. Only the two
        /// active entry points set it, and nothing here clears it, so each accessor allows one
        /// active query for its whole life.
        /// </summary>
        private bool _registerEvents;
        /// <summary>
        /// Event log used next to the per-method trace logger, so every failure is both traced and
        /// recorded with LoggingSeverity.Error before being rethrown.
        /// </summary>
        private Logging log = Logging.GetInstance();
        /// <summary>
        /// Shared empty exclusion list that the single-argument overloads pass and that
        /// ConvertRecordToObject uses in place of null; it is shared by all instances, so nothing
        /// may add to it.
        /// </summary>
        private static List<string> emptyList = new List<string>();

        /// <summary>
        /// Event to notify about
        /// * Content Changes
        /// * New rows
        /// * Deletions
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcExtresult>> DaoUpdateEvent;

        /// <summary>
        /// Read List of Objects for a unique identifier (primary key).
        /// Several objects in a list because the identifier 
        /// is just a part of the unique key for the dbtable.
        /// Not all fields of a dbtable are used
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="excludedFieldnames"></param>
        /// <returns></returns>
        public IList<DaoGcExtresult> QueryList(DaoGcExtresultPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            var logger = this.CS3Trace();
            logger.Debug(msg => logInfoBeg2);

            // The list is filled in row order and returned even when some rows fail to convert, so
            // an empty result means the query matched no rows.
            IList<DaoGcExtresult> list = new List<DaoGcExtresult>();

            // The row index is declared outside the try so the outer catch can put the index
            // reached into its message; it is still 0 if the failure comes before the loop.
            int i = 0;
            // Kept outside the try so error messages include the statement; it stays empty if
            // building the statement itself fails.
            string sql = string.Empty;
            try
            {
                SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);
                // The identifier supplies the filter. Because it can be only part of the table's
                // unique key, more than one row may match.
                builder.AddKeyBase(identifier);

                // Explicit columns are added only when at least one field is excluded. With a null
                // or empty list no AddSelectField call is made, so the column list is whatever the
                // builder produces by default.
                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("anlz_id"))
                    {
                        builder.AddSelectField("anlz_id");
                    }
                    if (!excludedFieldnames.Contains("remapp"))
                    {
                        builder.AddSelectField("remapp");
                    }
                    if (!excludedFieldnames.Contains("remstr"))
                    {
                        builder.AddSelectField("remstr");
                    }
                    if (!excludedFieldnames.Contains("resnum"))
                    {
                        builder.AddSelectField("resnum");
                    }
                    if (!excludedFieldnames.Contains("result_name"))
                    {
                        builder.AddSelectField("result_name");
                    }
                    if (!excludedFieldnames.Contains("result_type"))
                    {
                        builder.AddSelectField("result_type");
                    }
                    if (!excludedFieldnames.Contains("status"))
                    {
                        builder.AddSelectField("status");
                    }
                    if (!excludedFieldnames.Contains("limitapp"))
                    {
                        builder.AddSelectField("limitapp");
                    }
                    if (!excludedFieldnames.Contains("limitref"))
                    {
                        builder.AddSelectField("limitref");
                    }
                    if (!excludedFieldnames.Contains("adhref"))
                    {
                        builder.AddSelectField("adhref");
                    }
                    if (!excludedFieldnames.Contains("scanrate"))
                    {
                        builder.AddSelectField("scanrate");
                    }
                    if (!excludedFieldnames.Contains("saved_value"))
                    {
                        builder.AddSelectField("saved_value");
                    }
                    if (!excludedFieldnames.Contains("linkapp"))
                    {
                        builder.AddSelectField("linkapp");
                    }
                    if (!excludedFieldnames.Contains("linkstrm"))
                    {
                        builder.AddSelectField("linkstrm");
                    }
                    if (!excludedFieldnames.Contains("linkref"))
                    {
                        builder.AddSelectField("linkref");
                    }
                    if (!excludedFieldnames.Contains("resapp"))
                    {
                        builder.AddSelectField("resapp");
                    }
                    if (!excludedFieldnames.Contains("resstrm"))
                    {
                        builder.AddSelectField("resstrm");
                    }
                    if (!excludedFieldnames.Contains("resref"))
                    {
                        builder.AddSelectField("resref");
                    }
                    if (!excludedFieldnames.Contains("timestamp"))
                    {
                        builder.AddSelectField("timestamp");
                    }
                }

                sql = builder.ToString();

                logger.Debug(msg => string.Format(logInfoSql, sql));

                DataTable table = null;
                // A static table is a plain snapshot; an active table is requested only when an
                // active entry point set _registerEvents before calling this method.
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(builder);
                }
                else
                {
                    table = connection.CreateActiveTable(builder);
                }

                logger.Info(msg => string.Format(logInfoCnt, table.Rows.Count.ToString()));

                // Counts the rows whose conversion threw, despite its name; it is only used for
                // the summary error logged after the loop.
                int recordIsValidCounter = 0;
                for (i = 0; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];
                    // Created before the conversion so the catch has an object to mark invalid,
                    // since the assignment below does not happen when ConvertRecordToObject
                    // throws.
                    DaoGcExtresult element = new DaoGcExtresult();
                    try
                    {
                        // Conversion failures are caught per row, so one bad row does not stop the
                        // rest of the result from loading.
                        element = ConvertRecordToObject(row, excludedFieldnames);
                        list.Add(element);
                    }
                    catch(Exception exElementToDao)
                    {
                        // The failed row is still added, as an otherwise empty object with
                        // RecordIsValid false and the error text, so the list always has as many
                        // entries as the table has rows. Example: 5 rows with one bad row give 5
                        // entries, one warning and a count of 1.
                        element.RecordIsValid = false;
                        element.RecordIsInvalidInfo = String.Format(errCommonErrorLoop2, exElementToDao.Message, i.ToString(), sql);
                        list.Add(element);
                        recordIsValidCounter++;
                        logger.Warn(msg => element.RecordIsInvalidInfo);
                    }
                }
                // One summary error is logged per query in addition to the per-row warnings, with
                // the invalid count and the statement.
                if (recordIsValidCounter > 0)
                {
                    logger.Error(msg => string.Format(errCommonError2, string.Format(" '{0}' records found invalid", recordIsValidCounter.ToString()), sql));
                }

                // Handlers are attached only after every row has been converted, and the table is
                // stored so Dispose can detach them later.
                if (_registerEvents)
                {
                    table.RowChanged += table_RowChanged;
                    table.RowDeleted += table_RowDeleted;
                    _table = table;
                }

            }
            catch (Exception exc)
            {
                // Any failure outside the per-row conversion lands here and is logged and rethrown
                // as DaoGcCommonException with the original as inner exception, so callers never
                // receive a partial list.
                string error = String.Format(errCommonErrorLoop2, exc.Message, i.ToString(), sql);
                logger.Error(msgRetrieveError => error);
                log.LogEvent(LoggingSeverity.Error, error);
                throw new DaoGcCommonException(error, exc);
            }

            logger.Debug(msg => logInfoEnd2);

            return list;
        }

        /// <summary>
        /// Read an object for a unique identifier (primary key).
        /// Not all fields of a dbtable are used
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="excludedFieldnames"></param>
        /// <returns></returns>
        public DaoGcExtresult ReadObject(DaoGcExtresultPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            var logger = this.CS3Trace();
            logger.Debug(msg => logInfoBeg2);

            // Stays empty until the statement is built, so a failure while building gives a
            // message with no SQL.
            string sql = string.Empty;
            // Only assigned when exactly one row matches; on every other path the method throws
            // instead of returning null.
            DaoGcExtresult daoDbRow = null;
            try
            {
                SqlSelectBuilder builder = new SqlSelectBuilder(dbTable);
                builder.AddKeyBase(identifier);

                if (excludedFieldnames != null && excludedFieldnames.Count > 0)
                {
                    if (!excludedFieldnames.Contains("anlz_id"))
                    {
                        builder.AddSelectField("anlz_id");
                    }
                    if (!excludedFieldnames.Contains("remapp"))
                    {
                        builder.AddSelectField("remapp");
                    }
                    if (!excludedFieldnames.Contains("remstr"))
                    {
                        builder.AddSelectField("remstr");
                    }
                    if (!excludedFieldnames.Contains("resnum"))
                    {
                        builder.AddSelectField("resnum");
                    }
                    if (!excludedFieldnames.Contains("result_name"))
                    {
                        builder.AddSelectField("result_name");
                    }
                    if (!excludedFieldnames.Contains("result_type"))
                    {
                        builder.AddSelectField("result_type");
                    }
                    if (!excludedFieldnames.Contains("status"))
                    {
                        builder.AddSelectField("status");
                    }
                    if (!excludedFieldnames.Contains("limitapp"))
                    {
                        builder.AddSelectField("limitapp");
                    }
                    if (!excludedFieldnames.Contains("limitref"))
                    {
                        builder.AddSelectField("limitref");
                    }
                    if (!excludedFieldnames.Contains("adhref"))
                    {
                        builder.AddSelectField("adhref");
                    }
                    if (!excludedFieldnames.Contains("scanrate"))
                    {
                        builder.AddSelectField("scanrate");
                    }
                    if (!excludedFieldnames.Contains("saved_value"))
                    {
                        builder.AddSelectField("saved_value");
                    }
                    if (!excludedFieldnames.Contains("linkapp"))
                    {
                        builder.AddSelectField("linkapp");
                    }
                    if (!excludedFieldnames.Contains("linkstrm"))
                    {
                        builder.AddSelectField("linkstrm");
                    }
                    if (!excludedFieldnames.Contains("linkref"))
                    {
                        builder.AddSelectField("linkref");
                    }
                    if (!excludedFieldnames.Contains("resapp"))
                    {
                        builder.AddSelectField("resapp");
                    }
                    if (!excludedFieldnames.Contains("resstrm"))
                    {
                        builder.AddSelectField("resstrm");
                    }
                    if (!excludedFieldnames.Contains("resref"))
                    {
                        builder.AddSelectField("resref");
                    }
                    if (!excludedFieldnames.Contains("timestamp"))
                    {
                        builder.AddSelectField("timestamp");
                    }
                }

                sql = builder.ToString();

                DataTable table = null;
                if (!_registerEvents)
                {
                    table = connection.CreateStaticTable(builder);
                }
                else
                {
                    table = connection.CreateActiveTable(builder);
                }

                logger.Info(msg => string.Format(logInfoCnt, table.Rows.Count));

                // Exactly one matching row is required. Zero rows or two or more rows go to the
                // else branch, which logs and throws.
                if (table.Rows.Count == 1)
                {
                    DataRow row = table.Rows[0];
                    daoDbRow = ConvertRecordToObject(row, excludedFieldnames);

                    // Events are attached only in active mode and only after the single row has
                    // been converted, so a failed active read leaves _table unset.
                    if (_registerEvents)
                    {
                        table.RowChanged += table_RowChanged;
                        table.RowDeleted += table_RowDeleted;
                        _table = table;
                    }
                }
                else
                {
                    // The row count is put into the message, for example 0 when the identifier
                    // matches nothing or 3 when it matches three rows.
                    string error = String.Format(errNoUnicRecord2, table.Rows.Count.ToString());
                    logger.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error);
                }
            }
            catch (Exception exc)
            {
                {
                    // Also catches the DaoGcCommonException thrown in the no-unique-row branch
                    // above, so that error reaches the caller wrapped a second time, with the
                    // first as inner exception.
                    string error = String.Format(errCommonError2, exc.Message, sql);
                    logger.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error, exc);
                }
            }

            logger.Debug(msg => logInfoEnd2);

            return daoDbRow;
        }

        /// <summary>
        /// Fills a new DaoGcExtresult from one DataRow and skips each excluded field, so those
        /// properties keep their defaults. QueryList, ReadObject and the row-change handler all use
        /// it, and a failure is rethrown as DaoGcCommonException.
        /// </summary>
        private DaoGcExtresult ConvertRecordToObject(DataRow row, IList<string> excludedFieldnames)
        {
            var logger = this.CS3Trace();
            logger.Debug(msg => logInfoBeg2);

            // A null list means no field is excluded; the shared empty list stands in so the
            // Contains checks below need no null test.
            if (excludedFieldnames == null)
            {
                excludedFieldnames = emptyList;
            }

            DaoGcExtresult element = null;

            try
            {
                element = new DaoGcExtresult();

                // The first four columns are read with an explicit fallback of 0. They are the
                // same four that DeleteObject matches on and that the delete handler maps.
                if (!excludedFieldnames.Contains("anlz_id"))
                {
                    element.Anlz_id = this.GetInt32FromDbField("anlz_id", row, 0);
                }
                if (!excludedFieldnames.Contains("remapp"))
                {
                    element.Remapp = this.GetInt32FromDbField("remapp", row, 0);
                }
                if (!excludedFieldnames.Contains("remstr"))
                {
                    element.Remstr = this.GetInt32FromDbField("remstr", row, 0);
                }
                if (!excludedFieldnames.Contains("resnum"))
                {
                    element.Resnum = this.GetInt32FromDbField("resnum", row, 0);
                }
                if (!excludedFieldnames.Contains("result_name"))
                {
                    // The only text column; it is read with a null fallback rather than a number.
                    element.Result_name = this.GetStringFromDbField("result_name", row, (string)null);
                }
                if (!excludedFieldnames.Contains("result_type"))
                {
                    // From here on the integer columns are read without a fallback argument, so
                    // what happens on a null value depends on the helper's overload without a
                    // default.
                    element.Result_type = this.GetInt32FromDbField("result_type", row);
                }
                if (!excludedFieldnames.Contains("status"))
                {
                    element.Status = this.GetInt32FromDbField("status", row);
                }
                if (!excludedFieldnames.Contains("limitapp"))
                {
                    element.Limitapp = this.GetInt32FromDbField("limitapp", row);
                }
                if (!excludedFieldnames.Contains("limitref"))
                {
                    element.Limitref = this.GetInt32FromDbField("limitref", row);
                }
                if (!excludedFieldnames.Contains("adhref"))
                {
                    element.Adhref = this.GetInt32FromDbField("adhref", row);
                }
                if (!excludedFieldnames.Contains("scanrate"))
                {
                    element.Scanrate = this.GetInt32FromDbField("scanrate", row);
                }
                if (!excludedFieldnames.Contains("saved_value"))
                {
                    // The only floating-point column, read as a double.
                    element.Saved_value = this.GetDoubleFromDbField("saved_value", row);
                }
                if (!excludedFieldnames.Contains("linkapp"))
                {
                    element.Linkapp = this.GetInt32FromDbField("linkapp", row);
                }
                if (!excludedFieldnames.Contains("linkstrm"))
                {
                    element.Linkstrm = this.GetInt32FromDbField("linkstrm", row);
                }
                if (!excludedFieldnames.Contains("linkref"))
                {
                    element.Linkref = this.GetInt32FromDbField("linkref", row);
                }
                if (!excludedFieldnames.Contains("resapp"))
                {
                    element.Resapp = this.GetInt32FromDbField("resapp", row);
                }
                if (!excludedFieldnames.Contains("resstrm"))
                {
                    element.Resstrm = this.GetInt32FromDbField("resstrm", row);
                }
                if (!excludedFieldnames.Contains("resref"))
                {
                    element.Resref = this.GetInt32FromDbField("resref", row);
                }
                if (!excludedFieldnames.Contains("timestamp"))
                {
                    // The only date-time column.
                    element.Timestamp = this.GetDateTimeFromDbField("timestamp", row);
                }
            }
            catch (Exception exc)
            {
                {
                    // No statement is known in this method, so the placeholder "n.a." fills the
                    // SQL slot of the shared error format.
                    string error = String.Format(errCommonError2, exc.Message, "n.a.");
                    logger.Error(msg => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error, exc);
                }
            }

            logger.Debug(msg => logInfoEnd2);

            return element;
        }

        /// <summary>
        /// Updates a single record in the database by a DAO
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool UpdateObject(DaoGcExtresult obj)
        {
            // Writes the object back with an UPDATE that covers only the fields the object reports
            // as used, and returns true once the statement has run; every failure is rethrown, so
            // the method never returns false to its caller.
            var logger = this.CS3Trace();
            logger.Debug(msg => logInfoBeg2);
            logger.Debug(input => obj.ToString());

            bool result = false;

            string sql = string.Empty;
            try
            {
                // Unlike the reads, no key is added up front; the key columns are added below as
                // value fields with the third argument set to true.
                SqlUpdateBuilder builder = new SqlUpdateBuilder(dbTable);

                // Each column is included only when the object reports the field as used, so
                // fields that were not set are left unchanged by the statement.
                if (obj.IsFieldUsed("anlz_id"))
                {
                    // The third argument is true only for the four columns that DeleteObject also
                    // matches on, and false for every other column.
                    builder.AddValueField("anlz_id", obj.Anlz_id, true);
                }
                if (obj.IsFieldUsed("remapp"))
                {
                    builder.AddValueField("remapp", obj.Remapp, true);
                }
                if (obj.IsFieldUsed("remstr"))
                {
                    builder.AddValueField("remstr", obj.Remstr, true);
                }
                if (obj.IsFieldUsed("resnum"))
                {
                    builder.AddValueField("resnum", obj.Resnum, true);
                }
                if (obj.IsFieldUsed("result_name"))
                {
                    builder.AddValueField("result_name", obj.Result_name, false);
                }
                if (obj.IsFieldUsed("result_type"))
                {
                    builder.AddValueField("result_type", obj.Result_type, false);
                }
                if (obj.IsFieldUsed("status"))
                {
                    builder.AddValueField("status", obj.Status, false);
                }
                if (obj.IsFieldUsed("limitapp"))
                {
                    builder.AddValueField("limitapp", obj.Limitapp, false);
                }
                if (obj.IsFieldUsed("limitref"))
                {
                    builder.AddValueField("limitref", obj.Limitref, false);
                }
                if (obj.IsFieldUsed("adhref"))
                {
                    builder.AddValueField("adhref", obj.Adhref, false);
                }
                if (obj.IsFieldUsed("scanrate"))
                {
                    builder.AddValueField("scanrate", obj.Scanrate, false);
                }
                if (obj.IsFieldUsed("saved_value"))
                {
                    builder.AddValueField("saved_value", obj.Saved_value, false);
                }
                if (obj.IsFieldUsed("linkapp"))
                {
                    builder.AddValueField("linkapp", obj.Linkapp, false);
                }
                if (obj.IsFieldUsed("linkstrm"))
                {
                    builder.AddValueField("linkstrm", obj.Linkstrm, false);
                }
                if (obj.IsFieldUsed("linkref"))
                {
                    builder.AddValueField("linkref", obj.Linkref, false);
                }
                if (obj.IsFieldUsed("resapp"))
                {
                    builder.AddValueField("resapp", obj.Resapp, false);
                }
                if (obj.IsFieldUsed("resstrm"))
                {
                    builder.AddValueField("resstrm", obj.Resstrm, false);
                }
                if (obj.IsFieldUsed("resref"))
                {
                    builder.AddValueField("resref", obj.Resref, false);
                }
                if (obj.IsFieldUsed("timestamp"))
                {
                    builder.AddValueField("timestamp", obj.Timestamp, false);
                }
                // Captured before execution so the debug trace and any error message show the
                // statement that was run.
                sql = builder.ToString();

                logger.Debug(msg => string.Format(logInfoSql, sql));

                // The statement is run without checking how many rows it affected, so an update
                // that matches no row still returns true.
                this.connection.ExecuteNonQuery(builder);

                // Only reached if ExecuteNonQuery returned without throwing.
                result = true;

            }
            catch (Exception exc)
            {
                {
                    // Setting false has no effect on the caller because the exception is rethrown
                    // right after.
                    result = false;
                    string error = String.Format(errCommonError2, exc.Message, sql);
                    logger.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error, exc);
                }
            }

            logger.Debug(msg => logInfoEnd2);

            return result;
        }


        /// <summary>
        /// Inserts a single record in the database by a DAO
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool InsertObject(DaoGcExtresult obj)
        {
            // Inserts one row built from the object's used fields and returns true after the
            // statement has run; like UpdateObject, it reports failure only by throwing
            // DaoGcCommonException.
            var logger = this.CS3Trace();
            logger.Debug(msg => logInfoBeg2);
            logger.Debug(input => obj.ToString());

            bool result = false;

            string sql = string.Empty;
            try
            {
                SqlInsertBuilder builder = new SqlInsertBuilder(dbTable);

                // Only used fields are inserted, so unused columns get whatever the database
                // assigns for a missing column.
                if (obj.IsFieldUsed("anlz_id"))
                {
                    builder.AddValueField("anlz_id", obj.Anlz_id);
                }
                if (obj.IsFieldUsed("remapp"))
                {
                    builder.AddValueField("remapp", obj.Remapp);
                }
                if (obj.IsFieldUsed("remstr"))
                {
                    builder.AddValueField("remstr", obj.Remstr);
                }
                if (obj.IsFieldUsed("resnum"))
                {
                    builder.AddValueField("resnum", obj.Resnum);
                }
                if (obj.IsFieldUsed("result_name"))
                {
                    builder.AddValueField("result_name", obj.Result_name);
                }
                if (obj.IsFieldUsed("result_type"))
                {
                    builder.AddValueField("result_type", obj.Result_type);
                }
                if (obj.IsFieldUsed("status"))
                {
                    builder.AddValueField("status", obj.Status);
                }
                if (obj.IsFieldUsed("limitapp"))
                {
                    builder.AddValueField("limitapp", obj.Limitapp);
                }
                if (obj.IsFieldUsed("limitref"))
                {
                    builder.AddValueField("limitref", obj.Limitref);
                }
                if (obj.IsFieldUsed("adhref"))
                {
                    builder.AddValueField("adhref", obj.Adhref);
                }
                if (obj.IsFieldUsed("scanrate"))
                {
                    builder.AddValueField("scanrate", obj.Scanrate);
                }
                if (obj.IsFieldUsed("saved_value"))
                {
                    builder.AddValueField("saved_value", obj.Saved_value);
                }
                if (obj.IsFieldUsed("linkapp"))
                {
                    builder.AddValueField("linkapp", obj.Linkapp);
                }
                if (obj.IsFieldUsed("linkstrm"))
                {
                    builder.AddValueField("linkstrm", obj.Linkstrm);
                }
                if (obj.IsFieldUsed("linkref"))
                {
                    builder.AddValueField("linkref", obj.Linkref);
                }
                if (obj.IsFieldUsed("resapp"))
                {
                    builder.AddValueField("resapp", obj.Resapp);
                }
                if (obj.IsFieldUsed("resstrm"))
                {
                    builder.AddValueField("resstrm", obj.Resstrm);
                }
                if (obj.IsFieldUsed("resref"))
                {
                    builder.AddValueField("resref", obj.Resref);
                }
                if (obj.IsFieldUsed("timestamp"))
                {
                    builder.AddValueField("timestamp", obj.Timestamp);
                }
                sql = builder.ToString();

                logger.Debug(msg => string.Format(logInfoSql, sql));

                // The number of affected rows is not checked; success means only that no exception
                // was thrown.
                this.connection.ExecuteNonQuery(builder);

                result = true;

            }
            catch (Exception exc)
            {
                {
                    result = false;
                    string error = String.Format(errCommonError2, exc.Message, sql);
                    logger.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error, exc);
                }
            }

            logger.Debug(msg => logInfoEnd2);

            return result;
        }


        /// <summary>
        /// Deletes a single record in the database by a DAO
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool DeleteObject(DaoGcExtresult obj)
        {
            // Deletes by the four columns that DeleteObject matches on, taken from the object; the
            // other fields of obj are ignored.
            var logger = this.CS3Trace();
            logger.Debug(msg => logInfoBeg2);
            logger.Debug(input => obj.ToString());

            bool result = false;

            string sql = "";
            try
            {
                // IsFieldUsed is not consulted here, so all four values are always sent even if
                // the object never had them set.
                SqlDeleteBuilder builder = new SqlDeleteBuilder(dbTable);
                builder.AddValueArgument("anlz_id", obj.Anlz_id);
                builder.AddValueArgument("remapp", obj.Remapp);
                builder.AddValueArgument("remstr", obj.Remstr);
                builder.AddValueArgument("resnum", obj.Resnum);
                sql = builder.ToString();

                logger.Debug(msg => string.Format(logInfoSql, sql));

                this.connection.ExecuteNonQuery(builder);

                result = true;

            }
            catch (Exception exc)
            {
                {
                    result = false;
                    string error = String.Format(errCommonError2, exc.Message, sql);
                    logger.Error(msgRetrieveError => error);
                    log.LogEvent(LoggingSeverity.Error, error);
                    throw new DaoGcCommonException(error, exc);
                }
            }

            logger.Debug(msg => logInfoEnd2);

            return result;
        }


        /// <summary>
        /// Detaches and disposes the active table
        /// </summary>
        public override void Dispose()
        {
            // Only an active table is released. Removing the handlers before disposing stops
            // further DaoUpdateEvent notifications, and resetting to null makes a repeated Dispose
            // a no-op. _registerEvents is left set, so no new active query can follow.
            if (_table != null)
            {
                _table.RowChanged -= table_RowChanged;
                _table.RowDeleted -= table_RowDeleted;
                _table.Dispose();
                _table = null;
            }
        }

        /// <summary>
        /// Create a new DAO with default values
        /// </summary>
        /// <returns></returns>
        public DaoGcExtresult CreateObject()
        {
            // Returns a new object with the type's own defaults; nothing is read from the
            // database.
            return new DaoGcExtresult();
        }

        /// <summary>
        /// Read an active object for a unique identifier (primary key).
        /// Not all fields of a dbtable are used.
        /// TABLE EVENTS TRIGGER WHEN DATABASE CHANGE
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="excludedFieldnames"></param>
        /// <returns></returns>
        public DaoGcExtresult ReadActiveObject(DaoGcExtresultPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // One active query per accessor, because _table and the handlers can track only one
            // table; a second call throws a plain Exception.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            // Set before the read so ReadObject creates an active table. The flag stays set even
            // if the read throws.
            _registerEvents = true;
            // Stored so the row-change handler converts later updates with the same exclusions as
            // the first read; the same assignment happens in QueryActiveList.
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Query a list of active objects for a unique identifier (primary key).
        /// TABLE EVENTS TRIGGER WHEN DATABASE CHANGE
        /// Parts of a dbtable are used (Selection only).
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="excludedFieldnames"></param>
        /// <returns></returns>
        public IList<DaoGcExtresult> QueryActiveList(DaoGcExtresultPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // Same single-active-query guard as ReadActiveObject; the two entry points share the
            // flag, so an active list and an active single read exclude each other.
            if (_registerEvents)
            {
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            }
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;

            return QueryList(identifier, excludedFieldnames);
        }

        /// <summary>
        /// Query a list of active objects for a unique identifier (primary key), all fields used.
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public IList<DaoGcExtresult> QueryActiveList(DaoGcExtresultPrimaryKey identifier)
        {
            // Passing the shared empty list means no field is excluded, so the select adds no
            // explicit columns.
            return QueryActiveList(identifier, emptyList);
        }

        /// <summary>
        /// Read an active object for a unique identifier (primary key), all fields used.
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public DaoGcExtresult ReadActiveObject(DaoGcExtresultPrimaryKey identifier)
        {
            // The shared empty list means every field is converted for the initial read and for
            // later change events.
            return ReadActiveObject(identifier, emptyList);
        }

        /// <summary>
        /// Read List of Objects for a unique identifier (primary key), all fields used.
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public IList<DaoGcExtresult> QueryList(DaoGcExtresultPrimaryKey identifier)
        {
            // Non-active unless an active entry point has already set _registerEvents on this
            // accessor.
            return QueryList(identifier, emptyList);
        }

        /// <summary>
        /// Read an object for a unique identifier (primary key), all fields used.
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public DaoGcExtresult ReadObject(DaoGcExtresultPrimaryKey identifier)
        {
            // Same as the two-argument read with nothing excluded; throws unless exactly one row
            // matches.
            return ReadObject(identifier, emptyList);
        }

        /// <summary>
        /// Starts as the shared empty list, so the event handlers never see null, and is replaced
        /// only by the active entry points.
        /// </summary>
        private IList<string> _excludedFieldnames = emptyList;

        /// <summary>
        /// Raised by the active table. Modified rows become Update notifications and Added rows
        /// become Insert notifications; any other row state is ignored.
        /// </summary>
        void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // The state is checked because RowChanged also fires for actions that leave a row in
            // other states, which this handler does not report.
            if(row != null && row.RowState == DataRowState.Modified)
            {    
                // A conversion failure here is thrown as DaoGcCommonException from inside the
                // table's event, not returned through a query method.
                DaoGcExtresult element = ConvertRecordToObject(row, _excludedFieldnames);
                // With no subscriber the row is still converted but no notification is sent.
                if(DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcExtresult>(element, ActiveDataNotificationType.Update));
                }
            }
            else if(row != null && row.RowState == DataRowState.Added)
            {    
                DaoGcExtresult element = ConvertRecordToObject(row, _excludedFieldnames);
                if(DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcExtresult>(element, ActiveDataNotificationType.Insert));
                }
            }
        }

        /// <summary>
        /// Turns a deleted row of the active table into a Delete notification that carries only the
        /// four columns read by mapOriginalPrimaryKeyToDao.
        /// </summary>
        void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // Only rows already in the Deleted state are reported, and for these ADO.NET keeps
            // just the original values.
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                DaoGcExtresult element = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcExtresult>(element, ActiveDataNotificationType.Delete));
                }
            }
        }

        /// <summary>
        /// Builds a DAO holding only the four columns DeleteObject matches on, read through the
        /// helper for original values since a deleted row has no current version to read; all other
        /// properties keep their defaults.
        /// </summary>
        private static DaoGcExtresult mapOriginalPrimaryKeyToDao(DataRow row)
        {
            DaoGcExtresult daoGcExtresult = new DaoGcExtresult();
            daoGcExtresult.Anlz_id = DataConversionHelper.GetInt32FromOriginalDbField("anlz_id", row);
            daoGcExtresult.Remapp = DataConversionHelper.GetInt32FromOriginalDbField("remapp", row);
            daoGcExtresult.Remstr = DataConversionHelper.GetInt32FromOriginalDbField("remstr", row);
            daoGcExtresult.Resnum = DataConversionHelper.GetInt32FromOriginalDbField("resnum", row);
            return daoGcExtresult;
        }
    }
}
