using System.Data;
using System.IO;
using SyvaDex;
using Tests.Stubs;
using Xunit;

namespace Tests.PrintClient
{
    /// <summary>
    /// The print client's poll, as the program runs it: its timer's PrintJob per analyzer reads
    /// the printer's jobs, MainWindow.Print appends them to the report file, the jobs are deleted.
    /// </summary>
    public class PrintClientTests
    {
        private static DataTable Jobs(string address)
        {
            using (var connection = new RtrdbConnection())
            {
                Assert.True(connection.Connect(address, 4179));
                return connection.CreateStaticTable("select jobid, printer_id from printjob order by jobid");
            }
        }

        [Fact]
        public void PollWritesTheReportAndDeletesOnlyThatPrintersJobs()
        {
            using (var run = new PrintClientRun())
            {
                string report = Path.Combine(run.Folder, "report.txt");
                run.Start(run.Address + ",1,," + report + ",False", "poll=30");

                // The wait ends once no job of printer 1 remains; the job of printer 2 must still
                // be there, as the single remaining row shows.
                Assert.True(Wait.Until(() => Jobs(run.Address).Select("printer_id = 1").Length == 0, 30));
                Assert.Equal("Report 1\r\n", File.ReadAllText(report));
                DataRow other = Assert.Single(Jobs(run.Address).Select());
                Assert.Equal(2, other["printer_id"]);
                Assert.True(run.ClientRuns);
            }
        }

        [Fact]
        public void AnUnreachableAnalyzerStopsNoOtherAnalyzer()
        {
            using (var run = new PrintClientRun())
            {
                string unreachableReport = Path.Combine(run.Folder, "unreachable.txt");
                string report = Path.Combine(run.Folder, "report.txt");
                run.Start(run.SpareAddress + ",1,," + unreachableReport + ",False",
                          run.Address + ",2,," + report + ",False");

                // The reachable analyzer's report must arrive while nothing listens at the other
                // analyzer's address, whose report file is never created.
                Assert.True(Wait.Until(() => File.Exists(report) && File.ReadAllText(report) == "Report 2\r\n", 30));
                Assert.False(File.Exists(unreachableReport));
                Assert.True(run.ClientRuns);
            }
        }
    }
}
