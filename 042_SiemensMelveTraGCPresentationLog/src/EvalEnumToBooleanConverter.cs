/*
 * Turns an enum value into a bool or a Visibility by comparing it with an enum member given as the
 * converter parameter, and turns a checked state back into an enum. For flags enums the test is
 * whether any bits are shared; for other enums it is equality. ConvertBack can merge the
 * parameter's bits into an earlier value held in the protected backup field. Convert here sets
 * that field to null, so a base-class instance never merges bits.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;

using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.PresentationLogic.UiBase
{
    public class EvalEnumToBooleanConverter : IValueConverter
    {
        /// <summary>
        /// The last source value that was converted, which ConvertBack uses to combine flag bits.
        /// Null means there is nothing to combine with.
        /// </summary>
        protected object backup;

        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            OBJECT.CS3Trace(this);
            
            backup = null; // ensure not set in Convert

            object result = ConvertImpl(value, targetType, parameter, culture);

           
            return result;
        }

        protected object ConvertImpl(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object convertParam = null;
            // A string parameter is parsed as a member name of the bound value's enum type, and
            // comma-separated names such as "Read, Write" combine into one flags value. A
            // parameter of any other type is used only if it is a defined member of that enum
            // type.
            Type parameterType = parameter.GetType();
            if (parameterType == typeof(string))
            {
                string strParam = parameter as string;
                if (strParam != null)
                    convertParam = Enum.Parse(value.GetType(), strParam);
            }
            else if (Enum.IsDefined(value.GetType(), parameter))
            {
                convertParam = parameter;
            }

            // A parameter that is neither a name nor a defined member gives UnsetValue.
            if (convertParam == null)
                return System.Windows.DependencyProperty.UnsetValue;

            bool boolVal = false;

            if (IsFlagged(convertParam.GetType()))
            {
                // Casting through int needs an enum whose underlying type is int. The result is
                // true when any bit is shared: parameter Read|Write (3) against value Write (2)
                // gives 3 & 2 = 2, so true.
                boolVal = ((int)convertParam & (int)value) > 0;
            }
            else
            {
                boolVal = convertParam.Equals(value);
            }


            // For Visibility targets, false maps to Collapsed, which hides the element and frees
            // its space. Any other target type gets a boxed bool.
            if (targetType == typeof(Visibility))
            {
                if (boolVal)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }

            if (boolVal)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Looks for [Flags] on the enum type itself only, since inherit is false.
        /// </summary>
        private static bool IsFlagged(Type parameterType)
        {
            bool ret = false;

            object[] attributes =
                parameterType.GetCustomAttributes(typeof(FlagsAttribute), false);

            if (attributes.Length > 0)
            {
                ret = true;
            }

            return ret;
        }



       

        public virtual object ConvertBack(object value, Type targetType, object parameter,
           CultureInfo culture)
        {
            OBJECT.CS3Trace(this);
            
            return ConvertBackImpl(value, targetType, parameter, culture);
        }

        protected object ConvertBackImpl(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            try
            {
                if (parameter == null)
                {
                    return System.Windows.DependencyProperty.UnsetValue;
                }

                string toString = parameter.ToString();

                if (toString == null)
                {
                    return System.Windows.DependencyProperty.UnsetValue;
                }

                // The parameter text is parsed into the target enum. An unknown name, or a value
                // that isn't a bool, throws, and the catch below turns that into UnsetValue.
                object toEnum = Enum.Parse(targetType, toString);

                bool boolVal = (bool)value;

                // With no backup, checking returns the parameter's member and unchecking returns
                // Binding.DoNothing, so the source keeps its value.
                if (backup == null)
                {
                    // ensure no other value was converted
                    if (boolVal)
                        return toEnum;
                    else
                        return Binding.DoNothing;
                }

                if (backup.GetType() != targetType)
                    throw new NotSupportedException("expected backup to be of target type");


                int backupInt = (int)backup;
                int toEnumInt = (int)toEnum;

                // Checking ORs the bit in and unchecking XORs it. For example, backup 5 (0101)
                // with parameter 4 (0100) gives 1 (0001).
                if (boolVal)
                    backupInt |= toEnumInt;
                else
                    backupInt ^= toEnumInt;

                // Enum.Parse accepts the number as text, so the merged value becomes an enum value
                // even when it names no single member.
                return Enum.Parse(targetType, backupInt.ToString());
            }
            catch (Exception)
            {
                // Swallow exception

            }

            return System.Windows.DependencyProperty.UnsetValue;
        }
  
    }
}
