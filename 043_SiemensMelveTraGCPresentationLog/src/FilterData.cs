/*
 * Holds an application and stream choice for testing cycle records. When both names are null, the
 * filter is off and accepts every record.
 */
using System.Reactive.Linq;

using Siemens.MelveTra.GC.Network.DataLogger.Contracts;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class FilterData
    {
        public string App { get; set; }
        public int AppId { get; set; }

        public string Stream { get; set; }
        public int StreamId { get; set; }

        // null filter
        public bool IsNullFilter
        {
            // Only the names decide the off state; the ids are not checked.
            get { return (App == null) & (Stream == null); }
        }


        public override string ToString()
        {
            return IsNullFilter
                ? "-- Off --"
                : string.Format("{0} --- {1}", App, Stream);
        }

        public bool Match(CycleData cd)
        {
            if (IsNullFilter) return true;

            // Once a name is set, a record matches only when both ids are equal, whatever the
            // names are.
            return (cd.ApplicationId == AppId) & (cd.StreamId == StreamId);
        }
    }
}
