/*
 * Wraps an analyzer connection with its configuration and a liveness timestamp. A subscription
 * counts as expired after AnalyzerRecoveryInMinutes pass without a TriggerAlive call. ToString
 * builds a fixed-width status line from the connection state and the remaining time.
 */
using System;

using Siemens.MelveTra.GC.DataAccess.Maxum;
using Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess;

namespace Siemens.MelveTra.GC.Network.DataLogger
{
    using Contracts;

    class ObservedAnalyzerInfo
    {
        public MxAnalyzer Analyzer { get; set; }
        public AnalyzerConfig AnalyzerConfig { get; set; }

        public ObservedAnalyzerInfo()
        {
            // A new instance starts with a full recovery window.
            TriggerAlive();
        }

        public bool IsDaemon()
        {
            // Returns true once the remaining time is negative. For example, with a 10-minute
            // recovery window and a last TriggerAlive 12 minutes ago, the remaining time is −2
            // minutes.
            return RemainingSubscription.TotalMinutes < 0;
        }

        private DateTime AliveTimeStamp {get; set; }

        private TimeSpan RemainingSubscription
        {
            get
            {
                // The recovery window minus the time elapsed since AliveTimeStamp, using local
                // time.
                return TimeSpan.FromMinutes(DataLoggerConfiguration.DataLoggerConfig.AnalyzerRecoveryInMinutes) - (DateTime.Now - AliveTimeStamp);
            }
        }

        public void TriggerAlive()
        {
            AliveTimeStamp = DateTime.Now;
        }

        override public String ToString()
        {
            // When disconnected, the version and serial number show as "?". A connected analyzer's
            // serial number is shown in single quotes.
            var ana0 = String.Format("{0,-14} {1,-5} {2,-14}",
                                    AnalyzerConfig.IpAddress,
                                    Analyzer.IsConnected ? Analyzer.Version : "?",
                                    Analyzer.IsConnected ? "'" + Analyzer.SerialNumber + "'" : "?");
            // A null Analyzer.Error is shown as "Connected".
            return String.Format("{0,-38}=>{1,-30}  FullLog={2}, SubscriptionRemoval={3:hh\\:mm\\:ss}",
                                ana0,
                                Analyzer.Error ?? "Connected",
                                AnalyzerConfig.IsLoggingWithChromatograms,
                                RemainingSubscription
                                );
        }
    }

}
