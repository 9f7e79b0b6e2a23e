/*
 * Wraps nullable doubles as display types for plain values and for temperatures; the two differ
 * only in their format, with four and two decimal places and group separators. Each converts
 * implicitly to and from double? and from a string parsed in the current culture, and a
 * TypeConverter builds one from text. A null value displays as an empty string.
 */
using System;
using System.Globalization;
using System.ComponentModel;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    [TypeConverter(typeof(DoubleUnitConverter))]
    public class DoubleUnit
    {
        /// <summary>
        /// Static and writable, so changing it alters the text of every DoubleUnit; for example,
        /// 1234.5 shows as "1,234.5000" under an en-US culture.
        /// </summary>
        public static string Format = "N4";  // like "F4"

        double? val;

        public DoubleUnit(double? d)
        {
            val = d;
        }

        public static implicit operator double?(DoubleUnit x)
        {
            // The wrapper itself must not be null here; only the wrapped value may be.
            return x.val;
        }

        public static implicit operator DoubleUnit(double? x)
        {
            return new DoubleUnit(x);
        }

        public static implicit operator DoubleUnit(string x)
        {
            // An empty or non-numeric string throws, so the empty text shown for null cannot be
            // parsed back.
            return new DoubleUnit(double.Parse(x, CultureInfo.CurrentCulture));
        }

        public override string ToString()
        {
            // Formats with the current culture, so separators follow the user's settings.
            return val != null ? (val.Value.ToString(Format)) : "";
        }
    }

    public class DoubleUnitConverter : TypeConverter
    {
        public override bool CanConvertFrom(
           ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string)
               || base.CanConvertFrom(context, sourceType);
        }
        public override object ConvertFrom(
              ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Uses the current culture and ignores the culture argument.
                return new DoubleUnit(double.Parse(value as string, CultureInfo.CurrentCulture));
            }
            else
            {
                return base.ConvertFrom(context, culture, value);
            }
        }
    }


    [TypeConverter(typeof(TempUnitConverter))]
    public class TempUnit
    {
        /// <summary>
        /// For example, 21.5 shows as "21.50".
        /// </summary>
        public static string Format = "N2";  // like "F2"

        double? val;

        public TempUnit(double? d)
        {
            val = d;
        }

        public static implicit operator double?(TempUnit x)
        {
            return x.val;
        }

        public static implicit operator TempUnit(double? x)
        {
            return new TempUnit(x);
        }

        public static implicit operator TempUnit(string x)
        {
            // Follows the same parsing rule as DoubleUnit: the text must be a number in the
            // current culture.
            return new TempUnit(double.Parse(x, CultureInfo.CurrentCulture));
        }

        public override string ToString()
        {
            return val != null ? (val.Value.ToString(Format)) : "";
        }
    }

    public class TempUnitConverter : TypeConverter
    {
        public override bool CanConvertFrom(
           ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string)
               || base.CanConvertFrom(context, sourceType);
        }
        public override object ConvertFrom(
              ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Parses in the current culture, whatever culture is passed in.
                TempUnit x = new TempUnit(double.Parse(value as string, CultureInfo.CurrentCulture));
                return x;
            }
            else
            {
                return base.ConvertFrom(context, culture, value);
            }
        }
    }
}
