/*
 * Drives WorkstationHMIForm through its key handler OnKey against a database server process
 * started by RtrdbStandIn, then checks the form's labels, grid, access level and focus, or the
 * rows the server holds afterwards. xUnit builds a new instance per test, so each test starts its
 * own server on a free port and connects the form to it in the constructor. Dispose closes the
 * form and ends the server, so one test's database edits never reach another. Modal dialogs that a
 * key opens are answered by OnDialog, whose timer ticks inside the dialog's message loop, and
 * AnswerEditBox builds on it to fill an HMIEditBox and press Enter. Query reads the server over a
 * separate connection to check what the form wrote.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Siemens.Analyzer.GC.HMI;
using Siemens.MelveTra.GC.DbAccess;
using Tests.Stubs;
using Xunit;

namespace Tests.WorkstationHMI
{
    /// <summary>
    /// The front panel's form against the database stand-in, driven by its keys as the panel is.
    /// Each test gets a stand-in of its own, so edits of one test do not reach another.
    /// </summary>
    public class WorkstationHMITests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor, so the server is already listening and
        /// its Port is known when the form is pointed at it.
        /// </summary>
        private readonly RtrdbStandIn _standIn = new RtrdbStandIn();
        private readonly WorkstationHMIForm _form = new WorkstationHMIForm();

        /// <summary>
        /// Gives the form the address and port as a command line, then connects with the values the
        /// form parsed from it. A failed connect fails the test before its body runs.
        /// </summary>
        public WorkstationHMITests()
        {
            _form.ProcessIPAndPortCmdLine(new[] { "127.0.0.1", _standIn.Port.ToString() });
            Assert.True(_form.Connect(_form.LocalAnalyzerIPAddress, _form.LocalAnalyzerPort));
        }

        /// <summary>
        /// The form goes first, so its connection closes while the server still runs. Dispose on
        /// RtrdbStandIn kills the process and waits for it to exit.
        /// </summary>
        public void Dispose()
        {
            _form.Dispose();
            _standIn.Dispose();
        }

        /// <summary>Whether the first field had the keys when the last edit box showed.</summary>
        private bool _firstFieldFocused;

        /// <summary>Answers the next edit box with these texts, in field order, and Enter.</summary>
        private void AnswerEditBox(params string[] texts)
        {
            // The answer runs on a later timer tick, inside the modal loop of the dialog that the
            // next OnKey opens. AnswerEditBox must therefore be called before that key, or the
            // dialog would block the test.
            OnDialog<HMIEditBox>(box =>
            {
                // The texts map to the boxes in the order Controls holds them, and boxes[0] must
                // exist.
                List<TextBox> boxes = box.Controls.OfType<TextBox>().ToList();
                // This is read before any text is set, so it records the focus the dialog gave
                // itself on showing.
                _firstFieldFocused = boxes[0].Focused;
                for (int i = 0; i < texts.Length; i++)
                {
                    // A null entry leaves that field as the dialog filled it. AnswerEditBox(null,
                    // "450,5") changes only the second field, and AnswerEditBox() confirms every
                    // field unchanged.
                    if (texts[i] != null)
                        boxes[i].Text = texts[i];
                }
                // A WM_KEYDOWN for Return is built for the first box's handle and passed through
                // PreProcessMessage. The edit box's key preprocessing then sees Enter as if typed,
                // and that is what closes it.
                Message enter = Message.Create(boxes[0].Handle, 0x100 /* WM_KEYDOWN */, (IntPtr)Keys.Return, IntPtr.Zero);
                boxes[0].PreProcessMessage(ref enter);
            });
        }

        /// <summary>Answers the next dialog of this type that shows, until the timer is disposed.</summary>
        private static Timer OnDialog<T>(Action<T> answer) where T : Form
        {
            // A Windows Forms timer ticks from the UI thread's message loop, including the nested
            // loop of a modal dialog. That is how the answer reaches a dialog while OnKey has not
            // yet returned.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // Only a visible form of type T counts. Until one shows, the tick returns and the
                // timer keeps polling every 100 ms.
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog == null)
                    return;
                // Disposing the timer before answering makes each timer answer at most one dialog.
                // If no such dialog shows, it keeps running until the caller disposes it.
                timer.Dispose();
                answer(dialog);
            };
            timer.Start();
            // The timer is returned so a caller can stop waiting, as the hidden-edit-key test does
            // with using.
            return timer;
        }

        /// <summary>
        /// Reads through a connection from RtrdbStandIn.Connect, not the form's, so the result is
        /// what reached the server rather than what the form holds. The table is built before the
        /// connection is disposed.
        /// </summary>
        private DataTable Query(string sql)
        {
            using (RtrdbConnection connection = _standIn.Connect())
            {
                return connection.CreateStaticTable(sql);
            }
        }

        [Fact]
        public void AlarmScreenListsTheAnalyzersAlarmsWithTheirText()
        {
            // The form starts on the Monitor screen, where D2 opens the alarm list.
            Assert.Equal("Monitor", _form._lbl1.Text);
            Assert.True(_form.OnKey(Keys.D2));

            DataTable alarms = _form.TableDataGrid.DataTable;
            // The test expects exactly one alarm, code 101. Column 3's text delegate for row 0
            // must give the handler's text, not the code.
            Assert.Equal(1, alarms.Rows.Count);
            Assert.Equal(101, Convert.ToInt32(alarms.Rows[0]["alarm_code"]));
            Siemens.Analyzer.GC.HMI.ColumnStyle text = _form.TableDataGrid.GetCurrentViewColumnStyles()[3];
            Assert.Equal("Stream not calibrated", text.TextDelegate(0, 3));
        }

        [Fact]
        public void LoginWithTheUsersPasswordRaisesTheAccessLevelAndEachDialogGivesTheKeysBack()
        {
            // Shown as the program is, with no window manager: activating the panel would not
            // give it the keys back, so after each dialog the focus must be in the panel.
            _form.Show();
            // DoEvents lets the form handle its show and activation messages before keys are sent,
            // so ContainsFocus reflects the real state.
            Application.DoEvents();
            // With no login, the form starts at Operate.
            Assert.Equal(HMIAccessLevel.Operate, _form.ScreenAccessLevel);

            // Maintenance needs a maintenance user: the key shows the login list, maintain first.
            Assert.True(_form.OnKey(Keys.F10));
            Assert.Equal("Login", _form._lbl1.Text);
            // Registered before F8 so it answers the password box F8 opens. "wrong" must not
            // match, so user, level and screen stay as they were.
            AnswerEditBox("wrong");
            Assert.True(_form.OnKey(Keys.F8));
            Assert.Equal(HMIAccessLevel.Operate, _form.ScreenAccessLevel);
            Assert.Equal("operate", _form.CurrentUserName);
            Assert.Equal("Monitor", _form._lbl1.Text);
            // Nothing reactivates the form after a dialog closes, so the keys must already be back
            // in it.
            Assert.True(_form.ContainsFocus);

            // Shown again after the Enter that closed it, the box gives its first field the keys.
            Assert.True(_form.OnKey(Keys.F10));
            // The second attempt uses the maintain user's password. The level, user name and
            // screen title must all follow the login.
            AnswerEditBox("maintain");
            Assert.True(_form.OnKey(Keys.F8));
            // Set by AnswerEditBox before it filled the box, so this checks the focus the reopened
            // box gave itself.
            Assert.True(_firstFieldFocused);
            Assert.Equal(HMIAccessLevel.Maintain, _form.ScreenAccessLevel);
            Assert.Equal("maintain", _form.CurrentUserName);
            Assert.Equal("Maintenance", _form._lbl1.Text);
            Assert.True(_form.ContainsFocus);

            // D9 on the maintenance screen shows an HMIMessageBox. Cancelling it must also hand
            // the keys back.
            OnDialog<HMIMessageBox>(d => d.DialogResult = DialogResult.Cancel);
            Assert.True(_form.OnKey(Keys.D9));
            Assert.True(_form.ContainsFocus);

            // In help mode the next key shows its HMIHelpBox instead of acting. Closing that box
            // must return focus too.
            _form._helpmode = true;
            OnDialog<HMIHelpBox>(d => d.DialogResult = DialogResult.Cancel);
            Assert.True(_form.OnKey(Keys.D2));
            Assert.True(_form.ContainsFocus);
        }

        [Fact]
        public void CycleLengthEditedInTheEditBoxIsWrittenToTheMethod()
        {
            // Setting CurrentUserName skips the login box. F10, D7 and D8 then reach the method
            // screen, whose view holds one row.
            _form.CurrentUserName = "maintain";
            Assert.True(_form.OnKey(Keys.F10));
            Assert.True(_form.OnKey(Keys.D7));
            Assert.True(_form.OnKey(Keys.D8));
            Assert.Equal(1, _form.TableDataGrid.DataTable.DefaultView.Count);

            // The first field keeps its value and the second gets "450,5"; the server must then
            // hold 450.5 to three decimals. F6 opens the box for the selected method.
            AnswerEditBox(null, "450,5");
            Assert.True(_form.OnKey(Keys.F6));

            // Checked on the server, so the edit must have been written, not just kept in the
            // grid.
            DataTable method = Query("select cycle_length from method where application_id = 1 and method_id = 1");
            Assert.Equal(450.5, Convert.ToDouble(method.Rows[0]["cycle_length"]), 3);
        }

        [Fact]
        public void PressureStepConfirmedUnchangedKeepsItsSetpointAndOtherApplicationsSteps()
        {
            // Clears the controller units and adds a step for application 2 with setpoint 150 and
            // start time 100. Confirming application 1's step must leave that row alone.
            _standIn.Execute("update app_pressctl set unitstype = null");
            _standIn.Execute("insert into pressure_program (application_id, method_id, pressctlid, step_id, mode, start_time, stop_time, hold_time, enable, setpoint, ramp_rate) values (2, 1, 1, 1, 1, 100.0, 160.0, 60.0, 1, 150.0, 0.0)");
            _form.CurrentUserName = "maintain";
            Assert.True(_form.OnKey(Keys.F10));
            Assert.True(_form.OnKey(Keys.D7));
            Assert.True(_form.OnKey(Keys.D5));

            // With no texts, every field is confirmed as shown.
            AnswerEditBox();
            Assert.True(_form.OnKey(Keys.F6));

            // Ordered by application: row 0 is application 1's confirmed step, with its setpoint
            // still 150, and row 1 is the step inserted above, with start time 100.
            DataTable steps = Query("select setpoint, start_time from pressure_program order by application_id");
            Assert.Equal(150.0, Convert.ToDouble(steps.Rows[0]["setpoint"]), 1);
            Assert.Equal(100.0, Convert.ToDouble(steps.Rows[1]["start_time"]), 3);
        }

        [Fact]
        public void LimitPickedForAResultByAMaintenanceUserIsSaved()
        {
            _form.Show();   // the pick list takes its value only while it shows
            _form.CurrentUserName = "maintain";
            Assert.True(_form.OnKey(Keys.F10));
            Assert.True(_form.OnKey(Keys.D7));
            Assert.True(_form.OnKey(Keys.D2));
            // These keys lead from the maintenance results to the detail view that the Down moves
            // walk.
            Assert.True(_form.OnKey(Keys.F4));
            Assert.True(_form.OnKey(Keys.F7));
            for (int i = 0; i < 11; i++)
                _form.OnKey(Keys.Down);

            // The detail view leaves out the index column: the limit is its 12th row.
            Assert.True(_form.OnKey(Keys.F8));
            _form.OnKey(Keys.F2);   // the list opens with no choice; the first is limit 1
            _form.OnKey(Keys.F4);

            // The pick must reach the server as limitref 1 on result 1 of stream 1 in application
            // 1.
            DataTable result = Query("select limitref from result where application_id = 1 and stream_id = 1 and result_index = 1");
            Assert.Equal(1, Convert.ToInt32(result.Rows[0]["limitref"]));
        }

        [Fact]
        public void SavedValueOnTheResultsScreenIsReadOnlyForAUserBelowOperate()
        {
            // Public is below Operate, so the saved value must be marked NotEditable, and Edit on
            // row 1 of that column must refuse.
            _form.ScreenAccessLevel = HMIAccessLevel.Public;
            Assert.True(_form.OnKey(Keys.D5));
            Assert.True(_form.OnKey(Keys.F4));

            List<Siemens.Analyzer.GC.HMI.ColumnStyle> columns = _form.TableDataGrid.GetCurrentViewColumnStyles();
            // Finding the column by mapping name keeps the check independent of column order.
            int saved = columns.FindIndex(c => c.MappingName == "saved_value");
            Assert.Equal(HMIEditType.NotEditable, columns[saved].EditType);
            Assert.False(_form.TableDataGrid.Edit(1, saved));
        }

        [Fact]
        public void HiddenEditKeyOnTheResultsScreenOpensNoValueEditForAnOperateUser()
        {
            Assert.True(_form.OnKey(Keys.D5));
            Assert.True(_form.OnKey(Keys.F4));

            bool shown = false;
            // The timer would cancel any edit box F8 opened, so F8 cannot block the test. The
            // using disposes the timer after the key, and the flag shows whether a box appeared.
            using (OnDialog<HMIEditBox>(box => { shown = true; box.DialogResult = DialogResult.Cancel; }))
                _form.OnKey(Keys.F8);
            Assert.False(shown);
        }

        [Fact]
        public void HelpForANavigationKeyShowsOnTheMonitorMenu()
        {
            // On the Monitor menu in help mode, OnKey must handle Down by showing its help box,
            // cancelled here.
            _form._helpmode = true;
            OnDialog<HMIHelpBox>(d => d.DialogResult = DialogResult.Cancel);
            Assert.True(_form.OnKey(Keys.Down));
        }

        [Fact]
        public void DeviceTypePickedFromItsListIsWrittenToTheAnalyzer()
        {
            _form.Show();   // the pick list takes its value only while it shows
            // Setting the user to configure skips the login. F11 and D1 open the system screen,
            // and nine Down moves reach the device type row.
            _form.CurrentUserName = "configure";
            Assert.True(_form.OnKey(Keys.F11));
            Assert.True(_form.OnKey(Keys.D1));
            for (int i = 0; i < 9; i++)
                _form.OnKey(Keys.Down);

            // The list opens on the first type; the fifth is MicroSAM, code 96.
            Assert.True(_form.OnKey(Keys.F8));
            // Each F2 moves the open list one entry on, so four from the first reach the fifth. F4
            // then takes it.
            for (int i = 0; i < 4; i++)
                _form.OnKey(Keys.F2);
            _form.OnKey(Keys.F4);

            DataTable system = Query("select device_type from system_control");
            Assert.Equal(96, Convert.ToInt32(system.Rows[0]["device_type"]));
        }

        [Theory]
        [InlineData(Keys.D1, 2)]
        [InlineData(Keys.D2, 1)]
        [InlineData(Keys.D3, 1)]
        [InlineData(Keys.D4, 3)]
        public void IOScreenBackFromItsLimitSelectsThePointThatOpenedIt(Keys ioKey, int id)
        {
            // Sets the screen context as if returning from a limit before opening an IO screen.
            // The grid must then land on the row with that id, for example D4 with id 3 selects
            // point 3.
            _form.CurrentUserName = "maintain";
            Assert.True(_form.OnKey(Keys.F10));
            Assert.True(_form.OnKey(Keys.D8));
            _form.ScreenContextId = id;
            _form.ScreenContextLimit = "1";
            Assert.True(_form.OnKey(ioKey));

            Assert.Equal(id, Convert.ToInt32(_form.TableDataGrid.CurrentDataRow["id"]));
        }

        [Fact]
        public void HelpForAnArrowKeyOnTheConfigureMenuShowsTheHelpBox()
        {
            _form.CurrentUserName = "configure";
            Assert.True(_form.OnKey(Keys.F11));
            _form._helpmode = true;
            bool shown = false;
            OnDialog<HMIHelpBox>(d => { shown = true; d.DialogResult = DialogResult.Cancel; });
            Assert.True(_form.OnKey(Keys.Down));
            Assert.True(shown);
        }

        [Theory]
        [InlineData(Keys.D5, "app_tempctl")]
        [InlineData(Keys.D6, "app_pressctl")]
        public void ControllerKeysWithNoControllerInTheCurrentApplicationLeaveTheScreen(Keys screenKey, string table)
        {
            // Moving every row of the controller table to application 2 leaves the current
            // application none, so the view is empty. F3 and F6 on it must not throw, and no row
            // ends up selected.
            _standIn.Execute("update " + table + " set application_id = 2");
            _form.CurrentUserName = "maintain";
            Assert.True(_form.OnKey(Keys.F10));
            Assert.True(_form.OnKey(Keys.D8));
            Assert.True(_form.OnKey(screenKey));
            Assert.Equal(0, _form.TableDataGrid.DataTable.DefaultView.Count);

            _form.OnKey(Keys.F3);
            _form.OnKey(Keys.F6);
            Assert.Null(_form.TableDataGrid.CurrentDataRow);
        }

        [Fact]
        public void TimeserverDhcpEditedOnItsLineIsStoredAndTheAddressDhcpKept()
        {
            _form.CurrentUserName = "configure";
            Assert.True(_form.OnKey(Keys.F11));
            Assert.True(_form.OnKey(Keys.D1));
            // F5 then four Down moves reach the timeserver line of the network settings.
            Assert.True(_form.OnKey(Keys.F5));
            for (int i = 0; i < 4; i++)
                _form.OnKey(Keys.Down);

            // A double click on the line edits it in the box; Return then stores the edit.
            AnswerEditBox("0");
            // Edit on column 4 of the current row opens the box that AnswerEditBox answers with
            // "0".
            Assert.True(_form.TableDataGrid.Edit(_form.TableDataGrid.CurrentTableRowIndex, 4));
            Assert.True(_form.OnKey(Keys.Return));

            // Read from the form's own HMITables: the timeserver flag takes the 0 while the
            // address flag on the same row keeps 1.
            DataRow info = _form.HMITables.system_info.Rows[0];
            Assert.Equal(1, Convert.ToInt32(info["ip_usedhcp"]));
            Assert.Equal(0, Convert.ToInt32(info["timeserver_usedhcp"]));
        }

        [Fact]
        public void ArchiveKeyNamedForTheStoredChromatogramOpensIt()
        {
            // From the results screen, F6 opens the archive. Its F4 label must name the
            // chromatogram, and pressing F4 must load one series into the chart.
            Assert.True(_form.OnKey(Keys.D5));
            Assert.True(_form.OnKey(Keys.F6));
            Assert.Equal("Archive", _form._lbl1.Text);
            Assert.Equal("Chromatogram", _form._btnF4.Text);

            Assert.True(_form.OnKey(Keys.F4));
            Assert.Equal(1, _form.Chart.DataCollection.Count);
        }

        [Fact]
        public void DetectorScreenShowsTheBridgeAndGainValuesOfItsLinkedPointsAndOpensAgain()
        {
            // Links every detector point to application 1, reference 1, and sets the read values.
            // The cells then show four decimals, for example 3.5 as "3.5000", and the gain flag
            // shows "True".
            _standIn.Execute("update app_detector set gain_di_app = 1, gain_di_ref = 1, gainread = 1, "
                + "bridge_power_aiapp = 1, bridge_power_airef = 1, bridge_power_read = 3.5, "
                + "bridge_volt_aiapp = 1, bridge_volt_airef = 1, bridge_voltai_read = 1.25, "
                + "bridge_gain_aoapp = 1, bridge_gain_aoref = 1, bridge_gain_read = 2.5, bridge_gain_write = 2.75");
            Assert.True(_form.OnKey(Keys.D4));

            Func<string, string> cell = name => _form.TableDataGrid.ColumnStyles.Find(c => c.MappingName == name).TextDelegate(0, 0);
            Assert.Equal("True", cell("gainread"));
            Assert.Equal("3.5000", cell("bridge_power_read"));
            Assert.Equal("1.2500", cell("bridge_voltai_read"));
            Assert.Equal("2.5000", cell("bridge_gain_read"));
            Assert.Equal("2.7500", cell("bridge_gain_write"));

            // Home then D4 reopens the screen, and the linked values must show again.
            Assert.True(_form.OnKey(Keys.Home));
            Assert.True(_form.OnKey(Keys.D4));
            Assert.Equal("3.5000", cell("bridge_power_read"));
        }

        [Theory]
        [InlineData(Keys.F2)]
        [InlineData(Keys.F3)]
        [InlineData(Keys.F4)]
        public void DetectorKeysWithNoDetectorInTheCurrentApplicationChangeNothing(Keys key)
        {
            _form.CurrentUserName = "maintain";
            // Application 2 has no detector, so no row is selected. F2, F3 or F4 must then leave
            // the Detectors screen as it is.
            _form.CurrentApplicationID = 2;
            Assert.True(_form.OnKey(Keys.F10));
            Assert.True(_form.OnKey(Keys.D5));
            Assert.Null(_form.TableDataGrid.CurrentDataRow);

            _form.OnKey(key);
            Assert.Equal("Detectors", _form._lbl1.Text);
        }

        [Theory]
        [InlineData(Keys.F3)]
        [InlineData(Keys.F4)]
        public void ProgramKeysWithNoProgramChangeNothing(Keys key)
        {
            // With every program row deleted, F3 and F4 on the program screen must still be
            // handled.
            _standIn.Execute("delete from program");
            _form.CurrentUserName = "maintain";
            Assert.True(_form.OnKey(Keys.F10));
            Assert.True(_form.OnKey(Keys.D0));

            Assert.True(_form.OnKey(key));
        }

        [Fact]
        public void LimitAlarmTextIsTheHandlerOfTheAlarmApplication()
        {
            // The limit's high alarm now refers to code 101 of application 2. Its text must come
            // from that application's handler, added here.
            _standIn.Execute("insert into alarmhandler (application_id, alarm_code, enable, text) values (2, 101, 1, 'Sample flow low')");
            _standIn.Execute("update \"limit\" set hialarmapp = 2, hialarmref = 101");
            _form.CurrentUserName = "maintain";
            Assert.True(_form.OnKey(Keys.F10));
            Assert.True(_form.OnKey(Keys.D8));
            Assert.True(_form.OnKey(Keys.D7));

            Siemens.Analyzer.GC.HMI.ColumnStyle hiAlarm = _form.TableDataGrid.ColumnStyles.Find(c => c.MappingName == "hialarmref");
            Assert.Equal("Sample flow low", hiAlarm.TextDelegate(0, 0));
        }

        [Fact]
        public void PasswordEditedInTheEditBoxIsWritten()
        {
            _form.CurrentUserName = "maintain";
            Assert.True(_form.OnKey(Keys.F10));
            Assert.True(_form.OnKey(Keys.D8));
            Assert.True(_form.OnKey(Keys.D7));
            // Replaces the grid's columns with one password column mapped to "name". Edit(0, 0)
            // then goes through the password edit path, and the answered text lands in the row's
            // name field.
            _form.TableDataGrid.ColumnStyles = new List<Siemens.Analyzer.GC.HMI.ColumnStyle>
            {
                new Siemens.Analyzer.GC.HMI.ColumnStyle("Password", "Password", "name", 60, HMIEditType.Password, true)
            };

            AnswerEditBox("secret");
            Assert.True(_form.TableDataGrid.Edit(0, 0));
            Assert.Equal("secret", _form.TableDataGrid.CurrentDataRow["name"]);
        }

        [Fact]
        public void LastChromatogramScreenDrawsTheStoredTrace()
        {
            Assert.True(_form.OnKey(Keys.D5));
            // From the results screen, F3 opens the last chromatogram, which must load one series
            // of 300 points.
            Assert.True(_form.OnKey(Keys.F3));

            Assert.Equal(1, _form.Chart.DataCollection.Count);
            var series = _form.Chart.DataCollection[0];
            Assert.Equal(300, series.XData.Count);
            // The largest of the stored peaks is at 85 s: 2000 + 420000 raw units, 0.001 mV each.
            int top = series.YData.IndexOf(series.YData.Max());
            // X is in seconds, so the sample with the largest Y must lie at 85.
            Assert.Equal(85f, series.XData[top]);
            Assert.Equal(422f, series.YData[top], 1);
            Assert.Equal("Signal (mV)", _form.Chart.YLabel);
        }
    }
}
