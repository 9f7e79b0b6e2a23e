/*
 * Describes what a Maxum analyzer supports for a given database version. The constructor registers
 * three named logical interfaces. It then parses the version string to set the serial hardware and
 * Modbus TCP support, and the MicroSAM flag can turn Modbus TCP back off. Every other capability
 * is a fixed constant that ignores the version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces.Capabilities;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    [Serializable]
    public class Maxum50Capabilities : IAnalyzerCapabilities
    {
        /// <summary>
        /// Keyed by display name, and LogicalInterfacesList returns this same instance, so a
        /// caller's changes alter this object's list.
        /// </summary>
        private Dictionary<string, ILogicalInterface> _logicalInterfaceList = new Dictionary<string,ILogicalInterface>();

        /// <summary>
        /// Create capabilities that match the installed DB-level. 
        /// 
        /// The parameter IsMicroSAM cannot be deducted from the DB and is thus provided as an argument
        /// </summary>
        /// <param name="dbVersion"></param>
        /// <param name="IsMicroSAM"></param>
        public Maxum50Capabilities(string dbVersion, bool IsMicroSAM)
        {
            // These three entries are added for every version. Dictionary.Add would throw on a
            // repeated name.
            _logicalInterfaceList.Add("Local Modbus", new LogicalModbusInterface());
            _logicalInterfaceList.Add("Local Printer", new LogicalPrinterInterface());
            _logicalInterfaceList.Add("Debug", new LogicalDebugInterface());

            // A null dbVersion throws here on Split. Only a string with exactly one '-' is parsed;
            // for any other shape, SerialInterfaceHardware keeps its enum default and
            // SupportsModbusTcp stays false.
            string[] versionParts = dbVersion.Split(new char[] { '-' });

            if (versionParts.Length == 2)
            {
                int analyzerVersion = 0;
                // A non-numeric part after the dash, such as "5-x", aborts construction with a
                // user-facing message.
                if (!int.TryParse(versionParts[1], out analyzerVersion))
                    throw new UserMessageException("Version not supported: " + dbVersion);

                // Both branches set the same serial hardware, and only Modbus TCP differs. For
                // example, "5-35" gives false and "5-36" gives true.
                if (analyzerVersion < 36)
                {
                    SerialInterfaceHardware = SerialInterfaceType.MicroSAM41;
                    SupportsModbusTcp = false;

                }
                else
                {
                    SerialInterfaceHardware = SerialInterfaceType.MicroSAM41;
                    SupportsModbusTcp = true;
                }
            }
            // This runs after the version check, so the flag wins even when the version alone
            // would enable Modbus TCP.
            if (IsMicroSAM) SupportsModbusTcp = false;
        }

        /// <summary>
        /// This and the other properties with literal getters are constants that neither dbVersion
        /// nor the MicroSAM flag affects.
        /// </summary>
        public SysconHardwareRevision SysconHardware
        {
            get { return SysconHardwareRevision.Syscon1; }
        }

        public Dictionary<string, ILogicalInterface> LogicalInterfacesList
        {
            get { return _logicalInterfaceList; }
        }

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
            get { return true;}
        }

        public bool SupportsProgramDelay
        {
            get { return true; }
        }

        public bool SupportsIoDataTypeMax
        {
            get { return true; }
        }

        public bool SupportsPSosSystem
        {
            get { return false; }
        }

        public bool SupportsDateTimeForModbus
        {
            get { return true; }
        }

        public bool SupportsBiosVersion
        {
            get { return true; }
        }

        /// <summary>
        /// Set only by the constructor's version check; it is never changed after construction.
        /// </summary>
        public SerialInterfaceType SerialInterfaceHardware
        {
            get;
            private set;
        }

        /// <summary>
        /// Set from the version and then possibly cleared by the MicroSAM flag, all within the
        /// constructor.
        /// </summary>
        public bool SupportsModbusTcp
        {
            get;
            private set;
        }

        public bool SupportsDateTimeBias
        {
            get { return true; }
        }

        public bool SupportsDbSaveOptions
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

        public bool RequiresAdditionalUniqueFieldsInExternalResults
        {
            get { return false; }
        }
    }
}
