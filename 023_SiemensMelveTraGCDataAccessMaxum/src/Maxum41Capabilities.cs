/*
 * Defines the fixed capability set reported for this analyzer family. Three serializable interface
 * classes each fill a property dictionary in their constructors with usage flags and, for Modbus,
 * Low/High bound pairs. Maxum41Capabilities chooses the serial interface hardware from the network
 * analyzer type and registers one instance of each interface under a display key. Its other
 * members return constant values: most feature flags are false, and a few are true.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces.Capabilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    /// <summary>
    /// Modbus settings are stored as Low/High pairs for bad value, scale factor and slave address,
    /// plus the RS485, RS232 and debug usage flags.
    /// </summary>
    [Serializable]
    public class LogicalModbusInterface : ILogicalInterface
    {
        /// <summary>
        /// Name returns this constant, which differs from the key the capabilities list registers
        /// this interface under ("Local Modbus").
        /// </summary>
        internal static readonly string NAME = "Modbus";
        /// <summary>
        /// Properties hands out this same dictionary, so any change a caller makes is seen by every
        /// other reader of this instance.
        /// </summary>
        private Dictionary<string, object> _properties = new Dictionary<string, object>();

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so each setting may be added only once. The
        /// values are BadValue 0..65535, ScaleFactor 1..65534 and SlaveAddress 1..247; RS485 and
        /// RS232 are usable, the debug port is not.
        /// </summary>
        internal LogicalModbusInterface()
        {
            _properties.Add("BadValue High", 65535);
            _properties.Add("BadValue Low", 0);
            _properties.Add("ScaleFactor High", 65534);
            _properties.Add("ScaleFactor Low", 1);            
            _properties.Add("SlaveAddress Low", 1);
            _properties.Add("SlaveAddress High", 247);
            _properties.Add("RS485Usage", true);
            _properties.Add("RS232Usage", true);
            _properties.Add("DebugUsage", false);
        }

        public string Name
        {
            get { return NAME; }
        }

        public Dictionary<string, object> Properties
        {
            get { return _properties; }
        }
    }

    [Serializable]
    public class LogicalPrinterInterface : ILogicalInterface
    {
        internal static readonly string NAME = "Printer";
        private Dictionary<string, object> _properties = new Dictionary<string, object>();

        /// <summary>
        /// The printer interface is allowed on RS232 and on the debug port, but not on RS485.
        /// </summary>
        internal LogicalPrinterInterface()
        {
            _properties.Add("RS485Usage", false);
            _properties.Add("RS232Usage", true);
            _properties.Add("DebugUsage", true);
        }

        public string Name
        {
            get { return NAME; }
        }

        public Dictionary<string, object> Properties
        {
            get { return _properties; }
        }
    }


    [Serializable]
    public class LogicalDebugInterface : ILogicalInterface
    {
        internal static readonly string NAME = "Debug";
        private Dictionary<string, object> _properties = new Dictionary<string, object>();

        /// <summary>
        /// The debug interface is allowed only on the debug port; both serial usages are false.
        /// </summary>
        internal LogicalDebugInterface()
        {
            _properties.Add("RS485Usage", false);
            _properties.Add("RS232Usage", false);
            _properties.Add("DebugUsage", true);

        }

        public string Name
        {
            get { return NAME; }
        }

        public Dictionary<string, object> Properties
        {
            get { return _properties; }
        }
    }

    [Serializable]
    public class Maxum41Capabilities : IAnalyzerCapabilities
    {
        /// <summary>
        /// Keys are display names such as "Local Modbus", and each value is a separate interface
        /// instance created in the constructor.
        /// </summary>
        private Dictionary<string, ILogicalInterface> _logicalInterfaceList = new Dictionary<string, ILogicalInterface>();

        /// <summary>
        /// Maxum21PlusLike selects MaxumCac4, and every other analyzer type selects MaxumPesos2.
        /// The three logical interfaces are then registered the same way for all types.
        /// </summary>
        public Maxum41Capabilities(Network.AnalyzerStatusInterface.NetworkAnalyzerType type)
        {
            if (type == Network.AnalyzerStatusInterface.NetworkAnalyzerType.Maxum21PlusLike)
            {
                SerialInterfaceHardware = SerialInterfaceType.MaxumCac4;
            }
            else
            {
                SerialInterfaceHardware = SerialInterfaceType.MaxumPesos2;
            }

            // LogicalInterface configuration
            _logicalInterfaceList.Add("Local Modbus", new LogicalModbusInterface());
            _logicalInterfaceList.Add("Local Printer", new LogicalPrinterInterface());
            _logicalInterfaceList.Add("Debug", new LogicalDebugInterface());
        }
        
        /// <summary>
        /// Reports Syscon1 for every analyzer type.
        /// </summary>
        public SysconHardwareRevision SysconHardware
        {
            get
            {
                return SysconHardwareRevision.Syscon1;
            }
        }

        /// <summary>
        /// The constructor sets this from the analyzer type, but the public setter lets callers
        /// replace the value afterwards.
        /// </summary>
        public SerialInterfaceType SerialInterfaceHardware { get; set; }

        /// <summary>
        /// Returns the live dictionary, not a copy, so callers can add or remove interfaces.
        /// </summary>
        public Dictionary<string, ILogicalInterface> LogicalInterfacesList
        {
            get 
            {
                return _logicalInterfaceList; 
            }
        }

        /// <summary>
        /// The Supports* flags are constants. Only SupportsPSosSystem and SupportsDbSaveOptions are
        /// true; the rest return false regardless of analyzer type.
        /// </summary>
        public bool SupportsFormula
        {
            get { return false; }
        }

        public bool SupportsPgmVal
        {
            get { return false; }
        }

        public bool SupportsTimestamp
        {
            get { return false; }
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
            get { return false; }
        }

        public bool SupportsLastUsed
        {
            get { return false; }
        }

        public bool SupportsHostTypeItemExternalResults
        {
            get { return false; }
        }

        public bool SupportsDbFunction
        {
            get { return false; }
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
            get { return false; }
        }

        /// <summary>
        /// One of the few capabilities reported as true.
        /// </summary>
        public bool SupportsPSosSystem
        {
            get { return true; }
        }

        public bool SupportsDateTimeForModbus
        {
            get { return false; }
        }

        public bool SupportsBiosVersion
        {
            get { return false; }
        }

        #region IAnalyzerCapabilities Members


        public bool SupportsModbusTcp
        {
            get { return false; }
        }

        #endregion


        #region IAnalyzerCapabilities Members


        public bool SupportsDateTimeBias
        {
            get { return false; }
        }

        #endregion

        #region IAnalyzerCapabilities Members


        /// <summary>
        /// Database save options are reported as supported.
        /// </summary>
        public bool SupportsDbSaveOptions
        {
            get { return true;}
        }

        #endregion

        #region IAnalyzerCapabilities Members


        public bool SupportsLastReceivedAndUsed
        {
            get { return false; }
        }

        #endregion

        #region IAnalyzerCapabilities Members


        public bool SupportsChinese
        {
            get { return false; }
        }

        #endregion

        #region IAnalyzerCapabilities Members


        public bool SupportsCarrierMode
        {
            get { return false; }
        }

        #endregion

        #region IAnalyzerCapabilities Members


        public bool SupportsRemoteMasterSlave
        {
            get { return false; }
        }

        #endregion

        #region IAnalyzerCapabilities Members


        /// <summary>
        /// True: external results need the additional unique fields for this analyzer.
        /// </summary>
        public bool RequiresAdditionalUniqueFieldsInExternalResults
        {
            get { return true; }
        }


        #endregion

    }
}
