/*
 * Writes one chromatogram row with a 30000-byte trace through SqlInsertBuilder, then reads it back
 * with a time-window query. The test checks that the timestamp, milliseconds included, and every
 * byte of the trace come back unchanged.
 */
using System;
using System.Data;
using System.Linq;
using Siemens.MelveTra.GC.DbAccess;
using Tests.Stubs;
using Xunit;

namespace Tests.DbAccess
{
    public class ChromatogramWriteTests
    {
        [Fact]
        public void TraceLargerThanOneMessageIsStoredAndReadBackByTime()
        {
            using (var server = new RtrdbStandIn())
            using (var connection = new RtrdbConnection("127.0.0.1", server.Port, false))
            {
                Assert.True(connection.Connect());
                // Casting i * 7 to byte wraps the values; for example, i = 37 gives 259, which is
                // stored as 3.
                byte[] trace = Enumerable.Range(0, 30000).Select(i => (byte)(i * 7)).ToArray();
                // The 123 ms lets the equality check below confirm that milliseconds survive the
                // round trip.
                var runtime = new DateTime(2024, 5, 6, 7, 8, 9, 123);

                // As the chromatogram array saves a cycle: binary columns go as parameters.
                var insert = new SqlInsertBuilder("chromatogram");
                insert.AddValueField("application_id", 1);
                insert.AddValueField("stream_id", 2);
                insert.AddValueField("channel", 1);
                insert.AddValueField("cycle_runtime", runtime);
                insert.AddValueField("bin_trc", trace);
                Assert.True(connection.ExecuteNonQuery(insert));

                // The bounds use a seconds-only format, one second either side, so the strict >
                // and < still take in 07:08:09.123.
                DataTable rows = connection.CreateStaticTable(string.Format(
                    "select application_id,cycle_runtime,channel,bin_trc from chromatogram where application_id=1 and cycle_runtime>'{0}' and cycle_runtime<'{1}' and stream_id=2",
                    runtime.AddSeconds(-1).ToString("dd-MMM-yyyy HH:mm:ss"), runtime.AddSeconds(1).ToString("dd-MMM-yyyy HH:mm:ss")));

                Assert.Equal(1, rows.Rows.Count);
                Assert.Equal(runtime, rows.Rows[0]["cycle_runtime"]);
                Assert.Equal(trace, (byte[])rows.Rows[0]["bin_trc"]);
            }
        }
    }
}
