/*
 * Loads a read-only snapshot of the stat-mon results for one analyzer. The factory goes through
 * the CSLA data portal, which invokes Child_Fetch. Child_Fetch resolves an accessor for the
 * analyzer's implementation, queries with an empty criteria object, wraps each DTO as a
 * GcStatMonResult and records the UTC time of the load.
 */
using System;
using Csla;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcStatMonResultList : GcReadOnlyListBase<GcStatMonResultList, GcStatMonResult>
    {
        private GcAnalyzer _analyzer;
        /// <summary>
        /// Stays at DateTime.MinValue until a fetch completes, so callers can tell a list that was
        /// never loaded from one that was.
        /// </summary>
        private DateTime _refreshTimestamp = DateTime.MinValue;

        public override GcAnalyzer ParentAnalyzer
        {
            get
            {
                return _analyzer;
            }
        }

        public DateTime RefreshTimestamp
        {
            get { return _refreshTimestamp; }
        }
        private GcStatMonResultList()
        {
            /* require use of factory method */
        }

        public static GcStatMonResultList GetStatMonResult(GcAnalyzer gcAnalyzer)
        {
            // The analyzer is passed inside an object array so that the data portal can match
            // Child_Fetch(GcAnalyzer).
            return DataPortal.FetchChild<GcStatMonResultList>(new object[] { gcAnalyzer });
        }
        private void Child_Fetch(GcAnalyzer analyzer)
        {
            _analyzer = analyzer;
            IDtoGcStatMonResultAccessor accessor = (IDtoGcStatMonResultAccessor)Lookup.CreateObject(typeof(IDtoGcStatMonResultAccessor), analyzer.Implementation);
            accessor.SetConnection(analyzer.GetConnection());

            var criteria = new DtoGcStatMonResultCriteria();
            var elements = accessor.QueryList(criteria);

            // Notifications are suspended for the bulk load so bound consumers are not notified
            // once per added item.
            this.RaiseListChangedEvents = false;
            foreach (IDtoGcStatMonResult elem in elements)
            {
                var statmonResult = GcStatMonResult.BuildStatMonResult(analyzer, elem);
                // The read-only flag is lifted only around each Add, because the read-only base
                // list refuses additions while the flag is set.
                this.IsReadOnly = false;
                this.Add(statmonResult);
                this.IsReadOnly = true;
            }
            this.RaiseListChangedEvents = true;
            // Stamped only after the loop, so if the query or a build throws, the timestamp keeps
            // its previous value.
            _refreshTimestamp = DateTime.UtcNow;
        }
    }
}
