using System;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;
using System.Transactions;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Network.DataLogger
{
    /// <summary>
    /// What the Windows service (029) and the interactive host (014) start: it hosts
    /// DataLoggerService on the endpoints of the program's configuration and, once the host is
    /// open, starts the data logger. A data logger already serving those endpoints keeps them, so
    /// this one does not start and IsRunning stays false.
    /// </summary>
    public class DataLoggerServiceHandler : IDisposable
    {
        private ServiceHost host;

        public bool IsRunning { get; private set; }

        public DataLoggerServiceHandler()
        {
            var trace = this.CS3Trace();
            host = new ServiceHost(typeof(DataLoggerService));
            // The contracts share one address and so one listener, which Mono's host builds only
            // for endpoints of one binding instance.
            foreach (var endpoints in host.Description.Endpoints.GroupBy(ep => ep.ListenUri))
                foreach (var ep in endpoints)
                    ep.Binding = endpoints.First().Binding;
            try
            {
                host.Open();
            }
            catch (Exception ex) when (ex is AddressAlreadyInUseException || (ex as SocketException)?.SocketErrorCode == SocketError.AddressAlreadyInUse)
            {
                trace.Warn(Msg => "Another data logger already serves the endpoints.", Error => ex.Message);
                host.Abort();
                host = null;
                return;
            }
            finally
            {
                // Mono's host leaves the transaction scope of its transaction-flow listener open
                // on the thread that opened it, where the archives' connections would enlist.
                Transaction.Current = null;
            }
            DataLogger.Instance.StartObserving();
            IsRunning = true;
            trace.InfoHigh(Endpoints => host.Description.Endpoints.Select(ep => ep.Address.Uri).Distinct().join());
        }

        public void Dispose()
        {
            if (IsRunning)
                DataLogger.Instance.StopObserving();
            IsRunning = false;
            if (host != null)
            {
                try
                {
                    host.Close();
                }
                catch (Exception)
                {
                    host.Abort();
                }
                host = null;
            }
        }
    }
}
