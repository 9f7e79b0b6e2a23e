/*
 * Drives DBConverterForm the way its user does, by setting its private controls through reflection
 * and clicking its buttons, against RtrdbStandIn database servers on two loopback addresses. Each
 * test creates a ConverterRun, which starts the servers, puts ConversionTables.cfg where the
 * program reads it and owns every form that Connect opens; disposing the run closes these in
 * reverse order and removes the copied configuration and the files written under LogBase. Results
 * are checked by querying the target through the form's own connection and by reading the log text
 * box, the status label and the log file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Siemens.Analyzer.GC.DBConverter;
using Siemens.MelveTra.GC.DbAccess;
using Tests.Stubs;
using Xunit;

namespace Tests.DBConverter
{
    /// <summary>
    /// The database converter (009) driven through its form as a user does: the source analyzer is
    /// a stand-in with its own seed (version 5.200), the target one with an empty database of
    /// version 5.100 (tests/009/target.sql). The converter reaches analyzers on the default port,
    /// so each stand-in has a loopback address of its own.
    /// </summary>
    public class DBConverterTests
    {
        private const string SourceAddress = "127.0.90.1";
        private const string TargetAddress = "127.0.90.2";

        /// <summary>
        /// GetField returns null for an unknown name, so a renamed form field fails here with a
        /// NullReferenceException rather than at compile time.
        /// </summary>
        private static T Get<T>(DBConverterForm form, string field)
        {
            return (T)typeof(DBConverterForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>
        /// The stand-ins, the converter's forms and its configuration for one test. The program
        /// reads ConversionTables.cfg beside its exe (Application.StartupPath), which under the
        /// test runner is the runner's folder: the file is put there for the test's time.
        /// </summary>
        private sealed class ConverterRun : IDisposable
        {
            /// <summary>
            /// Folder of the test assembly, taken from its CodeBase URI; target.sql is found
            /// relative to it.
            /// </summary>
            private readonly string _tests = Path.GetDirectoryName(new Uri(typeof(DBConverterTests).Assembly.CodeBase).LocalPath);
            private readonly string _config = Path.Combine(Application.StartupPath, "ConversionTables.cfg");
            /// <summary>
            /// Set only when this run created the file, so Dispose never deletes a configuration
            /// that existed beforehand.
            /// </summary>
            private readonly bool _configCopied;
            /// <summary>
            /// Everything the run must release, disposed last-added first.
            /// </summary>
            private readonly List<IDisposable> _owned = new List<IDisposable>();

            public ConverterRun(bool target)
            {
                _owned.Add(new RtrdbStandIn(SourceAddress, TcpPort.DefaultNewDbPort, null));
                // Without a target server nothing answers on the target address, which the
                // unreachable-target test relies on.
                if (target)
                    _owned.Add(new RtrdbStandIn(TargetAddress, TcpPort.DefaultNewDbPort, Path.Combine(_tests, "..", "..", "009", "target.sql")));
                if (!File.Exists(_config))
                {
                    File.Copy(Path.Combine(_tests, "ConversionTables.cfg"), _config);
                    _configCopied = true;
                }
                // A new Guid in format "N" gives each run its own file names; the converter's log
                // becomes LogBase + "_log.txt".
                LogBase = Path.Combine(Path.GetTempPath(), "dbconverter-" + Guid.NewGuid().ToString("N"));
            }

            /// <summary>The target file that names the log of an analyzer target.</summary>
            public string LogBase { get; private set; }

            /// <summary>Opens the form and connects source and target by address.</summary>
            public DBConverterForm Connect(string targetAddress)
            {
                var form = new DBConverterForm();
                _owned.Add(new Closing(form));
                // Button.PerformClick raises Click only when the button can be selected, which
                // requires the form to be shown.
                form.Show();
                Get<ComboBox>(form, "_cboIPsource").Text = SourceAddress;
                Get<Button>(form, "_btnConnectSource").PerformClick();
                Get<ComboBox>(form, "_cboIPtarget").Text = targetAddress;
                Get<Button>(form, "_btnConnectTarget").PerformClick();
                // The target file name is set after both connects, and Start then reads it.
                Get<TextBox>(form, "_txtTargetDBFile").Text = LogBase;
                return form;
            }

            /// <summary>Converts the source into the target with Start.</summary>
            public DBConverterForm Convert()
            {
                DBConverterForm form = Connect(TargetAddress);
                Get<Button>(form, "_btnStart").PerformClick();
                return form;
            }

            public void Dispose()
            {
                // Reverse order closes the forms, releasing their connections, before the servers
                // they connect to are disposed.
                for (int i = _owned.Count - 1; i >= 0; i--)
                    _owned[i].Dispose();
                if (_configCopied)
                    File.Delete(_config);
                // File.Delete does not throw when the file is absent, so the files of modes that
                // were not run need no check.
                File.Delete(LogBase + "_log.txt");
                File.Delete(LogBase + ".txt");
            }
        }

        /// <summary>Closes a form as its user does, which lets go of its connections.</summary>
        private sealed class Closing : IDisposable
        {
            private readonly Form _form;

            public Closing(Form form)
            {
                _form = form;
            }

            public void Dispose()
            {
                // Close runs the form's closing path before Dispose releases its handle.
                _form.Close();
                _form.Dispose();
            }
        }

        private static object TargetScalar(DBConverterForm form, string sql)
        {
            // Queries through the form's own target connection, so the result is what the
            // converter wrote, without opening another connection.
            return Get<RtrdbConnection>(form, "_targetdbConnection").ExecuteScalar(sql);
        }

        [Fact]
        public void StartCopiesAnAutomaticTableAndWritesTheLog()
        {
            using (var run = new ConverterRun(true))
            {
                DBConverterForm form = run.Convert();

                // A row from the source's seed must appear in the target after Start.
                Assert.Equal("Stream 2", TargetScalar(form, "select stream_name from stream where application_id = 1 and stream_id = 2"));
                // The version is the target's own: the configuration keeps it out of the copy.
                Assert.Equal("5.100", TargetScalar(form, "select version from system_control"));
                string log = File.ReadAllText(run.LogBase + "_log.txt");
                Assert.Contains("automatic table stream ...", log);
                Assert.Contains("Conversion completed with 0 warning(s) and 0 error(s)", log);
            }
        }

        [Fact]
        public void CustomConverterCopiesTheMethodCycleIntoItsColumn()
        {
            using (var run = new ConverterRun(true))
            {
                DBConverterForm form = run.Convert();

                // The automatic copy leaves bin_cyc to the method converter.
                string cycle = "select bin_cyc from method where application_id = 1 and method_id = 1";
                Assert.Equal(Get<RtrdbConnection>(form, "_sourcedbConnection").ExecuteScalar(cycle), TargetScalar(form, cycle));
                // Assert.Equal compares as objects here, so the scalar must come back as an Int32
                // zero; a zero of another numeric type would fail.
                Assert.Equal(0, TargetScalar(form, "select method_type from method where application_id = 1 and method_id = 1"));
                Assert.Contains("Converting custom table: method ...", Get<TextBox>(form, "_txtLog").Text);
            }
        }

        [Fact]
        public void ToEmSNEUpdatesTheTypeOfHardwareThatKeepsItsId()
        {
            using (var run = new ConverterRun(true))
            {
                DBConverterForm form = run.Connect(TargetAddress);
                // Checking this box before Start selects the emSNE path, which converts
                // sys_hardware as a custom table.
                Get<CheckBox>(form, "_cbxemSNE").Checked = true;
                Get<Button>(form, "_btnStart").PerformClick();

                Assert.Contains("Converting custom table: sys_hardware ...", Get<TextBox>(form, "_txtLog").Text);
                Assert.DoesNotContain("skipping sys_hardware update", Get<TextBox>(form, "_txtLog").Text);
            }
        }

        [Fact]
        public void CompareReportsARecordThatDiffers()
        {
            using (var run = new ConverterRun(true))
            {
                DBConverterForm converted = run.Convert();
                // One target row is changed after the conversion, so the compare finds exactly
                // this difference.
                Get<RtrdbConnection>(converted, "_targetdbConnection").ExecuteNonQuery("update stream set stream_name = 'Changed' where stream_id = 2");

                // A second form connects for the compare; the first stays open until the run is
                // disposed.
                DBConverterForm form = run.Connect(TargetAddress);
                Get<RadioButton>(form, "radioCompare").Checked = true;
                Get<CheckBox>(form, "_cbxViewCompare").Checked = true;
                Get<Button>(form, "_btnStart").PerformClick();

                string log = Get<TextBox>(form, "_txtLog").Text;
                Assert.Contains("stream (1, 2): stream_name is 'Changed', in the source 'Stream 2'", log);
                // Row (1, 1) was not changed, so the compare must not report it.
                Assert.DoesNotContain("stream (1, 1)", log);
                Assert.StartsWith("Compare completed with ", Get<ToolStripStatusLabel>(form, "_tsslStatus").Text);
            }
        }

        [Fact]
        public void ATextUnloadLoadsBackIntoTheTarget()
        {
            using (var run = new ConverterRun(true))
            {
                DBConverterForm unload = run.Connect(TargetAddress);
                Get<RadioButton>(unload, "radioTargetTxt").Checked = true;
                Get<TextBox>(unload, "_txtTargetDBFile").Text = run.LogBase + ".txt";
                // Unloads the target into a text file beside the log; Dispose deletes it.
                Get<Button>(unload, "_btnStart").PerformClick();

                // A new form loads the same file back into the target from the source side.
                DBConverterForm load = run.Connect(TargetAddress);
                Get<RadioButton>(load, "radioSourceTxt").Checked = true;
                Get<TextBox>(load, "_txtSourceDBFile").Text = run.LogBase + ".txt";
                Get<Button>(load, "_btnStart").PerformClick();

                // The load reads serial_settings apart from the other tables: its configuration holds commas.
                Assert.Equal("9600,8,N,1", TargetScalar(load, "select configuration from serial_settings where portnum = 1"));
                // The load must report no record it failed to convert.
                Assert.DoesNotContain("Error in converting record", Get<TextBox>(load, "_txtLog").Text);
            }
        }

        [Fact]
        public void AnUnreachableTargetShowsTheErrorAndNothingIsConverted()
        {
            using (var run = new ConverterRun(false))
            {
                // The address has no server, since this run was created without a target.
                DBConverterForm form = run.Connect("127.0.90.9");

                // A failed connect leaves the target connection field null.
                Assert.Null(Get<RtrdbConnection>(form, "_targetdbConnection"));
                Assert.Contains("Cannot connect to 127.0.90.9", Get<TextBox>(form, "_txtLog").Text);
                Get<Button>(form, "_btnStart").PerformClick();
                // Start is refused with a status message, and no conversion begins in the log.
                Assert.Equal("Connect the source and the target first", Get<ToolStripStatusLabel>(form, "_tsslStatus").Text);
                Assert.DoesNotContain("Start automatic conversion", Get<TextBox>(form, "_txtLog").Text);
            }
        }
    }
}
