/*
 * Carries to StatusUpdateReceived subscribers the address of the analyzer whose update arrived.
 */
using System;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Network.AnalyzerStatusInterface
{
    public class StatusUpdateReceivedEventArgs : EventArgs
    {
        public AdhAwareAddress Address { get; set; }
    }
}
