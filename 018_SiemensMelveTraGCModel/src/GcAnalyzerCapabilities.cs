using System;

using Csla;

using Siemens.MelveTra.GC.BusinessLogic.Interfaces.Capabilities;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// Serializable so the data portal can move the object across process boundaries.
    /// </summary>
    [Serializable]
    public class GcAnalyzerCapabilities : GcBindableReadOnlyBase<GcAnalyzerCapabilities>
    {
        public IAnalyzerCapabilities Capabilities
        {
            get { return GetProperty(capabilitiesProperty); }
        }
        private GcAnalyzerCapabilities()
        {
        }

        /// <summary>
        /// This method is the getter for the IAnalyzerCapabilities interface.
        /// It uses existing facilities to create a proxy object to fetch the analyzer capabilities.
        /// Based on the target database, it queries the data layer and determines the analyzer capabilities based on a combination
        /// of the database version, the type of analyzer, the analyzer implementation and the software/firmware version and revision.
        /// </summary>
        /// <param name="analyzer"> Analyzer Configuration from UCF and Other input source.. </param>
        public static GcAnalyzerCapabilities GetAnalyzerCapabilities(GcAnalyzer analyzer)
        {
            // Version and revision are joined with a hyphen, e.g. version 4 and revision 2 give
            // "4-2", which the accessor receives as the database version.
            string systemVersion = string.Format("{0}-{1}", analyzer.SystemSettings.SystemControlState.SoftwareVersion, analyzer.SystemSettings.SystemControlState.SoftwareRevision);
            var criteria = new GcAnalyzerCapabititiesCriteria(analyzer.Implementation, analyzer.Type, systemVersion);

            // Goes through the CSLA data portal, which creates the object with the private
            // constructor and calls DataPortal_Fetch with this criteria.
            return DataPortal.Fetch<GcAnalyzerCapabilities>(criteria);
        }

        #region Data Access Portal

        private void DataPortal_Fetch(GcAnalyzerCapabititiesCriteria criteria)
        {
            // The accessor type is chosen at run time from the analyzer implementation, so each
            // implementation can answer capabilities from its own data layer.
            var capabilityAccessor = (IAnalyzerCapabilitiesAccessor)Lookup.CreateObject(typeof(IAnalyzerCapabilitiesAccessor), criteria.Implementation);
            var capabilities = capabilityAccessor.GetAnalyzerCapabilities(criteria.Type, criteria.DbVersion);

            // LoadProperty sets the value without authorization checks, which the read-only base
            // needs since the property has no public setter.
            LoadProperty(capabilitiesProperty, capabilities);
        }

        #endregion

        private static readonly PropertyInfo<IAnalyzerCapabilities> capabilitiesProperty = RegisterProperty<IAnalyzerCapabilities>(typeof(GcAnalyzerCapabilities), new PropertyInfo<IAnalyzerCapabilities>("Capabilities", "Capabilities"));
    }
}
