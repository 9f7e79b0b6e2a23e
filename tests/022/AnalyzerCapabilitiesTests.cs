/*
 * Tests that the capabilities accessor, loaded by name from the data access assembly through
 * Lookup.CreateObject, returns capabilities for the analyzer types it knows. The returned values
 * depend on the analyzer type and the version string, and an unsupported type is refused with a
 * UserMessageException.
 */
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces.Capabilities;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;
using Xunit;

namespace Tests.DataAccess
{
    /// <summary>
    /// The capabilities accessor of the data access assembly that GcAnalyzer names for the
    /// database version the stand-in reports (5.200), as GcAnalyzerCapabilities creates it.
    /// </summary>
    public class AnalyzerCapabilitiesTests
    {
        [Fact]
        public void CapabilitiesArePickedByAnalyzerTypeAndOthersRefused()
        {
            // Lookup.CreateObject takes the interface type and the assembly file name that holds
            // the implementation.
            var accessor = (IAnalyzerCapabilitiesAccessor)Lookup.CreateObject(typeof(IAnalyzerCapabilitiesAccessor), "GcDA.Maxum.5.2.dll");

            // The version strings share the 5.200 prefix and differ after the dash.
            IAnalyzerCapabilities edge = accessor.GetAnalyzerCapabilities(NetworkAnalyzerType.MaxumIIEdge, "5.200-1");
            Assert.Equal(SysconHardwareRevision.Syscon2, edge.SysconHardware);
            Assert.True(edge.SupportsTrain);

            IAnalyzerCapabilities microSam = accessor.GetAnalyzerCapabilities(NetworkAnalyzerType.MicroSAM, "5.200-36");
            Assert.Equal(SerialInterfaceType.MicroSAM41, microSam.SerialInterfaceHardware);
            Assert.True(microSam.SupportsModbusTcp);

            // NAU is not served by this accessor, and the refusal comes as a UserMessageException.
            Assert.Throws<UserMessageException>(() => accessor.GetAnalyzerCapabilities(NetworkAnalyzerType.NAU, "5.200-1"));
        }
    }
}
