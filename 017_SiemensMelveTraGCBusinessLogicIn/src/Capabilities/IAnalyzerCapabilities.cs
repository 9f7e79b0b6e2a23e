/*
 * Describes, as read-only properties, which features and hardware an analyzer offers, so callers
 * can branch on capabilities rather than on analyzer types. The accessor interface is how such a
 * description is obtained: given a network analyzer type and a database version string, it returns
 * the matching capabilities object.
 */
using System.Collections.Generic;

namespace Siemens.MelveTra.GC.BusinessLogic.Interfaces.Capabilities
{
        /// <summary>
        /// Contract for Analyzer Specific Capabilities
        /// </summary>
        public interface IAnalyzerCapabilities
        {
            /// <summary>
            /// Unlike the yes/no flags around it, this and SysconHardware return a typed value.
            /// </summary>
            SerialInterfaceType SerialInterfaceHardware { get; }
            bool SupportsModbusTcp { get; }
            /// <summary>
            /// Returned as a mutable Dictionary, so a caller holding it can change its entries.
            /// </summary>
            Dictionary<string,ILogicalInterface> LogicalInterfacesList{get;}
            bool SupportsFormula{get;}
            bool SupportsPgmVal{get;}
            bool SupportsTimestamp{get;}
            bool SupportsTrain { get; }
            bool SupportsIoStartUp { get; }
            bool SupportsPrintClient { get; }
            bool SupportsLastUsed { get; }
            bool SupportsHostTypeItemExternalResults { get; }
            bool SupportsDbFunction { get; }
            bool SupportsExecType { get; }
        bool SupportsProgramDelay { get; }
        bool SupportsPSosSystem { get; }
        bool SupportsDateTimeForModbus { get; }
        bool SupportsBiosVersion { get; }
        bool SupportsIoDataTypeMax { get; }
        SysconHardwareRevision SysconHardware { get; }
        bool SupportsDateTimeBias { get; }
        bool SupportsDbSaveOptions { get; }
        bool SupportsLastReceivedAndUsed { get; }
        bool SupportsChinese{get;}
        bool SupportsCarrierMode { get; }
        bool SupportsRemoteMasterSlave { get; }
        bool RequiresAdditionalUniqueFieldsInExternalResults { get; }
        }

        /// <summary>
        /// Both arguments feed the lookup, so one analyzer type may report different capabilities
        /// for different database versions.
        /// </summary>
        public interface IAnalyzerCapabilitiesAccessor
        { 
            /// <summary>
            /// network analyzer type and db version
            /// </summary>
            IAnalyzerCapabilities GetAnalyzerCapabilities(Siemens.MelveTra.GC.Network.AnalyzerStatusInterface.NetworkAnalyzerType type,
            string dbVersion);
        }
    
}
