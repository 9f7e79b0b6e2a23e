/*
 * Supplies analyzer capabilities by always building a Maxum41Capabilities from the network
 * analyzer type; the dbVersion argument plays no part in the result.
 */
using Siemens.MelveTra.GC.BusinessLogic.Interfaces.Capabilities;
using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    class AnalyzerCapabilitiesAccessor : IAnalyzerCapabilitiesAccessor
    {
        public IAnalyzerCapabilities GetAnalyzerCapabilities(Network.AnalyzerStatusInterface.NetworkAnalyzerType type, string dbVersion)
        {
            return new Maxum41Capabilities(type);
        }
    }
}
