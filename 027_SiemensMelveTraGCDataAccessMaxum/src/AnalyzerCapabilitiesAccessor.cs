/*
 * Chooses the fixed capability description for a network analyzer model. GetAnalyzerCapabilities
 * maps the model enum onto one of three capability classes. The database version goes only to the
 * set built for upgraded and MicroSAM-family models, and the model itself only to the older Maxum
 * set. Maxum52Capabilities, used for the Maxum II models, answers every query with a constant and
 * owns a small table of named logical interfaces that its constructor fills once. Nothing is
 * cached, so each call builds a new capability object.
 */
namespace Siemens.MelveTra.GC.DataAccess.Maxum {
    using System;
    using System.Collections.Generic;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
    using Siemens.MelveTra.GC.BusinessLogic.Interfaces.Capabilities;
    using Siemens.MelveTra.GC.CommonUtilities;
    using Siemens.MelveTra.GC.DataAccess.Maxum.Generated;
    using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;
    
    
    /// <summary>
    /// Picks the capability set from the analyzer model; the database version argument does not
    /// affect the choice, only the Modbus TCP support of the set picked for the MicroSAM family.
    /// </summary>
    internal class AnalyzerCapabilitiesAccessor : IAnalyzerCapabilitiesAccessor {
        
        /// <summary>
        /// Several enum values share one return. Each call hands back a fresh object, so callers
        /// that need one shared view of an analyzer must keep the result themselves.
        /// </summary>
        public IAnalyzerCapabilities GetAnalyzerCapabilities(NetworkAnalyzerType type, string dbVersion) {
            switch (type) {
                case NetworkAnalyzerType.MaxumIIMVP:
                case NetworkAnalyzerType.MaxumIIEdgePlus:
                case NetworkAnalyzerType.MaxumIIEdge:
                    // The three Maxum II models share one parameterless set, and the database
                    // version plays no part for them.
                    return new Maxum52Capabilities();
                // Upgraded analyzers get the MicroSAM flag set, which turns off Modbus TCP.
                case NetworkAnalyzerType.Upgraded:
                    return new Maxum50Capabilities(dbVersion, true);
                // Microsam, AstraPI-Micro ,AstraPI-Train
                case NetworkAnalyzerType.MicroSAM:
                case NetworkAnalyzerType.AstraPIMicro:
                case NetworkAnalyzerType.AstraPITrain:
                    return new Maxum50Capabilities(dbVersion, false);
                case NetworkAnalyzerType.Maxum:
                case NetworkAnalyzerType.Maxum21PlusLike:
                    // Unlike the other sets, this one receives the model itself rather than the
                    // database version.
                    return new Maxum41Capabilities(type);
                // Any model outside those listed ends in a user-facing error that names the
                // rejected type.
                default:
                    // The text is the message built for the resource key, then a space, then the
                    // enum value. That value prints as its name, or as its number if it has no
                    // name.
                    throw new UserMessageException(MessageBuilder.BuildMessage("steMessage_Error_UnsupportedAnalyzer") + " " + type);
            }
        }
    }
    
    /// <summary>
    /// Capability set for the Maxum II models. Every property returns a constant: all support flags
    /// are true except SupportsPSosSystem and SupportsDateTimeBias, and
    /// RequiresAdditionalUniqueFieldsInExternalResults is false. The SerializableAttribute covers
    /// the private interface table as well.
    /// </summary>
    [SerializableAttribute()]
    public class Maxum52Capabilities : IAnalyzerCapabilities {
        
        /// <summary>
        /// Logical interfaces keyed by display name. The key is how callers find an interface, and
        /// Dictionary.Add throws ArgumentException on a repeated key, so the names must stay
        /// distinct.
        /// </summary>
        private Dictionary<string, ILogicalInterface> _logicalInterfaceList = new Dictionary<string, ILogicalInterface>();
        
        /// <summary>
        /// Fills the table with three entries. Each is a fresh interface instance held by this
        /// capability object.
        /// </summary>
        public Maxum52Capabilities() {
            this._logicalInterfaceList.Add("Local Modbus", new LogicalModbusInterface());
            this._logicalInterfaceList.Add("Local Printer", new LogicalPrinterInterface());
            this._logicalInterfaceList.Add("Debug", new LogicalDebugInterface());
        }
        
        public SysconHardwareRevision SysconHardware {
            get {
                return SysconHardwareRevision.Syscon2;
            }
        }
        
        public SerialInterfaceType SerialInterfaceHardware {
            get {
                return SerialInterfaceType.MaxumCac4;
            }
        }
        
        /// <summary>
        /// Returns the field itself, not a copy. Any Add or Remove by a caller therefore changes
        /// this object's table for every later reader.
        /// </summary>
        public Dictionary<string, ILogicalInterface> LogicalInterfacesList {
            get {
                return this._logicalInterfaceList;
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
