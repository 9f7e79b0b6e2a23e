/*
 * Reports a fixed capability profile for one analyzer model through IAnalyzerCapabilities. Every
 * property returns a constant, so the answers never change for the life of an instance or between
 * instances. The only state is the logical-interface dictionary, which is built when the object is
 * constructed. Callers read the flags to decide which features to offer, and read the dictionary
 * to find the named logical interfaces.
 */
using System.Collections.Generic;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces.Capabilities;

namespace Siemens.MelveTra.GC.DataAccess.Maxum {

    /// <summary>
    /// Marked serializable, so the logical-interface dictionary field is carried along when an
    /// instance is serialized; the flags hold no fields to carry.
    /// </summary>
    [System.Serializable]
    public class Maxum51Capabilities:IAnalyzerCapabilities {

        public SysconHardwareRevision SysconHardware {
            get {
                return SysconHardwareRevision.Syscon1;
            }
        }

        public SerialInterfaceType SerialInterfaceHardware {
            get {
                return SerialInterfaceType.MaxumPesos2;
            }
        }

        /// <summary>
        /// Returns the same dictionary object on every call rather than a copy, so entries a caller
        /// adds or removes are seen by all later readers of this instance.
        /// </summary>
        public Dictionary<string, ILogicalInterface> LogicalInterfacesList {
            get {
                return _logicalInterfaceList;
            }
        }

        public bool SupportsFormula {
            get {
                return true;
            }
        }

        public bool SupportsPgmVal {
            get {
                return true;
            }
        }

        public bool SupportsTimestamp {
            get {
                return true;
            }
        }

        public bool SupportsTrain {
            get {
                return true;
            }
        }

        public bool SupportsIoStartUp {
            get {
                return true;
            }
        }

        public bool SupportsPrintClient {
            get {
                return true;
            }
        }

        public bool SupportsLastUsed {
            get {
                return true;
            }
        }

        public bool SupportsHostTypeItemExternalResults {
            get {
                return true;
            }
        }

        public bool SupportsDbFunction {
            get {
                return true;
            }
        }

        public bool SupportsExecType {
            get {
                return true;
            }
        }

        public bool SupportsProgramDelay {
            get {
                return true;
            }
        }

        public bool SupportsIoDataTypeMax {
            get {
                return true;
            }
        }

        /// <summary>
        /// One of only three members that return false here; the others are SupportsDateTimeBias
        /// and RequiresAdditionalUniqueFieldsInExternalResults.
        /// </summary>
        public bool SupportsPSosSystem {
            get {
                return false;
            }
        }

        public bool SupportsDateTimeForModbus {
            get {
                return true;
            }
        }

        public bool SupportsBiosVersion {
            get {
                return true;
            }
        }

        /// <summary>
        /// Being an instance field initializer, this runs for every new instance and creates three
        /// fresh interface objects each time. Adding a second entry with an existing key would make
        /// construction throw ArgumentException.
        /// </summary>
        private readonly Dictionary<string, ILogicalInterface> _logicalInterfaceList = new Dictionary<string, ILogicalInterface> {
            { "Local Modbus", new LogicalModbusInterface()},
            { "Local Printer", new LogicalPrinterInterface() },
            { "Debug", new LogicalDebugInterface()}
        };

        public bool SupportsModbusTcp {
            get {
                return true;
            }
        }

        public bool SupportsDateTimeBias {
            get {
                return false;
            }
        }

        public bool SupportsDbSaveOptions {
            get {
                return true;
            }
        }

        public bool SupportsLastReceivedAndUsed {
            get {
                return true;
            }
        }

        public bool SupportsChinese {
            get {
                return true;
            }
        }

        public bool SupportsCarrierMode {
            get {
                return true;
            }
        }

        public bool SupportsRemoteMasterSlave {
            get {
                return true;
            }
        }

        public bool RequiresAdditionalUniqueFieldsInExternalResults {
            get {
                return false;
            }
        }
    }
}
