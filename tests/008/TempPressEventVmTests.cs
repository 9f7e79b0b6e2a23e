using System;
using Common;
using Siemens.MelveTra.GC.CycleEventsModule.ViewModels;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.ModelInterop;
using Tests.Stubs;
using Xunit;

namespace Tests.CycleEventsModule
{
    /// <summary>
    /// AnalyzerContext is shared by the whole test run, so these tests run apart from the others.
    /// </summary>
    [CollectionDefinition("Analyzer context", DisableParallelization = true)]
    public class AnalyzerContextCollection
    {
    }

    /// <summary>
    /// The functions the temperature/pressure event grid offers for an event (008's
    /// TempPressEventVm.FunctionNameList): Hold always, Wait for the first event of a controller
    /// that can wait, Ramp when the controller can ramp. The controller is an oven added to
    /// application 1 (controller 9), the events are added to method 1's cycle.
    /// </summary>
    [Collection("Analyzer context")]
    public class TempPressEventVmTests : IDisposable
    {
        private readonly RtrdbStandIn _standIn = new RtrdbStandIn();
        private readonly RtrdbConnection _connection;

        public TempPressEventVmTests()
        {
            _connection = _standIn.Connect();
        }

        public void Dispose()
        {
            AnalyzerContext.Analyzer = null;
            _standIn.Dispose();
        }

        private Cycle CycleWithOven(bool canWait, bool canRamp)
        {
            Assert.True(_connection.ExecuteNonQuery(string.Format(
                "insert into app_tempctl (application_id, id, ezid, name, equilibrate, rampable) values (1, 9, 9, 'Oven', {0}, {1})",
                canWait ? 1 : 0, canRamp ? 1 : 0)));
            var handle = new ConnectionHandle(_connection);
            GcAnalyzer analyzer = GcAnalyzer.GetGcAnalyzer(handle.Connection, handle.DbVersion, "operate", "operate");
            analyzer.Register();
            AnalyzerContext.Analyzer = analyzer.GetOtherAnalyzer();
            return AnalyzerContext.GetMethod(1, 1).Cycle;
        }

        private static TempPressEvent AddOvenEvent(Cycle cycle)
        {
            TempPressEvent tpe = TempPressEvent.NewTempPressEvent(1, 9, MethodDataType.Temperature);
            cycle.TempPressEventList.Add(tpe);
            return tpe;
        }

        [Fact]
        public void FirstEventOfAControllerThatCanWaitOffersWaitTheNextOnlyHold()
        {
            Cycle cycle = CycleWithOven(true, false);
            TempPressEvent first = AddOvenEvent(cycle);
            TempPressEvent second = AddOvenEvent(cycle);

            Assert.Equal(new[] { "Hold", "Wait" }, new TempPressEventVm(first).FunctionNameList);
            Assert.Equal(new[] { "Hold" }, new TempPressEventVm(second).FunctionNameList);
        }

        [Fact]
        public void ControllerThatCanRampButNotWaitOffersHoldAndRamp()
        {
            Cycle cycle = CycleWithOven(false, true);
            TempPressEvent first = AddOvenEvent(cycle);

            Assert.Equal(new[] { "Hold", "Ramp" }, new TempPressEventVm(first).FunctionNameList);
        }
    }
}
