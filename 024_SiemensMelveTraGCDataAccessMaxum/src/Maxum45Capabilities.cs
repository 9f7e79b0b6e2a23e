/*
 * Answers the capability questions for the Maxum45 model with fixed values. Every property returns
 * a constant except the interface list, a dictionary that the constructor fills with three entries
 * keyed by name. Nothing changes after construction unless a caller edits that dictionary, which
 * is handed out as the same object. The class is Serializable, so the dictionary and its interface
 * objects travel with it.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces.Capabilities;
using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// GC Maxum capabilities are allocated statically.
    /// </summary>
    [Serializable]
    public class Maxum45Capabilities : IAnalyzerCapabilities
    {
        #region Private Fields

        /// <summary>
        /// Keys are the names used in the constructor, and the values are the matching logical
        /// interface objects.
        /// </summary>
        private Dictionary<string, ILogicalInterface> _logicalInterfaceList = new Dictionary<string, ILogicalInterface>();

        #endregion

        #region Public Properties

        public SysconHardwareRevision SysconHardware
        {
            // This model always reports the first Syscon hardware revision (Syscon1), and its serial
            // ports always as MaxumPesos2.
            get { return SysconHardwareRevision.Syscon1; }
        }

        public SerialInterfaceType SerialInterfaceHardware
        {
            get { return SerialInterfaceType.MaxumPesos2; }
        }

        /// <summary>
        /// Only return the Local Serial interfaces.
        /// No other logical interfaces are supported on Maxum
        /// </summary>
        public Dictionary<string, ILogicalInterface> LogicalInterfacesList
        {
            // Returns the field itself, not a copy, so changes made through it affect this
            // instance.
            get { return _logicalInterfaceList; }
        }

        #endregion

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so each of the three names can be added only
        /// once.
        /// </summary>
        public Maxum45Capabilities()
        {
            // 45 supports Modbus, Printer, Debug
            _logicalInterfaceList.Add("Local Modbus", new LogicalModbusInterface());
            _logicalInterfaceList.Add("Local Printer", new LogicalPrinterInterface());
            _logicalInterfaceList.Add("Debug", new LogicalDebugInterface());
        }

        /// <summary>
        /// The Supports flags are constants, so code that checks them takes the same branch for
        /// every Maxum45 analyzer.
        /// </summary>
        public bool SupportsFormula
        {
            get { return false; }
        }

        public bool SupportsPgmVal
        {
            get { return true; }
        }

        public bool SupportsTimestamp
        {
            get { return true; }
        }

        public bool SupportsTrain
        {
            get { return false; }
        }

        public bool SupportsIoStartUp
        {
            get { return false; }
        }

        public bool SupportsPrintClient
        {
            get { return true; }
        }

        public bool SupportsLastUsed
        {
            get { return false; }
        }

        public bool SupportsHostTypeItemExternalResults
        {
            get { return true; }
        }

        public bool SupportsDbFunction
        {
            get { return true; }
        }

        public bool SupportsExecType
        {
            get { return false; }
        }

        public bool SupportsProgramDelay
        {
            get { return false; }
        }

        public bool SupportsIoDataTypeMax
        {
            get { return true; }
        }

        public bool SupportsPSosSystem
        {
            get { return true; }
        }

        /// <summary>
        /// False, in line with the interface list, which holds a local Modbus interface and no TCP
        /// one.
        /// </summary>
        public bool SupportsModbusTcp
        {
            get { return false; }
        }

        public bool SupportsDateTimeForModbus
        {
            get { return false; }
        }

        public bool SupportsDateTimeBias
        {
            get { return false; }
        }

        public bool SupportsDbSaveOptions
        {
            get { return true; }
        }

        public bool SupportsBiosVersion
        {
            get { return true; }
        }

        public bool SupportsLastReceivedAndUsed
        {
            get { return false; }
        }

        public bool SupportsChinese
        {
            get { return false; }
        }

        public bool SupportsCarrierMode
        {
            get { return false; }
        }

        public bool SupportsRemoteMasterSlave
        {
            get { return true; }
        }

        /// <summary>
        /// External results for host type items are supported, yet no additional unique fields are
        /// required for them.
        /// </summary>
        public bool RequiresAdditionalUniqueFieldsInExternalResults
        {
            get { return false; }
        }

    }
}
