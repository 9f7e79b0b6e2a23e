/*
 * Adds the active-query side of the accessor and the fields it shares with the table methods.
 * QueryActiveList and ReadActiveObject set _registerEvents and store the exclusions, then run the
 * normal query, which hooks the returned table's row events. Added and changed rows are converted
 * and raised through DaoUpdateEvent as AddData or ModifyData. Deleted rows are raised as
 * DeleteData carrying only the key. Dispose unhooks the handlers and releases the kept table.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Interfaces;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.DbAccess.Maxum;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{

	// Generated class 'DaoGcSysRemAiAccessor' for database table 'sys_rem_ai'
    internal partial class DaoGcSysRemAiAccessor: DBAccessBase, ITableAccessorEx<DaoGcSysRemAi, DaoGcSysRemAiPrimaryKey>,
        IActiveTableAccessor<DaoGcSysRemAi, DaoGcSysRemAiPrimaryKey>
    {

		#region fields of the accessor

        /// <summary>
        /// Raised for each added, modified or deleted row of the active table; nothing fires when
        /// there are no subscribers.
        /// </summary>
        public event EventHandler<GenericEventArgs<DaoGcSysRemAi>> DaoUpdateEvent;

        private DataTable _table;
        /// <summary>
        /// Set by an active query and never reset in this class, which limits each accessor to one
        /// active query.
        /// </summary>
        private bool _registerEvents;
		private Logging log = Logging.GetInstance();
		/// <summary>
		/// Exclusions of the active query, reused by the event handlers so that notifications carry
		/// the same fields as the query result.
		/// </summary>
		private IList<string> _excludedFieldnames = emptyList;
		/// <summary>
		/// A single static empty list, shared by every accessor and passed wherever no exclusions
		/// are wanted, so it is never added to.
		/// </summary>
		private static List<string> emptyList = new List<string>();

		#endregion


		#region active table accessor methods

        /// <summary>
        /// Marks the accessor active before delegating, so QueryList fetches an active table and
        /// hooks its events. A second active call on the same accessor throws.
        /// </summary>
        public IList<DaoGcSysRemAi> QueryActiveList(DaoGcSysRemAiPrimaryKey identifier, IList<String> excludedFieldnames)
        {
            if (_registerEvents)
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return QueryList(identifier, excludedFieldnames);
        }

        public DaoGcSysRemAi ReadActiveObject(DaoGcSysRemAiPrimaryKey identifier, IList<String> excludedFieldnames)
        {
            if (_registerEvents)
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");
            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return ReadObject(identifier, excludedFieldnames);
        }

		/// <summary>
		/// Reports only Modified and Added rows and ignores other row states. Each row is converted
		/// with the active query's exclusions.
		/// </summary>
		private void table_RowChanged(object sender, DataRowChangeEventArgs e) 
        {
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Modified) 
            {
                DaoGcSysRemAi dao = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysRemAi>(dao, ActiveDataNotificationType.ModifyData));
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                DaoGcSysRemAi dao = ConvertRecordToObject(row, _excludedFieldnames);
                if (DaoUpdateEvent != null)
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysRemAi>(dao, ActiveDataNotificationType.AddData));
			}
        }

        /// <summary>
        /// A deleted row's current values cannot be read, so only the key is taken from its
        /// original version.
        /// </summary>
        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                DaoGcSysRemAi dao = mapOriginalPrimaryKeyToDao(row);
                if (DaoUpdateEvent != null)
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSysRemAi>(dao, ActiveDataNotificationType.DeleteData));
            }
        }

        /// <summary>
        /// The returned object has only Hrdwr_id set; all other properties keep their defaults.
        /// </summary>
        private static DaoGcSysRemAi mapOriginalPrimaryKeyToDao(DataRow row)
        {
		DaoGcSysRemAi dao = new DaoGcSysRemAi();
		dao.Hrdwr_id = DataConversionHelper.GetStringFromOriginalDbField("hrdwr_id", row);
            return dao;
        }

        #endregion

        #region query table accessor methods

        /// <summary>
        /// Passes the shared empty list, so every column is selected and read.
        /// </summary>
        public IList<DaoGcSysRemAi> QueryActiveList(DaoGcSysRemAiPrimaryKey identifier)
        {
            return QueryActiveList(identifier, emptyList);
        }

        public DaoGcSysRemAi ReadActiveObject(DaoGcSysRemAiPrimaryKey identifier)
        {
            return ReadActiveObject(identifier, emptyList);
        }

		public IList<DaoGcSysRemAi> QueryList(DaoGcSysRemAiPrimaryKey identifier)
		{
            return QueryList(identifier, emptyList);
		}

		public DaoGcSysRemAi ReadObject(DaoGcSysRemAiPrimaryKey identifier)
		{
            return ReadObject(identifier, emptyList);
		}

        #endregion

        #region create static dao

        public DaoGcSysRemAi CreateObject()
        {
            return new DaoGcSysRemAi();
        }
        #endregion

		#region Dispose

        /// <summary>
        /// Unhooks the handlers before disposing so the released table no longer calls into this
        /// accessor. Setting _table to null makes a second Dispose do nothing.
        /// </summary>
        public override void Dispose()
        {
            if (_table != null) 
            {
                _table.RowChanged -= new System.Data.DataRowChangeEventHandler(table_RowChanged);
                _table.RowDeleted -= new System.Data.DataRowChangeEventHandler(table_RowDeleted);
                _table.Dispose();
                _table = null;
            }
        }

		#endregion 

		#region INIT
		public DaoGcSysRemAiAccessor()
			: base()
		{
		}

		#endregion
    }
}
