using System;
using System.Collections.Generic;
using System.Windows.Data;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Globalization;

namespace UiCommon.Converters
{
    /// <summary>
    /// Convert between Enum and String.
    /// </summary>
    public class EnumValueStringConverter : IValueConverter
    {
        //	When convert, if parameter != null and is a enum type, then follow MSDN Q320272
        //		to return a list of the enum value and string. That can be bound to UI control and 
        //		wanted to index instead of enum value.
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object result = null;
            
            if (value != null)
            {
                Type parameterType = parameter as Type;
                Type valueType = value as Type;

                // If the parameter names an enum type and the target is IEnumerable, the whole
                // value/text list is returned whatever the value is. This lets a list control bind
                // by index.
                if (parameterType != null && parameterType.IsEnum && targetType.Equals(typeof(System.Collections.IEnumerable)))
                {
                    //	value can be Enum type at this time.
                    result = EnumValueStringConversion.EnumTypeToStringList(parameterType);
                }
                else if (valueType != null && valueType.IsEnum && targetType.Equals(typeof(System.Collections.IEnumerable)))
                {
                    //	If value is enum type, then even targetType is string, just return the list of 
                    //		enum value and string.
                    if (targetType.Equals(typeof(System.Collections.IEnumerable)))
                    {
                        result = EnumValueStringConversion.EnumTypeToStringList(valueType);
                    }
                }
                else if (value.GetType().IsEnum)
                {
                    //	If is parameter type but not the required. then the value has to be enum type.
                    //		and returns string that enum value text.
                    result = EnumValueStringConversion.EnumValueToString(value);
                }
                
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object result = null;

            //	value has to be the string of enum text.
            Type valueType = value != null ? value.GetType() : null;
            // Only a string can be turned back, and only into an enum target. Anything else gives
            // null.
            if (valueType != null && valueType.Equals(typeof(string)) && targetType.IsEnum)
            {
                result = EnumValueStringConversion.StringToEnumValue(value.ToString(), targetType);
            }

            return result;
        }
    }
}
