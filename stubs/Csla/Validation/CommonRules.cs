// Replacement for the CSLA .NET 3.x framework (not served here): the common rules the model adds
// (integer bounds and maximum string length) with their arguments.
using System;
using Csla.Core;

namespace Csla.Validation
{
    public static class CommonRules
    {
        /// <summary>The property, read as an int, must not be below the arguments' MinValue.</summary>
        public static bool IntegerMinValue(object target, RuleArgs e)
        {
            int min = ((IntegerMinValueRuleArgs)e).MinValue;
            int value = Convert.ToInt32(Utilities.CallByName(target, e.PropertyName, CallType.Get));
            if (value < min)
            {
                e.Description = string.Format("{0} can not be less than {1}", e.PropertyFriendlyName, min);
                return false;
            }
            return true;
        }

        /// <summary>The property, read as an int, must not be above the arguments' MaxValue.</summary>
        public static bool IntegerMaxValue(object target, RuleArgs e)
        {
            int max = ((IntegerMaxValueRuleArgs)e).MaxValue;
            int value = Convert.ToInt32(Utilities.CallByName(target, e.PropertyName, CallType.Get));
            if (value > max)
            {
                e.Description = string.Format("{0} can not exceed {1}", e.PropertyFriendlyName, max);
                return false;
            }
            return true;
        }

        /// <summary>The property, read as a string, must not be longer than the arguments' MaxLength.</summary>
        public static bool StringMaxLength(object target, RuleArgs e)
        {
            int max = ((MaxLengthRuleArgs)e).MaxLength;
            object value = Utilities.CallByName(target, e.PropertyName, CallType.Get);
            if (value != null && value.ToString().Length > max)
            {
                e.Description = string.Format("{0} can not exceed {1} characters", e.PropertyFriendlyName, max);
                return false;
            }
            return true;
        }

        public class IntegerMinValueRuleArgs : RuleArgs
        {
            public IntegerMinValueRuleArgs(IPropertyInfo propertyInfo, int minValue)
                : base(propertyInfo)
            {
                this.MinValue = minValue;
            }

            public int MinValue { get; private set; }

            public override string ToString()
            {
                return base.ToString() + "?minValue=" + this.MinValue;
            }
        }

        public class IntegerMaxValueRuleArgs : RuleArgs
        {
            public IntegerMaxValueRuleArgs(IPropertyInfo propertyInfo, int maxValue)
                : base(propertyInfo)
            {
                this.MaxValue = maxValue;
            }

            public int MaxValue { get; private set; }

            public override string ToString()
            {
                return base.ToString() + "?maxValue=" + this.MaxValue;
            }
        }

        public class MaxLengthRuleArgs : RuleArgs
        {
            public MaxLengthRuleArgs(IPropertyInfo propertyInfo, int maxLength)
                : base(propertyInfo)
            {
                this.MaxLength = maxLength;
            }

            public int MaxLength { get; private set; }

            public override string ToString()
            {
                return base.ToString() + "?maxLength=" + this.MaxLength;
            }
        }
    }
}
