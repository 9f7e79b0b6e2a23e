/*
 * Wraps a nullable DateTime so it can be serialized as a data contract, compared, and shown or
 * edited through a TypeConverter. Text parsed by the converter is stored in UTC, and the getters
 * hand back UTC or local time. A null value comes out as default(DateTime), as null, or as a null
 * string, depending on the member used.
 */
using System;
using System.Globalization;
using System.ComponentModel;

namespace Siemens.MelveTra.GC.DataAccess.Maxum.DataAccess
{
    [TypeConverter(typeof(DateTimeUnitConverter))]
    [System.Runtime.Serialization.DataContract]
    public class DateTimeUnit: global::System.IComparable
    {
        [System.Runtime.Serialization.DataMember]
        DateTime? dateTime;

        public DateTimeUnit(DateTime? dt)
        {
            dateTime = dt;
        }

        public DateTimeUnit()
        {
        }

        public static implicit operator DateTime(DateTimeUnit x)
        {
            // Null becomes default(DateTime), whose year is 1; ToUniversalTime shifts a Local or
            // Unspecified value by the machine's offset and leaves a Utc value unchanged.
            return x.dateTime == null ? new DateTime() : (x.dateTime.Value.ToUniversalTime());
        }

        public static implicit operator DateTime?(DateTimeUnit x)
        {
            return x.dateTime == null ? (DateTime?)null : (x.dateTime.Value.ToUniversalTime());
        }

        /// <summary>
        /// Wraps the value as given, with no UTC conversion.
        /// </summary>
        public static implicit operator DateTimeUnit(DateTime? dt)
        {
            return new DateTimeUnit(dt);
        }

        /// <summary>
        /// Converts the internally stored DateTime UTC value to a local time with no Offset
        /// </summary>
        public DateTime LocalTime
        {
            get
            {
                if (dateTime != null)
                {
                    DateTime dt = dateTime.Value;
                    // ToLocalTime treats a value of Unspecified kind as UTC.
                    return dt.ToLocalTime();
                }

                return new DateTime();
            }
        }

        /// <summary>
        /// Get's the internally stored date time UTC value
        /// </summary>
        public DateTime UtcTime
        {
            get
            {
                return dateTime == null ? new DateTime() : (dateTime.Value);
            }
        }

        /// <summary>
        /// Returns either a valid internally stored UtcTime value or null if the DateTime is null or a min date
        /// </summary>
        /// <returns></returns>
        public DateTime? UtcTimeOrNull()
        {
            // DateTime.MinValue counts as unset too, so callers get null for both cases.
            if (dateTime == null || dateTime.Value == DateTime.MinValue) return null;
            return dateTime.Value;
        }

        /// <summary>
        /// Checks if dateTime is null.
        /// </summary>
        /// <returns></returns>
        public bool IsNull()
        {
            return dateTime == null;
        }

        public DateTimeUnit AddSeconds(int sec)
        {
            // Changes this instance and returns it for chaining; a null value stays null.
            if (dateTime != null)
                dateTime = dateTime.Value.AddSeconds(sec);
            return this;
        }

        public override string ToString()
        {
            DateTime dt = LocalTime;
            // Year 1 catches the null case, whose LocalTime is default(DateTime), so the text is
            // null instead of a date.
            if (dt.Year == 1) return null;
            // Today's values show only the long time pattern of the current culture; any other day
            // shows the full date and time.
            if (dt.Date == DateTime.Today)
                return dt.ToLongTimeString();
            else
                return dt.ToString(CultureInfo.CurrentCulture);
        }

        public int CompareTo(object obj)
        {
            var other = obj as DateTimeUnit;
            if (other == null) return 1;
            // Nullable.Compare sorts a null value before any date; a null or non-DateTimeUnit
            // argument counts as smaller than this instance.
            return Nullable.Compare(dateTime, other.dateTime);
        }
    }

    public class DateTimeUnitConverter : TypeConverter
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
                // Parses with the current culture, not the culture argument, and stores the result
                // as UTC; a malformed string throws FormatException.
                DateTimeUnit x = new DateTimeUnit(DateTime.Parse(value as string, CultureInfo.CurrentCulture).ToUniversalTime());
                return x;
            }
            else
            {
                return base.ConvertFrom(context, culture, value);
            }
        }
    }
}
