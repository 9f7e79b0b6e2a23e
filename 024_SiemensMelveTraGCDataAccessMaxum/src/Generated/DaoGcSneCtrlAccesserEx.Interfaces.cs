/*
 * Turns the accessor into a live source of sne_ctrl data. The two "active" entry points set a
 * one-time flag and store the excluded field list, then delegate to QueryList or ReadObject.
 * Seeing the flag, those methods load an active table and attach its row events to the handlers
 * here. The handlers turn added or modified rows into full objects and deleted rows into id-only
 * objects, then raise DaoUpdateEvent as Insert, Update or Delete. Nothing shown resets the flag,
 * so a second active call on the same instance throws.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    partial class DaoGcSneCtrlAccessor
    {
        public IList<DaoGcSneCtrl> QueryActiveList(DaoGcSneCtrlPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            // The flag allows a single live subscription per instance. It is set before delegating
            // so that the read method chooses CreateActiveTable over CreateStaticTable.
            if (_registerEvents)
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");

            _registerEvents = true;
            // Stored so that later row events are converted with the same exclusions as the
            // initial query.
            _excludedFieldnames = excludedFieldnames;
            return this.QueryList(identifier, excludedFieldnames);
        }

        public DaoGcSneCtrl ReadActiveObject(DaoGcSneCtrlPrimaryKey identifier, IList<string> excludedFieldnames)
        {
            if (_registerEvents)
                throw new Exception("Events already registered! One Accessor is only capable of one active query.");

            _registerEvents = true;
            _excludedFieldnames = excludedFieldnames;
            return this.ReadObject(identifier, excludedFieldnames);
        }

        public event EventHandler<GenericEventArgs<DaoGcSneCtrl>> DaoUpdateEvent;

        private void table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            // Modified rows raise Update and Added rows raise Insert. Rows in any other state,
            // such as Unchanged, raise nothing.
            if (row != null && row.RowState == DataRowState.Modified)
            {
                DaoGcSneCtrl daoGcSneCtrl = this.ConvertRecordToObject(row, _excludedFieldnames);

                if (this.DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSneCtrl>(daoGcSneCtrl, ActiveDataNotificationType.Update));
                }
            }
            else if (row != null && row.RowState == DataRowState.Added)
            {
                DaoGcSneCtrl daoGcSneCtrl = this.ConvertRecordToObject(row, _excludedFieldnames);

                if (this.DaoUpdateEvent != null)
                {
                    DaoUpdateEvent(this, new GenericEventArgs<DaoGcSneCtrl>(daoGcSneCtrl, ActiveDataNotificationType.Insert));
                }
            }
        }

        private void table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            DataRow row = e.Row;
            if (row != null && row.RowState == DataRowState.Deleted)
            {
                // A deleted row no longer has current values, so only the id is read from the
                // original row version; every other property keeps its default.
                DaoGcSneCtrl daoGcSneCtrlPrimaryKey = mapOriginalPrimaryKeyToDao(row);
                if (this.DaoUpdateEvent != null)
                {
                    this.DaoUpdateEvent(this, new GenericEventArgs<DaoGcSneCtrl>(daoGcSneCtrlPrimaryKey, ActiveDataNotificationType.Delete));
                }
            }
        }

        private static DaoGcSneCtrl mapOriginalPrimaryKeyToDao(DataRow row)
        {
            return new DaoGcSneCtrl { Id = DataConversionHelper.GetInt32FromOriginalDbField("id", row) };
        }
    }
}
