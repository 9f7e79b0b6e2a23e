/*
 * Saves one Modbus map item through a CSLA command object. The static Execute packs the analyzer
 * and the item into a new command, sends it through DataPortal and returns the Result flag. On the
 * server side, DataPortal_Execute gets the analyzer's own implementation of ICmdModbusMapSave,
 * gives it the analyzer's connection and keeps what it returns.
 */
using System;
using System.Linq;
using System.Data.SqlClient;

using Csla;
using Csla.Validation;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;


namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class CmdModbusMapSave : CommandBase
    {
        IDtoGcModbusMapItem _item;
        bool _result;
        GcAnalyzer _analyzer;

        /// <summary>
        /// Private so that callers must go through Execute, which fills all three fields before the
        /// command runs.
        /// </summary>
        private CmdModbusMapSave()
        { /* Require use of factory method */ }

        public static bool Execute(GcAnalyzer analyzer, IDtoGcModbusMapItem modbusMapItem)
        {
            CmdModbusMapSave cmn = new CmdModbusMapSave();
            cmn._item = modbusMapItem;
            cmn._result = false;
            cmn._analyzer = analyzer;
            // The result is read from the object DataPortal.Execute hands back, not from the
            // instance built above.
            cmn = DataPortal.Execute(cmn);
            return cmn.Result;
        }

        public bool Result
        {
            get
            {
                return _result;
            }
        }

        #region Server-Side

        /// <summary>
        /// The result is the one the data access returns: false for an unknown item type.
        /// </summary>
        protected override void DataPortal_Execute()
        {
            // The data-access class is looked up by interface for the analyzer's Implementation,
            // and it needs its connection set before Execute.
            ICmdModbusMapSave iCmdModbusMapSave = (ICmdModbusMapSave)Lookup.CreateObject(typeof(ICmdModbusMapSave), _analyzer.Implementation);
            iCmdModbusMapSave.SetConnection(_analyzer.GetConnection());
            _result = iCmdModbusMapSave.Execute(_item);
        }
        
        #endregion Server-Side
    }
}
