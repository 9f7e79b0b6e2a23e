using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    /// <summary>
    /// Converts between enum values and their display texts: the member's Description attribute
    /// where it has one, else the member name.
    /// </summary>
    public static class EnumValueStringConversion
    {
        public static string EnumValueToString(object value)
        {
            string name = value.ToString();
            FieldInfo field = value.GetType().GetField(name);
            if (field != null)
            {
                var description = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
                if (description != null)
                {
                    return description.Description;
                }
            }
            return name;
        }

        /// <summary>
        /// The texts of all members, in the order of Enum.GetValues.
        /// </summary>
        public static List<string> EnumTypeToStringList(Type enumType)
        {
            var texts = new List<string>();
            foreach (object value in Enum.GetValues(enumType))
            {
                texts.Add(EnumValueToString(value));
            }
            return texts;
        }

        /// <summary>
        /// All members, in the same order as EnumTypeToStringList.
        /// </summary>
        public static List<object> EnumTypeToValueList(Type enumType)
        {
            var values = new List<object>();
            foreach (object value in Enum.GetValues(enumType))
            {
                values.Add(value);
            }
            return values;
        }

        /// <summary>
        /// The member whose text is the given text, or null when none is.
        /// </summary>
        public static object StringToEnumValue(string text, Type enumType)
        {
            foreach (object value in Enum.GetValues(enumType))
            {
                if (EnumValueToString(value) == text)
                {
                    return value;
                }
            }
            return null;
        }
    }
}
