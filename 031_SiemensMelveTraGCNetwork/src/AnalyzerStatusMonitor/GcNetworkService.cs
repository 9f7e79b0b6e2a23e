/*
 * Gives callers a view of the analyzers found on the GC network by wrapping one NetworkManager,
 * which the constructor subscribes to and starts scanning. Lookups read the manager's analyzer
 * list, and each list update from the manager is raised again as StatusUpdateReceived carrying the
 * analyzer's address. TriggerUpdate asks the manager to add a single analyzer on a thread-pool
 * thread. A lock-guarded set of pending address strings keeps one address from being queued twice
 * at once, and ProcessUpdate removes the entry when it finishes. Dispose stops the scan and drops
 * the manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;

namespace Siemens.MelveTra.GC.Network.AnalyzerStatusMonitor
{
    public class GcNetworkService : IGcNetworkService, IDisposable
    {
        #region Fields

        NetworkManager networkManager;
        /// <summary>
        /// Guards _waiting, which TriggerUpdate touches on the caller's thread and ProcessUpdate
        /// touches on a thread-pool thread.
        /// </summary>
        object _waitingLock = new object();
        /// <summary>
        /// Holds the address strings with an update queued or running; entries are compared as raw
        /// text, not as parsed addresses.
        /// </summary>
        SortedSet<string> _waiting = new SortedSet<string>();

        #endregion

        #region Constructors

        public GcNetworkService()
        {
            CS3Trace trace = this.CS3Trace();

            new EH(Logging.GetInstance());
            try
            {
                networkManager = new NetworkManager();
                // The handler is attached before ScanForAnalyzers starts, so updates raised by the
                // scan already reach it.
                networkManager.OnAnalyzerListUpdate += analyzerUpdateHandler;
                networkManager.ScanForAnalyzers();

            }
            catch (Exception e)
            {
                trace.LogException(e);
                throw;
            }
        }

        #endregion

        #region Properties

        private List<AnalyzerInfo> GetAnalyzerList()
        {
            CS3Trace trace = this.CS3Trace();
            trace.Info(msg => "Begin");

            trace.Info(msg => "End");

            return networkManager.AnalyzerList;
        }

        public List<AnalyzerInfo> AnalyzerList
        {
            get { return GetAnalyzerList(); }
        }

        #endregion

        #region Public methods

        public AnalyzerInfo GetAnalyzer(String address)
        {
            CS3Trace trace = this.CS3Trace();
            AnalyzerInfo alz5BaseInfo = null;
            try
            {
                AdhAwareAddress adhAdr;
                // An unparsable string and an address with no match both return null; matching
                // uses AdhAwareAddress.Equals on the parsed address, not AnalyzerInfo.Equals.
                if (AdhAwareAddress.TryParse(address, out adhAdr))
                    alz5BaseInfo = networkManager.AnalyzerList.FirstOrDefault(a => adhAdr.Equals(a.IpAddress));
            }
            catch (Exception e)
            {
                trace.LogException(e);
                throw;
            }
            return alz5BaseInfo;
        }

        #endregion

        #region Callback handling

        void analyzerUpdateHandler(Object sender, AnalyzerListUpdateEvent e)
        {
            CS3Trace trace = this.CS3Trace();
            // Only the address from the manager's event is passed on to subscribers.
            OnUpdateAvailable(e.Address);
        }

        #endregion

        #region Implement IDisposable

        public void Dispose()
        {
            EH e = new EH(CommonUtilities.Logging.GetInstance());
            // Scanning is stopped before the manager reference is cleared.
            networkManager.StopScanning();
            
            networkManager = null;
            e.Exit();
        }

        #endregion

        #region Event handler and callbacks

        /// <summary>
        /// Triggered when a status update occurs.
        /// </summary>
        public event EventHandler<StatusUpdateReceivedEventArgs> StatusUpdateReceived;

        /// <summary>
        /// Invokes the StatusUpdateReceived event and passes the event handler the Ip address.
        /// </summary>
        /// <param name="adhAwareAddress">The network address of interest.</param>
        private void OnUpdateAvailable(AdhAwareAddress adhAwareAddress)
        {
            EventHandler<StatusUpdateReceivedEventArgs> temp;
            // Copying the delegate first means a handler removed on another thread between the
            // null check and the call cannot cause a null invocation.
            temp = StatusUpdateReceived;
            if (temp != null)
                temp(this, new StatusUpdateReceivedEventArgs{ Address = adhAwareAddress });
        }

        /// <summary>
        /// Queues a status update of a SINGLE analyzer.  Will return if data is already queued for that analyzer.  Check back later for status - this is a separate thread so it may take a while - especially if it is an ADH unit.
        /// </summary>
        /// <param name="address">Analyzer's network address.</param>
        public void TriggerUpdate(String address)
        {
            // AddWaiting returns false when the same string is already pending, so a second call
            // for an analyzer still being processed only logs and returns.
            if (AddWaiting(address))
                ThreadPool.QueueUserWorkItem(ProcessUpdate, address);
            else
            {
                CS3Trace Trace = this.CS3Trace();
                Trace.Info(msg => address + " already waiting.");
            }
        }

        private bool AddWaiting(string address)
        {
            bool rslt;
            lock (_waitingLock)
            {
                // SortedSet.Add returns false for a duplicate, which makes the check and the
                // insert one step under the lock.
                rslt = _waiting.Add(address);
            }
            return rslt;
        }

        private void RemoveWaiting(string address)
        {
            lock (_waitingLock)
            {
                _waiting.Remove(address);
            }
        }

        private void ProcessUpdate(object argument)
        {
            var Trace = this.CS3Trace();
            string address = argument.ToString();

            try
            {
                // A string that fails to parse is logged as an error and never reaches the
                // manager.
                if (AdhAwareAddress.TryParse(address, out AdhAwareAddress ip))
                {
                    Trace.Info(ipAddress => ip.ToString());
                    networkManager.AddAnalzerManually(ip);
                }
                else
                    Trace.Error(msg => $"Invalid address passed into GcNetworkService.ProcessUpdate: {address}");
            }
            catch (Exception e)
            {
                Trace.LogExceptionInfo(e);

                // Don't rethrow, it'll kill the whole process.
            }
            finally
            {
                // Runs after success, invalid input and exceptions alike, so the address can be
                // queued again afterwards.
                RemoveWaiting(address);
            }
        }

        #endregion
    }
}
