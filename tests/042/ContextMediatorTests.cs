using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Threading;
using Common;
using Microsoft.Practices.Composite.Events;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Tests.Stubs;
using Unity;
using Xunit;

namespace Tests.UiBase
{
    /// <summary>
    /// 042's ContextMediator with a connection to the database stand-in: changing the connection
    /// and the connection check its watchdog runs. Under Mono there is no WPF, so the parts that
    /// show windows (the connection dialog, the lost-connection message, the watchdog's report on
    /// the UI thread) are kept from running: the connection's callbacks go to a context that never
    /// runs them, and the watchdog timer is stopped as soon as it is started.
    /// </summary>
    public class ContextMediatorTests : IDisposable
    {
        private readonly RtrdbStandIn _standIn = new RtrdbStandIn();
        private readonly ContextMediator _mediator = ContextMediator.Instance;

        public ContextMediatorTests()
        {
            IUnityContainer container = ServiceManager.Container ?? (ServiceManager.Container = new UnityContainer());
            if (!container.IsRegistered<IEventAggregator>())
                container.RegisterInstance<IEventAggregator>(new EventAggregator());
            if (!container.IsRegistered<IBaseApplicationSettingsService>())
                container.RegisterInstance<IBaseApplicationSettingsService>(new Settings());
            _mediator.SetAboutToClose(false);
        }

        private RtrdbConnection NewConnection()
        {
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new HeldPosts());
            try
            {
                return new RtrdbConnection("127.0.0.1", _standIn.Port, false)
                {
                    ConnectionLossHandling = false,
                    RequireLogin = true,
                    UserName = "operate",
                    Passsword = "operate"
                };
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        /// <summary>
        /// Assigns the connection as the program does, then stops the watchdog it starts: its
        /// report needs WPF's UI thread, which Mono lacks (the check it runs is tested directly).
        /// </summary>
        private void Assign(RtrdbConnection connection)
        {
            _mediator.Connection = connection;
            StopWatchdog();
        }

        private void StopWatchdog()
        {
            FieldInfo timerField = typeof(ContextMediator).GetField("_timer", BindingFlags.Instance | BindingFlags.NonPublic);
            var timer = (Timer)timerField.GetValue(_mediator);
            timerField.SetValue(_mediator, null);
            if (timer != null)
                timer.Dispose();
        }

        [Fact]
        public void NewConnectionIsOpenedAndAnnouncedAndClearsTheSelectionWhichAnUpdateKeeps()
        {
            var announced = new List<RtrdbConnection>();
            int postChanged = 0;
            Action<EventParameters<RtrdbConnection>> onEvent = e =>
            {
                if (e.EventName == EventNames.DatabaseConnected)
                    announced.Add(e.EventInfo);
            };
            ServiceManager.EventService.GetEvent<GenericEvent<RtrdbConnection>>().Subscribe(onEvent);
            EventHandler onPostChanged = (s, e) => postChanged++;
            _mediator.PostConnectionChanged += onPostChanged;
            try
            {
                RtrdbConnection connection = NewConnection();
                _mediator.ApplicationId = 2;
                _mediator.MethodId = 5;

                Assign(connection);

                Assert.True(connection.IsConnected);
                Assert.Same(connection, _mediator.Connection);
                Assert.Null(_mediator.ApplicationId);
                Assert.Null(_mediator.MethodId);
                Assert.Equal(new[] { connection }, announced);
                Assert.Equal(1, postChanged);

                // The same connection again is an update: it stays open and the selection returns.
                _mediator.ApplicationId = 2;
                _mediator.MethodId = 5;
                Assign(connection);

                Assert.True(connection.IsConnected);
                Assert.Equal(2, _mediator.ApplicationId);
                Assert.Equal(5, _mediator.MethodId);
                Assert.Equal(2, announced.Count);
                Assert.Equal(2, postChanged);
            }
            finally
            {
                _mediator.PostConnectionChanged -= onPostChanged;
                ServiceManager.EventService.GetEvent<GenericEvent<RtrdbConnection>>().Unsubscribe(onEvent);
            }
        }

        [Fact]
        public void ClearingTheConnectionClosesTheOldOneAndLeavesNone()
        {
            RtrdbConnection connection = NewConnection();
            Assign(connection);

            // As WindowContext.SetCurrentConnection(null) does on a disconnect.
            Assign(null);

            Assert.Null(_mediator.Connection);
            Assert.False(connection.IsConnected);
            Assert.True(_mediator.TestConnectionState());
            connection.Dispose();
        }

        [Fact]
        public void ConnectionCheckFindsALostAnalyzerButNotWhileTheLocalDatabaseCloses()
        {
            Assign(NewConnection());
            Assert.True(_mediator.TestConnectionState());

            _standIn.Kill();
            // Checked once the client has seen the connection end (a statement freed on a
            // connection that ended unnoticed waits for the server's answer without end).
            var polyConnection = ((RtrdbConnection)_mediator.Connection).PolyConnection;
            for (int i = 0; i < 100 && polyConnection.State == System.Data.ConnectionState.Open; i++)
                Thread.Sleep(100);

            Assert.Throws<ContextMediator.ConnectionLostException>(() => _mediator.TestConnectionState());
            Assert.False(_mediator.TestConnectionState(false));

            _mediator.SetAboutToClose(true);
            Assert.True(_mediator.TestConnectionState(false));
        }

        public void Dispose()
        {
            _mediator.SetAboutToClose(true);
            var connection = _mediator.Connection as RtrdbConnection;
            if (connection != null)
                connection.Dispose();
            _standIn.Dispose();
        }

        /// <summary>Keeps the posted callbacks without running them.</summary>
        private sealed class HeldPosts : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state)
            {
            }
        }

        private sealed class Settings : IBaseApplicationSettingsService
        {
            public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }
            public LocalTimeMode LocalTimeMode { get { return default(LocalTimeMode); } }
            public TimeUnits TimeUnit { get { return default(TimeUnits); } }
            public int TimeDisplayDecimalPlace { get { return 0; } }
            public TemperatureUnits TemperatureUnit { get { return default(TemperatureUnits); } }
            public int TemperatureDisplayDecimalPlace { get { return 0; } }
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
