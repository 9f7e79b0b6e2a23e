/*
 * Editable child business object for one stat-mon rule of an analyzer. The data portal builds it
 * either from a DTO (BuildStatmonRule, then Child_Fetch) or as a fresh rule (CreateStatmonRule,
 * then Child_Create). Factor1 is kept in two registered properties, a nullable double and a
 * string, and each setter writes both. The validation rules require a non-zero Id, a non-zero
 * AlarmId whenever ApplicationId is set, and a Factor1 string that converts to double or is empty.
 * Insert, update and delete each go through a fresh accessor from GetAccessor, built from the
 * parent analyzer's implementation and connection.
 */
using System;
using System.ComponentModel;
using Csla;
using Csla.Validation;
using System.Linq;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcStatmonRule : GcBusinessBase<GcStatmonRule>, IDtoGcStatmonRule, IHasIdentificationTag
    {
        static PropertyInfo<int> idProperty = RegisterProperty<int>(p => p.Id);
        static PropertyInfo<int> ruleNumberProperty = RegisterProperty<int>(p => p.RuleNumber);
        static PropertyInfo<RuleType> ruleTypeProperty = RegisterProperty<RuleType>(p => p.RuleType);
        static PropertyInfo<string> factor1Property__ = RegisterProperty<string>(p => p.Factor1__);
        static PropertyInfo<double?> factor1Property = RegisterProperty<double?>(p => p.Factor1);
        static PropertyInfo<int?> ApplicationIdProperty = RegisterProperty<int?>(p => p.ApplicationId);
        static PropertyInfo<int?> AlarmIdProperty = RegisterProperty<int?>(p => p.AlarmId);

        public String IdentificationTag
        {
            // Example: an analyzer tag "A", Id 1 and RuleNumber 3 give "A:GcStatmonRule-1-3".
            get { return String.Format("{0}:GcStatmonRule-{1}-{2}", this.ParentAnalyzer.IdentificationTag, this.Id, this.RuleNumber); }
        }

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            ValidationRules.AddRule(
                new RuleHandler<GcStatmonRule, RuleArgs>((obj, args) => {
                    // Id 0 is the default of an unloaded int, so this catches a rule whose Id was
                    // never set; Child_Create loads 1, so a new rule passes.
                    if (obj.Id == 0) { return false;}
                    return true; }),
                new RuleArgs(idProperty) { Description = "StatMon Id must be set", Severity = RuleSeverity.Error });

            ValidationRules.AddRule(
                new RuleHandler<GcStatmonRule, RuleArgs>((obj, args) =>
                {
                    // Fails only when ApplicationId has a value and AlarmId is null or 0. Example:
                    // ApplicationId 5 with AlarmId 0 fails, ApplicationId 5 with AlarmId 2 passes,
                    // and a null ApplicationId passes with any AlarmId.
                    if (obj.ApplicationId != null && !(obj.AlarmId != null && obj.AlarmId != 0))
                    {
                        return false;
                    }
                    return true;
                }),
                new RuleArgs(AlarmIdProperty) { Description = "AlarmHandler Id must be set", Severity = RuleSeverity.Error });


            ValidationRules.AddRule(//allow empty string. Factor1 will be set to null when "" 
                new RuleHandler<GcStatmonRule, RuleArgs>((obj, args) =>
                    {
                        // The Factor1__ setter stores the text exactly as given, so this rule is
                        // what reports text that does not convert.
                        bool isValid = obj.Factor1__.IsConvertable<double?>();
                        return isValid;
                    }),
                new RuleArgs(factor1Property__) { Description = "Factor1 must be double or empty", Severity = RuleSeverity.Error });
        }

        #region Properties
        public Int32 Id
        {
            get { return GetProperty(idProperty); }
            set { SetProperty(idProperty, value); }
        }

        public Int32 RuleNumber
        {
            get { return GetProperty(ruleNumberProperty); }
            set { SetProperty(ruleNumberProperty, value); }
        }

        public RuleType RuleType
        {
            get { return GetProperty(ruleTypeProperty); }
            set { SetProperty(ruleTypeProperty, value); }
        }

        public string Factor1__
        {
            get { return GetProperty(factor1Property__); }
            set
            {
                SetProperty(factor1Property__, value);
                // The numeric property is derived from the text with null as the fallback
                // argument, so both representations change together; writing only one would let
                // them drift apart.
                SetProperty(factor1Property, value.Convert<double?>(null));
            }
        }

        [GcTestProp("0.000", "9.000")]
        public double? Factor1
        {
            get { return GetProperty(factor1Property); }
            set
            {
                SetProperty(factor1Property, value);
                // Mirrors the Factor1__ setter: the string form is regenerated from the number so
                // that the string rule checks the current value.
                SetProperty(factor1Property__, value.ToStr());
            }
        }

        public int? ApplicationId
        {
            get { return GetProperty(ApplicationIdProperty); }
            set
            {
                SetProperty(ApplicationIdProperty, value);
                // The cross-field AlarmId rule is attached to AlarmIdProperty, so without this
                // re-check a change to ApplicationId alone would leave that rule's result stale.
                CheckValidationRules();
            }
        }

        public int? AlarmId
        {
            get { return GetProperty(AlarmIdProperty); }
            set
            {
                SetProperty(AlarmIdProperty, value);
                CheckValidationRules();
            }
        }
        #endregion

        private GcStatmonRule()
        { /* require use of factory methods */ }
        internal static GcStatmonRule BuildStatmonRule(GcAnalyzer analyzer, IDtoGcStatmonRule elem)
        {
            return DataPortal.FetchChild<GcStatmonRule>(analyzer, elem);
        }
        internal static GcStatmonRule CreateStatmonRule(GcAnalyzer analyzer, int nextRuleId)
        {
            return DataPortal.CreateChild<GcStatmonRule>(analyzer, nextRuleId);
        }

        protected void Child_Create(GcAnalyzer analyzer, int ruleId)
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");
            ParentAnalyzer = analyzer;
            // Marks the rule as a child, so it is saved through its parent list rather than on its
            // own.
            MarkAsChild();
            // A new rule gets Id 1 and the RuleNumber chosen by the list. Its type starts as
            // RuleType.NULL, and Factor1, ApplicationId and AlarmId start null.
            this.LoadProperty(idProperty, 1);
            this.LoadProperty(ruleNumberProperty, ruleId);
            this.LoadProperty(ruleTypeProperty, RuleType.NULL);
            this.LoadProperty(factor1Property, (double?)null);
            this.LoadProperty(ApplicationIdProperty, (int?)null);
            this.LoadProperty(AlarmIdProperty, (int?)null);
            trace.Debug(msg => "End");
        }
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcStatmonRule dto)
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");
            ParentAnalyzer = analyzer;
            MarkAsChild();
            this.LoadProperty(idProperty, dto.Id);
            this.LoadProperty(ruleNumberProperty, dto.RuleNumber);
            this.LoadProperty(ruleTypeProperty, dto.RuleType);
            this.LoadProperty(factor1Property, dto.Factor1);
            // Both Factor1 representations are loaded from the DTO so that the string rule
            // validates the stored value.
            this.LoadProperty(factor1Property__, dto.Factor1.ToStr());
            this.LoadProperty(ApplicationIdProperty, dto.ApplicationId);
            this.LoadProperty(AlarmIdProperty, dto.AlarmId);
            trace.Debug(msg => "End");
        }
        protected void Child_Update()
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");
            var accessor = GetAccessor();
            // The rule itself implements IDtoGcStatmonRule, so it is handed to the accessor
            // directly.
            accessor.UpdateObject(this);
            trace.Debug(msg => "End");
        }

        protected void Child_Insert()
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");
            var accessor = GetAccessor();
            accessor.InsertObject(this);
            trace.Debug(msg => "End");
        }

        protected void Child_DeleteSelf()
        {
            var trace = this.CS3Trace();
            trace.Debug(msg => "Begin");
            var accessor = GetAccessor();
            accessor.DeleteObject(this);
            trace.Debug(msg => "End");
        }

        IDtoGcStatmonRuleAccessor GetAccessor()
        {
            // A new accessor is created for every save call and bound to the analyzer's current
            // connection. ParentAnalyzer must therefore be set; both Child_Create and Child_Fetch
            // set it.
            var accessor = (IDtoGcStatmonRuleAccessor)Lookup.CreateObject(typeof(IDtoGcStatmonRuleAccessor), ParentAnalyzer.Implementation);
            accessor.SetConnection(ParentAnalyzer.GetConnection());
            return accessor;
        }
    }
}
