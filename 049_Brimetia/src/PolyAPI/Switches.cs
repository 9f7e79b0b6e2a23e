using System.Diagnostics;

namespace Brimetia.PolyAPI
{
    /// <summary>
    /// Trace switches of the client, set in the application configuration file
    /// (system.diagnostics/switches): PolyMethods traces provider method calls, PolyData the
    /// message contents and PolyProtocol the messages sent and received.
    /// </summary>
    public static class Switches
    {
        public static readonly BooleanSwitch Methods = new BooleanSwitch("PolyMethods", "Trace provider method calls");
        public static readonly TraceSwitch Data = new TraceSwitch("PolyData", "Trace message data");
        public static readonly TraceSwitch Protocol = new TraceSwitch("PolyProtocol", "Trace protocol messages");
    }
}
