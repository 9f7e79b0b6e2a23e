using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Brimetia.PolyProvider;
using Tests.Stubs;
using Xunit;

namespace Tests.Brimetia
{
    public class UpdateableActiveQueryTests
    {
        /// <summary>
        /// Reads the rows as "id=name" strings in stream id order over the given connection, so the
        /// result shows the server's data, not the adapter's table.
        /// </summary>
        private static string[] Streams(PolyConnection connection)
        {
            var table = new DataTable();
            table.Load(new PolyCommand("select stream_id, stream_name from stream order by stream_id", connection).ExecuteReader());
            return table.Rows.Cast<DataRow>().Select(r => r[0] + "=" + r[1]).ToArray();
        }

        [Fact]
        public void EditsOfTheTableAreWrittenBackAndItsNewRowsFollowLaterChanges()
        {
            using (var server = new RtrdbStandIn())
            using (var editor = new PolyConnection("data service=" + server.DataService))
            using (var other = new PolyConnection("data service=" + server.DataService))
            {
                editor.Open();
                other.Open();
                // The mode the live tables of the data access use.
                var adapter = new PolyDataAdapter
                {
                    QueryMode = PolyQueryMode.Active | PolyQueryMode.Updateable,
                    SelectCommand = new PolyCommand("select application_id, stream_id, stream_name from stream", editor),
                };
                var table = new DataTable("stream");
                // Row 0 is stream 1 and row 1 is stream 2, as the expected strings below show.
                adapter.Fill(table);

                table.Rows[0]["stream_name"] = "Edited";
                table.Rows[1].Delete();
                table.Rows.Add(1, 9, "Added");
                // One edit, one delete and one insert make three affected rows.
                Assert.Equal(3, adapter.Update());
                Assert.Equal(new[] { "1=Edited", "9=Added" }, Streams(other));

                new PolyCommand("update stream set stream_name = 'Renamed' where stream_id = 9", other).ExecuteNonQuery();
                // The echo of the adapter's own update may still be on its way: apply until the
                // rename has arrived, or time runs out.
                var watch = Stopwatch.StartNew();
                // ApplyDeltas runs only while deltas are waiting; the loop ends when the rename
                // appears or after 10000 ms, and the assert below tells which.
                while ((string)table.Select("stream_id = 9").Single()["stream_name"] != "Renamed" && watch.ElapsedMilliseconds < 10000)
                {
                    Thread.Sleep(20);
                    if (adapter.DeltasWaiting > 0)
                        adapter.ApplyDeltas();
                }
                Assert.Equal("Renamed", table.Select("stream_id = 9").Single()["stream_name"]);
                // Disposed inside the using blocks, before its connection is closed.
                adapter.Dispose();
            }
        }

        [Fact]
        public void ARowEditedAndThenDeletedBeforeTheUpdateIsDeleted()
        {
            using (var server = new RtrdbStandIn())
            using (var editor = new PolyConnection("data service=" + server.DataService))
            using (var other = new PolyConnection("data service=" + server.DataService))
            {
                editor.Open();
                other.Open();
                var adapter = new PolyDataAdapter
                {
                    QueryMode = PolyQueryMode.Active | PolyQueryMode.Updateable,
                    SelectCommand = new PolyCommand("select application_id, stream_id, stream_name from stream", editor),
                };
                var table = new DataTable("stream");
                adapter.Fill(table);

                table.Rows[0]["stream_name"] = "Edited";
                // Deleting a modified row leaves only the delete for Update, which counts one row;
                // the edit never reaches the server.
                table.Rows[0].Delete();
                Assert.Equal(1, adapter.Update());
                Assert.Equal(new[] { "2=Stream 2" }, Streams(other));
                adapter.Dispose();
            }
        }
    }
}
