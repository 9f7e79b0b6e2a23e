using System;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.DbAccess;
using Tests.Stubs;
using Xunit;

namespace Tests.DataAccess
{
    /// <summary>
    /// 023's realtime chromatogram command of the data access assembly, against the database
    /// stand-in: ExecuteOn sets the detector's chrom_status bit of a new buffer, ExecuteOff clears it.
    /// </summary>
    public class CmdToggleRealtimeChromatogramTests : IDisposable
    {
        private readonly RtrdbStandIn _standIn = new RtrdbStandIn();

        public void Dispose()
        {
            _standIn.Dispose();
        }

        [Fact]
        public void TurningTheRealtimeChromatogramOffClearsTheBitTurningItOnSet()
        {
            using (RtrdbConnection connection = _standIn.Connect())
            {
                var command = (ICmdToggleRealtimeChromatogram)Lookup.CreateObject(typeof(ICmdToggleRealtimeChromatogram), "GcDA.Maxum.5.2.dll");
                command.SetConnection(connection);
                var detector = new DtoGcDetector { ApplicationId = 1, Id = 1 };
                // The analyzer keeps a timer row for each realtime buffer, e.g. for the seed's buffer 1.
                Assert.True(connection.ExecuteNonQuery("insert into timer (id) values (1)"));
                const string status = "select chrom_status from app_detector where application_id = 1 and id = 1";

                int id = command.ExecuteOn(detector);
                Assert.NotEqual(0L, Convert.ToInt64(connection.ExecuteScalar(status)));

                command.ExecuteOff(detector, id);
                Assert.Equal(0L, Convert.ToInt64(connection.ExecuteScalar(status)));
            }
        }
    }
}
