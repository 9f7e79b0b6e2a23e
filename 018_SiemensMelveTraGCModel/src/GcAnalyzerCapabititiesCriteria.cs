/*
 * Holds three values that together describe one analyzer for capability lookups: an implementation
 * key, the network analyzer type and a database version, all fixed once the constructor runs.
 */
using System;
using Siemens.MelveTra.GC.Network.AnalyzerStatusInterface;

namespace Siemens.MelveTra.GC.Model
{
    public class GcAnalyzerCapabititiesCriteria
    {
        public string Implementation { get; private set; }
        public NetworkAnalyzerType Type { get; private set; }
        public string DbVersion { get; private set; }

        public GcAnalyzerCapabititiesCriteria(string implementation, NetworkAnalyzerType type, String dbversion)
        {
            Implementation = implementation;
            Type = type;
            DbVersion = dbversion;
        }
    }
}
