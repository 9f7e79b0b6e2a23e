/*
 * Runs the data logger as a Windows service: OnStart creates a DataLoggerServiceHandler and keeps
 * it in _dataLoggerService, while OnStop and OnShutdown both go through StopService to dispose it.
 * Every start and stop step is logged through CS3Trace, and errors during start are logged before
 * they are rethrown.
 */
using System;
using System.ServiceProcess;
using Siemens.MelveTra.GC.Network.DataLogger;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Network.AnalyzerStatusService
{
    public class GasChromPortalDataLoggerService : ServiceBase
    {
        DataLoggerServiceHandler _dataLoggerService = null;

        private System.ComponentModel.IContainer components = null;

        public GasChromPortalDataLoggerService()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            var trace = this.CS3Trace();

            try
            {
                trace.InfoHigh(Msg => "Starting DataLoggerServiceHandler");

                _dataLoggerService = new DataLoggerServiceHandler();

                // If the newly created handler reports IsRunning as false, start is aborted with a
                // UserMessageException that the catch below logs and rethrows.
                if (!_dataLoggerService.IsRunning)
                {
                    trace.Error(Msg => "Start aborted - found an already running data logger.");
                    throw new UserMessageException("Start aborted - found an already running data logger.");
                }
            }
            catch (Exception ex)
            {
                // The exception is rethrown after logging so ServiceBase sees the start fail
                // instead of reporting the service as running.
                trace.LogException(ex);
                throw;
            }
        }
        
        protected override void OnStop()
        {
            base.OnStop();

            var trace = this.CS3Trace();
            trace.Info(Msg => "Stopping ...");

            StopService(trace);

            this.CS3Trace().InfoHigh(Msg => "Stopped.");
        }

        protected override void OnShutdown()
        {
            base.OnShutdown();

            var trace = this.CS3Trace();
            trace.Info(Msg => "Shutdown ...");

            StopService(trace);

            this.CS3Trace().InfoHigh(Msg => "Stopped.");
        }

        private void StopService(CS3Trace trace)
        {
            // Nulling the field after Dispose means a later stop or shutdown logs "nothing to
            // stop" instead of disposing the handler a second time.
            if (_dataLoggerService != null)
            {
                trace.Info(Msg => "... about to stop running DataLoggerServiceHandler.");
                _dataLoggerService.Dispose();
                _dataLoggerService = null;
            }
            else
                trace.Info(Msg => "... nothing to stop.");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This name must match the ServiceName set in ProjectInstaller, or the installed service
        /// entry will not correspond to this service.
        /// </summary>
        private void InitializeComponent()
        {
            this.ServiceName = "GasChromPortalDataLoggerService";
        }
    }
}
