/*
 * Static validation rules in the CSLA rule-handler shape, each reading the named property by
 * reflection through Utilities.CallByName. The two nullable rules let a null value pass and hand a
 * present value to the matching CSLA integer rule with the same arguments, while NotNull fails any
 * null value as an error.
 */
using System;
using Csla.Validation;
using Csla;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.Model
{
    public static class GcCommonRules
    {
        public static bool NullableIntegerMinValue(object target, RuleArgs e)
        {
            int? value = (int?)Utilities.CallByName(target, e.PropertyName, CallType.Get);
            if (value.HasValue)
            {
                return CommonRules.IntegerMinValue(target, e);
            }
            else
            {
                // A null value counts as valid, so an unset optional field never trips the bound.
                return true;
            }
        }

        public static bool NullableIntegerMaxValue(object target, RuleArgs e)
        {
            int? value = (int?)Utilities.CallByName(target, e.PropertyName, CallType.Get);
            if (value.HasValue)
            {
                return CommonRules.IntegerMaxValue(target, e);
            }
            else
            {
                return true;
            }
        }

        public static bool NotNull(object target, RuleArgs e)
        {
            object value = Utilities.CallByName(target, e.PropertyName, CallType.Get);
            if (value != null)
            {
                return true;
            }

            // Only the failure path raises severity to Error and fills the description, so a
            // passing check leaves e untouched.
            e.Severity = RuleSeverity.Error;
            e.Description = MessageBuilder.BuildMessage("steValidation_Hardware_IdMustBeUnique", "Property {0} should not be null", e.PropertyName);
            return false ;
        }     
    }
}
