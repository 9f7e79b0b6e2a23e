/*
 * Tests that the temperature/pressure event view model offers the right functions and keeps an
 * entered ramp value for an oven controller. CycleWithOven writes the oven row with its wait and
 * ramp flags, builds an analyzer from the same connection, publishes it through the static
 * AnalyzerContext and returns method 1's cycle. AddOvenEvent then appends events for that
 * controller to the cycle. Each test constructs TempPressEventVm only after that setup. Dispose
 * clears AnalyzerContext.Analyzer and shuts the server down, so no test inherits another's
 * analyzer.
 */
using System;
using System.ComponentModel;
using Common;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.CycleEventsModule.ViewModels;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.ModelInterop;
using Tests.Stubs;
using Unity;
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
        /// <summary>
        /// xUnit builds a new instance of the class for every test, so each test gets its own
        /// RtrdbStandIn server and its own seeded data.
        /// </summary>
        private readonly RtrdbStandIn _standIn = new RtrdbStandIn();
        private readonly RtrdbConnection _connection;

        public TempPressEventVmTests()
        {
            // Opened once per test; CycleWithOven writes through this connection and builds the
            // analyzer from it.
            _connection = _standIn.Connect();
        }

        public void Dispose()
        {
            // The analyzer is static and bound to this test's connection, so it is cleared before
            // that server goes away.
            AnalyzerContext.Analyzer = null;
            _standIn.Dispose();
        }

        /// <summary>
        /// Returns method 1's cycle once an oven with the given flags exists; for example,
        /// CycleWithOven(true, false) inserts equilibrate 1 and rampable 0.
        /// </summary>
        private Cycle CycleWithOven(bool canWait, bool canRamp)
        {
            // A failed insert fails the test here, at setup, rather than as a wrong function list
            // later.
            Assert.True(_connection.ExecuteNonQuery(string.Format(
                "insert into app_tempctl (application_id, id, ezid, name, equilibrate, rampable) values (1, 9, 9, 'Oven', {0}, {1})",
                canWait ? 1 : 0, canRamp ? 1 : 0)));
            // The controller row is written before the analyzer is created from this connection.
            var handle = new ConnectionHandle(_connection);
            GcAnalyzer analyzer = GcAnalyzer.GetGcAnalyzer(handle.Connection, handle.DbVersion, "operate", "operate");
            analyzer.Register();
            // The view model tests read the cycle through AnalyzerContext, so the analyzer
            // returned by GetOtherAnalyzer must be set before GetMethod is called.
            AnalyzerContext.Analyzer = analyzer.GetOtherAnalyzer();
            return AnalyzerContext.GetMethod(1, 1).Cycle;
        }

        private static TempPressEvent AddOvenEvent(Cycle cycle)
        {
            // The 9 matches the id of the app_tempctl row inserted in CycleWithOven.
            TempPressEvent tpe = TempPressEvent.NewTempPressEvent(1, 9, MethodDataType.Temperature);
            // Events are appended in call order, which decides which event counts as the
            // controller's first.
            cycle.TempPressEventList.Add(tpe);
            return tpe;
        }

        [Fact]
        public void FirstEventOfAControllerThatCanWaitOffersWaitTheNextOnlyHold()
        {
            Cycle cycle = CycleWithOven(true, false);
            TempPressEvent first = AddOvenEvent(cycle);
            TempPressEvent second = AddOvenEvent(cycle);

            // With wait allowed and ramp not, only the earlier event gains Wait; the later one
            // keeps just Hold.
            Assert.Equal(new[] { "Hold", "Wait" }, new TempPressEventVm(first).FunctionNameList);
            Assert.Equal(new[] { "Hold" }, new TempPressEventVm(second).FunctionNameList);
        }

        [Fact]
        public void ControllerThatCanRampButNotWaitOffersHoldAndRamp()
        {
            Cycle cycle = CycleWithOven(false, true);
            TempPressEvent first = AddOvenEvent(cycle);

            // Wait is missing even for the first event because equilibrate is 0, and Ramp appears
            // because rampable is 1.
            Assert.Equal(new[] { "Hold", "Ramp" }, new TempPressEventVm(first).FunctionNameList);
        }

        [Fact]
        public void RampEnteredInFahrenheitShowsAsEntered()
        {
            Cycle cycle = CycleWithOven(false, true);
            var vm = new TempPressEventVm(AddOvenEvent(cycle));
            // The container is process-wide, so the old one is saved and put back in finally even
            // when the assertion fails.
            IUnityContainer previous = ServiceManager.Container;
            ServiceManager.Container = new UnityContainer();
            ServiceManager.Container.RegisterInstance<IBaseApplicationSettingsService>(new FahrenheitSettings());
            try
            {
                // Setting and reading Ramp both go through the Fahrenheit settings below, so
                // getting 36 back means the value shows as it was entered.
                vm.Ramp = 36;
                Assert.Equal(36, vm.Ramp);
            }
            finally
            {
                ServiceManager.Container = previous;
            }
        }

        /// <summary>
        /// Only TemperatureUnit (Fahrenheit) and its two decimal places matter here; the other
        /// members return defaults, and PropertyChanged ignores subscribers.
        /// </summary>
        private sealed class FahrenheitSettings : IBaseApplicationSettingsService
        {
            public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }
            public LocalTimeMode LocalTimeMode { get { return default(LocalTimeMode); } }
            public TimeUnits TimeUnit { get { return default(TimeUnits); } }
            public int TimeDisplayDecimalPlace { get { return 0; } }
            public TemperatureUnits TemperatureUnit { get { return TemperatureUnits.Fahrenheit; } }
            public int TemperatureDisplayDecimalPlace { get { return 2; } }
            public PressureUnits PressureUnit { get { return default(PressureUnits); } }
            public int PressureDisplayDecimalPlace { get { return 0; } }
            public VoltageUnits VoltageUnit { get { return default(VoltageUnits); } }
            public int VoltageDisplayDecimalPlace { get { return 0; } }
            public int ConcentrationDisplayDecimalPlace { get { return 0; } }
            public bool ExportAnalysisSourceBinaries { get { return false; } }
            public bool ExportAnalysisResultBinaries { get { return false; } }
            public bool AutoRefreshOnSave { get { return false; } }
            public bool TrainFeatureVisible { get { return false; } }
            public int CheckConnectionTimeout { get { return 5; } }
        }
    }
}
