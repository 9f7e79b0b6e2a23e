/*
 * Describes three fixed logical interfaces, Debug, Modbus and Printer. Each has a name and a
 * property dictionary that its internal constructor fills, so instances can only be created inside
 * this assembly. All three carry the flags RS485Usage, RS232Usage and DebugUsage. Modbus sets
 * RS485 and RS232 to true, Printer sets RS232 and Debug, and Debug sets only Debug. The classes
 * are Serializable, and the dictionary is an ordinary field, so the properties travel with a
 * serialized instance.
 */
using System;
using System.Collections.Generic;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    [Serializable]
    public class LogicalDebugInterface : Siemens.MelveTra.GC.BusinessLogic.Interfaces.Capabilities.ILogicalInterface
    {
        #region ILogicalInterface Members

        /// <summary>
        /// NAME is shared by all instances of the class and is what Name returns.
        /// </summary>
        internal static readonly string NAME = "Debug";
        public string Name { get { return NAME; } }
        /// <summary>
        /// The dictionary itself is returned, so a caller that changes it changes what this
        /// instance reports.
        /// </summary>
        public Dictionary<string, object> Properties { get { return _properties; } }

        #endregion
        #region private fields and methods

        private Dictionary<string, object> _properties = new Dictionary<string, object>();

        internal LogicalDebugInterface()
        {
            _properties.Add("RS485Usage", false);
            _properties.Add("RS232Usage", false);
            _properties.Add("DebugUsage", true);
        }

        #endregion
    }

    [Serializable]
    public class LogicalModbusInterface : Siemens.MelveTra.GC.BusinessLogic.Interfaces.Capabilities.ILogicalInterface
    {
        #region ILogicalInterface Members

        internal static readonly string NAME = "Modbus";
        public string Name { get { return NAME; } }
        public Dictionary<string, object> Properties { get { return _properties; } }

        #endregion
        #region private fields and methods

        private Dictionary<string, object> _properties = new Dictionary<string, object>();

        internal LogicalModbusInterface()
        {
            // Modbus adds numeric limits stored as boxed ints: BadValue 65535 and 0, ScaleFactor
            // 65534 and 1, and SlaveAddress 1 and 247. Readers must match the keys exactly, spaces
            // included.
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

        #endregion
    }

    [Serializable]
    public class LogicalPrinterInterface : Siemens.MelveTra.GC.BusinessLogic.Interfaces.Capabilities.ILogicalInterface
    {
        #region ILogicalInterface Members

        internal static readonly string NAME = "Printer";
        public string Name { get { return NAME; } }
        public Dictionary<string, object> Properties { get { return _properties; } }

        #endregion
        #region private fields and methods

        private Dictionary<string, object> _properties = new Dictionary<string, object>();

        internal LogicalPrinterInterface()
        {
            _properties.Add("RS485Usage", false);
            _properties.Add("RS232Usage", true);
            _properties.Add("DebugUsage", true);
        }

        #endregion
    }
}
