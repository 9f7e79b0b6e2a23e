/*
 * Supplies analyzer capabilities: every call returns a new Maxum45Capabilities object, whatever
 * analyzer type and database version string are passed in.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces.Capabilities;
using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;

namespace Siemens.MelveTra.GC.DataAccess.Maxum
{
    class AnalyzerCapabilitiesAccessor : IAnalyzerCapabilitiesAccessor
    {
        public IAnalyzerCapabilities GetAnalyzerCapabilities(NetworkAnalyzerType type, string dbVersion)
        {
            return new Maxum45Capabilities();
        }
    }
}
