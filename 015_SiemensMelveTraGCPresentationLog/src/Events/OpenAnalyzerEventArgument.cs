/*
 * Holds the analyzer info published with OpenAnalyzerEvent. The info is set in the constructor and
 * can only be changed inside the class.
 */
using Siemens.MelveTra.GC.Model;

namespace Siemens.MelveTra.GC.PresentationLogic.Events
{
    public class OpenAnalyzerEventArgument
    {
        public GcAnalyzerInfo AnalyzerInfo { get; private set; }

        public OpenAnalyzerEventArgument(GcAnalyzerInfo info)
        {
            AnalyzerInfo = info;
        }
    }
}
