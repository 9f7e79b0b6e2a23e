/*
 * Carries a serial-number string, an application id and a span in days as settable properties, and
 * declares LatestCycles with a list of CycleData as its result type.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;

namespace Siemens.MelveTra.GC.Reporting
{
    public class LoggedData
    {
        public string SNO { get; set; }
        public int AppId { get; set; }
        public int SpanDays { get; set; }

        public List<CycleData> LatestCycles()
        {
            return null;
        }
    }
}
