/*
 * Answers whether the wrapped analyzer supports a named feature by running a version-number test
 * from a fixed table against the MxAnalyzer given at construction. HasCapability checks one name,
 * while Features and ToString run every test, so each read reflects the analyzer's VersionNumber
 * at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    public class Capabilities
    {
        MxAnalyzer mxa;

        public Capabilities(MxAnalyzer mxa)
        {
            this.mxa = mxa;
        }

        Dictionary<string, Func<MxAnalyzer, bool>> map = new Dictionary<string, Func<MxAnalyzer, bool>>() {
            { "Trains", b => b.VersionNumber == 4.3 || b.VersionNumber >= 5.1 },
            { "Result.PgmVal", c=> c.VersionNumber >= 4.2 },
            { "SupportsIOStartup", d => ((d.VersionNumber >= 4.3
                          && d.VersionNumber < 5.0) || d.VersionNumber >= 5.1) }
        };

        public bool HasCapability(string name)
        {
            // An unknown name returns false instead of throwing; for example, version 5.0 fails
            // both "Trains" (neither 4.3 nor at least 5.1) and "SupportsIOStartup".
            return map.ContainsKey(name) && map[name](mxa);
        }

        public Feature[] Features
        {
            get
            {
                return map.Select(x => new Feature { Name = x.Key, Available = x.Value(mxa) }).ToArray();
            }
        }

        public override string ToString()
        {
            return Features.Select(a => string.Format("{0}=>{1}", a.Name, a.Available)).StrJoin("\n");
        }
    }

    public class Feature
    {
        public string Name { get; set; }
        public bool Available { get; set; }
    }

}
