/*
 * Editable list of an analyzer's stat-mon rules. GetStatmonRule fetches it through the data
 * portal, and Child_Fetch queries the rules with an empty criteria object and wraps each DTO as a
 * child. AddItem appends a new rule numbered one past the highest existing RuleNumber.
 */
using System;
using System.Linq;
using Csla;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcStatmonRuleList : GcBusinessListBase<GcStatmonRuleList, GcStatmonRule>
    {
        private GcStatmonRuleList()
        {
            /* require use of factory method */
        }

        internal static GcStatmonRuleList GetStatmonRule(GcAnalyzer gcAnalyzer)
        {
            return DataPortal.FetchChild<GcStatmonRuleList>(new object[] { gcAnalyzer });
        }

        public GcStatmonRule AddItem()
        {
            // Example: rule numbers 1, 2 and 5 give 6, so gaps are not reused; an empty list
            // starts at 1.
            int nxtId = 1;
            if (Count > 0)
            {
                nxtId = this.Max(p => p.RuleNumber) + 1;
            }

            var item = GcStatmonRule.CreateStatmonRule(ParentAnalyzer, nxtId);
            this.Add(item);
            return item;
        }

        private void Child_Fetch(GcAnalyzer analyzer)
        {
            IDtoGcStatmonRuleAccessor accessor = (IDtoGcStatmonRuleAccessor)Lookup.CreateObject(typeof(IDtoGcStatmonRuleAccessor), analyzer.Implementation);
            accessor.SetConnection(analyzer.GetConnection());

            var criteria = new DtoGcStatmonRuleCriteria();
            var elements = accessor.QueryList(criteria);

            // List-change events are suspended while the fetched rules are added, so bound
            // consumers are not notified per item, and they are switched back on afterwards.
            this.RaiseListChangedEvents = false;
            foreach (IDtoGcStatmonRule elem in elements)
            {
                var elemObject = GcStatmonRule.BuildStatmonRule(analyzer, elem);
                this.Add(elemObject);
            }

            this.RaiseListChangedEvents = true;
        }
    }
}
