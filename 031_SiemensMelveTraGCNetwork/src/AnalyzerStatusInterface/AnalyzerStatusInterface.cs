using System;
using System.Collections.Generic;
namespace Siemens.MelveTra.GC.Network.AnalyzerStatusInterface {
    /// <summary>
    /// Describes an analyzer's status
    /// </summary>
    public enum NetworkAnalyzerStatus : byte { OK = 0, Alarm = 1, Warning = 2, Unknown = 3, NotAvailable = 4 };
    /// <summary>
    /// Describes the different message types that the GC network can receive from 
    /// and possible other UDP clients
    /// </summary>
    public enum UDPMessageType : ushort {
        Undefined = 0,
        AdhBroadcast = 0x1,
        MaxumBroadcast = 0x02,
        AttGateway = 0x3,
        PortFwd = 0x04,
        Val512 = 0x200
    }
    /// <summary>
    /// 16-bit codes; 1 to 4 are forwarding steps, 5 to 8 are server negotiation.
    /// </summary>
    public enum PortForwardCode : ushort {
        Undefined = 0,
        ForwardRequest = 1,
        ForwardAcknowledge = 2,
        ForwardStop = 3,
        ForwardData = 4,

        ServerRequest = 0x0005,
        ServerDeny = 0x0006,
        ServerYield = 0x7,
        ServerSet = 0x8,
        Unknown256 = 0x100
    }
    
    /// <summary>
    /// Service contract for analyzer status; it is IDisposable so its listeners and timers can be
    /// released.
    /// </summary>
    public interface IGcNetworkService : IDisposable {
        /// <summary>
        /// Returns a snapshot of the currently known status of all analyzers.
        /// Use the event StatusUpdateReceived for updated info.
        /// </summary>

        List<AnalyzerInfo> AnalyzerList { get; }
        /// <summary>
        /// The address is passed as a string.
        /// </summary>
        AnalyzerInfo GetAnalyzer(string address);
        /// <summary>
        /// Returns nothing; results arrive through StatusUpdateReceived.
        /// </summary>
        void TriggerUpdate(string address);
        /// <summary>
        /// Gets fired when status updates have been received
        /// </summary>

        event EventHandler<StatusUpdateReceivedEventArgs> StatusUpdateReceived;

    } // IGcNetworkService
} // Siemens.MelveTra.GC.Network.AnalyzerStatusInterface
