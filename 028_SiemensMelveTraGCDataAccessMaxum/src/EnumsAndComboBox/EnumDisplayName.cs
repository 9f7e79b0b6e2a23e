/*
 * Lets enum values appear under a friendly name: fields tagged with EnumDisplayNameAttribute use
 * that text, and other fields fall back to their enum name. EnumTypeConverter converts values to
 * and from these names, EnumEx offers the same lookup as an extension method, and
 * EnumValuesExtension supplies an enum's values from XAML.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Markup;

namespace EnumsAndComboBox
{
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumDisplayNameAttribute : System.Attribute
    {
        public string DisplayName { get; set; }

        // Constructor
        public EnumDisplayNameAttribute(string displayName)
        {
            DisplayName = displayName;
        }
    }

    public class EnumTypeConverter : EnumConverter
    {
        // Member Data
        IEnumerable<EnumMapper> _mappings;

        // Constructor
        public EnumTypeConverter(Type enumType)
            : base(enumType)
        {
            // The query is lazy, so the display names are read again through reflection each time
            // ConvertFrom enumerates it.
            _mappings = Enum.GetValues(enumType).Cast<object>()
                .Select(enumValue => new EnumMapper(enumValue, GetDisplayName(enumValue)));
        }

        public override object ConvertTo(
            ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Only enum values headed for a string get the display name; any other value or
            // target, including null, goes to the base EnumConverter.
            if (destinationType == typeof(string) && value != null)
            {
                var type = value.GetType();
                if (type.IsEnum)
                    return GetDisplayName(value);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(
            ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Matching ignores case using the given culture, so "Low" and "LOW" find the same
                // value; when nothing matches, the base parser is tried.
                var mapping = _mappings
                    .FirstOrDefault(mapping1 => string.Compare(mapping1.Description, (string)value, true, culture) == 0);
                if (mapping != null)
                    return mapping.Enum;
            }

            return base.ConvertFrom(context, culture, value);
        }

        public string GetDisplayName(object enumValue)
        {
            // Reads the attribute from the enum field whose name matches the value, without
            // searching inherited attributes.
            var attrs = EnumType.GetField(enumValue.ToString()).GetCustomAttributes(typeof(EnumDisplayNameAttribute), false);
            var val = attrs.FirstOrDefault() as EnumDisplayNameAttribute;
            if (val != null)
                return val.DisplayName;

            return Enum.GetName(EnumType, enumValue);
        }
    }

    public static class EnumEx
    {
        // Extension Methods
        public static string GetDisplayName(this Enum enumValue)
        {
            // A null reference yields this marker text instead of throwing.
            if (enumValue == null) return "<Null>";

            // Builds a new converter on every call, so each lookup repeats the reflection work.
            return new EnumTypeConverter(enumValue.GetType()).GetDisplayName(enumValue);
        }
    }

    public class EnumMapper
    {
        // Constructor
        public EnumMapper(object enumValue, string enumDescription)
        {
            Enum = enumValue;
            Description = enumDescription;
        }

        // Get
        public object Enum { get; private set; }
        public string Description { get; private set; }
    }

    [MarkupExtensionReturnType(typeof(object[]))]
    public class EnumValuesExtension : MarkupExtension
    {
        // Constructor
        public EnumValuesExtension()
        {
        }

        public EnumValuesExtension(Type enumType)
        {
            EnumType = enumType;
        }

        // Set
        [ConstructorArgument("enumType")]
        public Type EnumType { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // EnumType must be set, either as the constructor argument or as the property, before
            // XAML asks for the value.
            if (EnumType == null)
                throw new ArgumentException("The enum type is not set");

            // Returns the raw enum values as an array; no display name is applied here.
            return Enum.GetValues(EnumType);
        }
    }
}
