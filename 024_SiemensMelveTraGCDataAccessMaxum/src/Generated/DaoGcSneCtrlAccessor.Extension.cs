/*
 * Adds overloads that pass the shared empty exclusion list, so every column is mapped. Also adds a
 * Dispose that detaches the row handlers from the active table before disposing it.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.Generated
{
    //********************************************
    // All methods which are not represented in any specific interface
    // and are produced by Code Generator. Thus they are extension.
    partial class DaoGcSneCtrlAccessor : DBAccessBase
    {
         
        public IList<DaoGcSneCtrl> QueryList(DaoGcSneCtrlPrimaryKey identifier)
        {
            return this.QueryList(identifier, emptyList);
        }

        /// <summary>
        /// Takes the active path, so calling any active read a second time on this instance throws.
        /// </summary>
        public IList<DaoGcSneCtrl> QueryActiveList(DaoGcSneCtrlPrimaryKey identifier)
        {
            return this.QueryActiveList(identifier, emptyList);
        }

        public DaoGcSneCtrl ReadObject(DaoGcSneCtrlPrimaryKey identifier)
        {
            return this.ReadObject(identifier, emptyList);
        }

        public DaoGcSneCtrl ReadActiveObject(DaoGcSneCtrlPrimaryKey identifier)
        {
            return this.ReadActiveObject(identifier, emptyList);
        }

        #region IDispose
        /// <summary>
        /// Only active reads set _table, so for a static accessor this does nothing. Nulling _table
        /// afterwards makes a repeated Dispose a no-op.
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
        #endregion IDispose
    }
}
