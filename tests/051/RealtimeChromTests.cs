using System.Data;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.RealtimeChromControl;
using Tests.Stubs;
using Xunit;

namespace Tests.RealtimeChromControl
{
    /// <summary>
    /// RealtimeChrom against the database stand-in on 127.0.0.1, where it runs its simulation.
    /// </summary>
    public class RealtimeChromTests : IClassFixture<RtrdbStandIn>
    {
        private readonly RtrdbStandIn _standIn;

        /// <summary>
        /// xUnit passes the same fixture instance to every test of this class.
        /// </summary>
        public RealtimeChromTests(RtrdbStandIn standIn)
        {
            _standIn = standIn;
        }

        /// <summary>
        /// Returns the first buffer row with buffer_id above 4, or null when none is reserved.
        /// </summary>
        private static DataRow Buffer(RtrdbConnection connection)
        {
            DataTable dt = connection.CreateStaticTable("select id, buffer_id, detectorapp, detectorref from realtime_buffer where buffer_id > 4");
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        private static int ChromStatus(RtrdbConnection connection)
        {
            // Reads the row of application 1, id 1, the same pair of numbers the chrom below is
            // built with.
            DataTable dt = connection.CreateStaticTable("select chrom_status from app_detector where application_id = 1 and id = 1");
            return int.Parse(dt.Rows[0]["chrom_status"].ToString());
        }

        [Fact]
        public void StartReservesABufferRowAndStatusBitReceivesPointsAndStopFreesThem()
        {
            // As in the programs, the server's changes are applied on this (UI) thread.
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try
            {
                using (RtrdbConnection connection = _standIn.Connect())
                {
                    var chrom = new RealtimeChrom(connection, 1, 1);

                    chrom.Start();
                    Assert.True(chrom.IsStarted);
                    DataRow row = Buffer(connection);
                    Assert.NotNull(row);
                    Assert.Equal("20", row["id"].ToString());   // the first id above the timers
                    Assert.Equal("5", row["buffer_id"].ToString()); // the first non-native buffer
                    Assert.Equal("1", row["detectorapp"].ToString());
                    // The status has exactly bit 5 set, 1 << 5 = 32, the same number as the
                    // reserved buffer_id.
                    Assert.Equal(1 << 5, ChromStatus(connection));

                    // The simulation writes a second of samples each second; the active query brings
                    // them back.
                    var watch = Stopwatch.StartNew();
                    while (chrom.YData.Count < 20 && watch.ElapsedMilliseconds < 10000)
                        Application.DoEvents();
                    Assert.True(chrom.YData.Count >= 20, "points received: " + chrom.YData.Count);
                    Assert.Equal(chrom.XData.Count, chrom.YData.Count);

                    chrom.Stop();
                    Assert.False(chrom.IsStarted);
                    Assert.Null(Buffer(connection));
                    Assert.Equal(0, ChromStatus(connection));
                    Assert.Empty(chrom.YData);
                }
            }
            finally
            {
                // Restored even when an assert fails, so later tests on this thread keep their
                // previous context.
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        [Fact]
        public void ASettingComparedWithNullIsUnequal()
        {
            var setting = new RealtimeChromSetting();
            // Both operators are checked because a type with its own == defines != as a separate
            // operator.
            Assert.False(setting == null);
            Assert.True(setting != null);
        }
    }
}
