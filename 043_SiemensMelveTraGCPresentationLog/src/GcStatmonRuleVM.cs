/*
 * Wraps a statmon rule model for data binding and turns its nullable integer ids into pick-list
 * friendly values. The pick lists come from the model's parent analyzer: statmon config ids,
 * application ids as strings with a leading blank entry, and the alarm codes of the selected
 * application. Setting ApplicationId parses the text and then resets AlarmId to the first alarm
 * code of that application. It then announces both changes, so bound alarm lists refresh in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class GcStatmonRuleVM : EntityViewModel<Siemens.MelveTra.GC.Model.GcStatmonRule>
    {
        public Siemens.MelveTra.GC.BusinessLogic.Interfaces.RuleType RuleType
        {
            get { return base.Model.RuleType; }
            set { base.Model.RuleType = value; }
        }

        /// <summary>
        /// Gives null for any text that int.TryParse rejects: "12" gives 12, while "" or "abc" give
        /// null.
        /// </summary>
        public int? TryParseNullable(string val)
        {
            int outValue;
            return int.TryParse(val, out outValue) ? (int?)outValue : null;
        }

        public string ApplicationId
        {
            // A null id shows as an empty string, which matches the blank first entry of
            // ApplicationIds.
            get { return base.Model.ApplicationId != null ? base.Model.ApplicationId.ToString() : String.Empty; }
            set 
            {
                base.Model.ApplicationId = TryParseNullable(value); 
                // This must run after the id is stored, because AlarmHandlerIds reads it. With no
                // application the list is empty and AlarmId becomes null.
                base.Model.AlarmId = AlarmHandlerIds.FirstOrDefault();
                this.RaisePropertyChanged("AlarmId");
                this.RaisePropertyChanged("AlarmHandlerIds");
            }
        }

        public List<int> StatmonConfigIds
        {
            get
            {
                return Model.ParentAnalyzer.StatMonConfigList.Select(smc => smc.Id).OrderBy(i => i).ToList();
            }
        }

        public List<string> ApplicationIds
        {
            get
            {
                var applicationIdList = Model.ParentAnalyzer.ApplicationInfoList.Select(ai => ai.Id).OrderBy(i => i).ToList();
                var res = applicationIdList.Select(i => i.ToString()).ToList();
                // The blank entry at index 0 lets the user pick "no application", which the setter
                // parses to null.
                res.Insert(0, String.Empty);
                return res;
            }
        }

        public List<int?> AlarmHandlerIds
        {
            get
            {
                // Without an application there are no alarm handlers to offer.
                if (base.Model.ApplicationId == null)
                    return new List<int?>();
                // Codes are sorted ascending and cast to int?, so FirstOrDefault in the
                // ApplicationId setter yields the lowest code, or null when the list is empty.
                return Model.ParentAnalyzer.GetApplicationById(base.Model.ApplicationId.Value).AlarmHandlerList.Select(ah => ah.AlarmCode).OrderBy(i => i).Cast<int?>().ToList();
            }
        }
    }
}
