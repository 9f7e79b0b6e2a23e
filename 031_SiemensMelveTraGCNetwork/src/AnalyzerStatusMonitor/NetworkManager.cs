using System;
using System.Collections.Generic;
using System.Net;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;

namespace Siemens.MelveTra.GC.Network.AnalyzerStatusMonitor
{
    /// <summary>
    /// Keeps the analyzers found on the network: one PortListener on each IPv4 address of this
    /// machine feeds the status broadcasts in, and AddAnalzerManually checks one address through
    /// LowLevelCheck. Every added or updated analyzer is announced through OnAnalyzerListUpdate.
    /// </summary>
    internal class NetworkManager
    {
        List<PortListener> _listeners = new List<PortListener>();
        List<AnalyzerInfo> _analyzerList = new List<AnalyzerInfo>();

        public event EventHandler<AnalyzerListUpdateEvent> OnAnalyzerListUpdate;

        /// <summary>
        /// A snapshot of the list; the entries themselves are updated in place.
        /// </summary>
        public List<AnalyzerInfo> AnalyzerList
        {
            get { lock (_analyzerList) return new List<AnalyzerInfo>(_analyzerList); }
        }

        public void ScanForAnalyzers()
        {
            CS3Trace trace = this.CS3Trace();
            foreach (IPAddress address in NetworkAdapterManager.CollectAddresses())
            {
                PortListener listener = new PortListener(address);
                listener.OnAnalyzerFound += AnalyzerFound;
                listener.Start();
                _listeners.Add(listener);
                trace.Info(msg => "Scanning on " + address);
            }
        }

        public void StopScanning()
        {
            foreach (PortListener listener in _listeners)
                listener.Dispose();
            _listeners.Clear();
        }

        /// <summary>
        /// Pings the address and tries its database ports. An analyzer that does not answer is
        /// listed as NotAvailable; one that answers keeps what its broadcasts told.
        /// </summary>
        public void AddAnalzerManually(AdhAwareAddress address)
        {
            LowLevelCheck check = new LowLevelCheck(address);
            bool open = check.IsDefaultPortOpen;
            AnalyzerInfo known = Find(new AnalyzerInfo(address));
            NetworkAnalyzerStatus status = !open ? NetworkAnalyzerStatus.NotAvailable
                : (known != null && known.Status != NetworkAnalyzerStatus.NotAvailable ? known.Status : NetworkAnalyzerStatus.Unknown);
            if (known == null)
                AnalyzerFound(new AnalyzerInfo(address, string.Empty, string.Empty, NetworkAnalyzerType.Unknown, status, string.Empty));
            else
                AnalyzerFound(new AnalyzerInfo(address, known.Name, known.DBVersion, known.Type, status, known.SerialNumber));
        }

        AnalyzerInfo Find(AnalyzerInfo info)
        {
            lock (_analyzerList)
            {
                int index = _analyzerList.IndexOf(info);
                return index < 0 ? null : _analyzerList[index];
            }
        }

        /// <summary>
        /// A broadcast that could not be decoded comes with the address None and is dropped.
        /// </summary>
        void AnalyzerFound(AnalyzerInfo info)
        {
            if (AdhAwareAddress.None.Equals(info.IpAddress))
                return;
            lock (_analyzerList)
            {
                AnalyzerInfo known = Find(info);
                if (known == null)
                    _analyzerList.Add(info);
                else
                    known.UpdateWith(info);
            }
            EventHandler<AnalyzerListUpdateEvent> handler = OnAnalyzerListUpdate;
            if (handler != null)
                handler(this, new AnalyzerListUpdateEvent(info.IpAddress));
        }
    }
}
