using System.Linq;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces.Capabilities;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;
using Tests.Stubs;
using Xunit;

namespace Tests.DataAccess
{
    /// <summary>
    /// The data access as the model (018) uses it: accessors created through Lookup from the
    /// assembly that GcAnalyzer names for the database version the stand-in reports (5.200),
    /// on a connection to the database stand-in.
    /// </summary>
    public class DataAccessTests : IClassFixture<RtrdbStandIn>
    {
        private const string Implementation = "GcDA.Maxum.5.2.dll";

        private readonly RtrdbStandIn _standIn;

        public DataAccessTests(RtrdbStandIn standIn)
        {
            _standIn = standIn;
        }

        private static T Create<T>()
        {
            return (T)Lookup.CreateObject(typeof(T), Implementation);
        }

        [Fact]
        public void ApplicationsAreRead()
        {
            using (RtrdbConnection connection = _standIn.Connect())
            {
                var accessor = Create<IDtoGcApplicationAccessor>();
                accessor.SetConnection(connection);

                IDtoGcApplication application = accessor.QueryList(new DtoGcApplicationCriteria { QueryAll = true }).Single();

                Assert.Equal(1, application.Id);
                Assert.Equal("Application 1", application.Name);
            }
        }

        [Fact]
        public void StreamIsInsertedUpdatedAndDeleted()
        {
            using (RtrdbConnection connection = _standIn.Connect())
            {
                var accessor = Create<IDtoGcStreamAccessor>();
                accessor.SetConnection(connection);
                var criteria = new DtoGcStreamCriteria { ApplicationId = 1 };
                var stream = new DtoGcStream { ApplicationId = 1, Id = 7, Name = "Stream 7", Calibrate = false };

                Assert.True(accessor.InsertObject(stream));
                Assert.Equal("Stream 7", accessor.QueryList(criteria).Single(s => s.Id == 7).Name);

                stream.Name = "Stream 7b";
                Assert.True(accessor.UpdateObject(stream));
                Assert.Equal("Stream 7b", accessor.QueryList(criteria).Single(s => s.Id == 7).Name);

                Assert.True(accessor.DeleteObject(stream));
                Assert.DoesNotContain(accessor.QueryList(criteria), s => s.Id == 7);
            }
        }
    }

    /// <summary>
    /// The capabilities accessor of the same assembly, as GcAnalyzerCapabilities creates it.
    /// </summary>
    public class AnalyzerCapabilitiesTests
    {
        [Fact]
        public void CapabilitiesArePickedByAnalyzerTypeAndOthersRefused()
        {
            var accessor = (IAnalyzerCapabilitiesAccessor)Lookup.CreateObject(typeof(IAnalyzerCapabilitiesAccessor), "GcDA.Maxum.5.2.dll");

            IAnalyzerCapabilities edge = accessor.GetAnalyzerCapabilities(NetworkAnalyzerType.MaxumIIEdge, "5.200-1");
            Assert.Equal(SysconHardwareRevision.Syscon2, edge.SysconHardware);
            Assert.True(edge.SupportsTrain);

            IAnalyzerCapabilities microSam = accessor.GetAnalyzerCapabilities(NetworkAnalyzerType.MicroSAM, "5.200-36");
            Assert.Equal(SerialInterfaceType.MicroSAM41, microSam.SerialInterfaceHardware);
            Assert.True(microSam.SupportsModbusTcp);

            Assert.Throws<UserMessageException>(() => accessor.GetAnalyzerCapabilities(NetworkAnalyzerType.NAU, "5.200-1"));
        }
    }
}
