using System.Collections.Generic;
using System.Globalization;

using System;

namespace SyvaDex
{
    public static class MathEx
    {
        /// <summary>
        /// ---&Max
        /// </summary>
        public static T Max<T>(T first, List<T> values) where T : IComparable<T>
        {
            T result = first;
            foreach (T item in values)
            {
                if (item.CompareTo(result) > 0) // if item is greater than result
                {
                    result = item;
                }
            }
            return result;
        }

        /// <summary>
        /// ---&Min
        /// </summary>
        public static T Min<T>(T first, List<T> values) where T : IComparable<T>
        {
            T result = first;
            foreach (T item in values)
            {
                if (item.CompareTo(result) < 0) // if item is less than result
                {
                    result = item;
                }
            }
            return result;
        }

        /// <summary>
        /// ---&MinMax
        /// </summary>
        public static void MinMax<T>(List<T> values, out T min, out T max)
            where T : IComparable<T>
        {
            min = values[0];
            max = values[0];
            foreach (T item in values)
            {
                if (item.CompareTo(min) < 0) // if item is less than minimum
                {
                    min = item;
                }
                else if (item.CompareTo(max) > 0) // if item is greater than max
                {
                    max = item;
                }
            }
        }

        /// <summary>
        /// ---&RoundToFloat
        /// </summary>
        public static float RoundToFloat(object valueObject)
        {
            float value = 0f;

            try
            {
                // Convert to decimal using invariant culture information: period for decimal, comma for grouping numbers, etc.
                string dataString = valueObject.ToString();
                // Convert values to string in InvariantInfo format:
                // Either double or float could support scientific notation
                // Not all values convert to decimal.
                Type type = valueObject.GetType();
                // Only double, float and decimal are formatted invariantly; other types use
                // ToString in the current culture.
                if (type == typeof(double))
                    dataString = ((double)valueObject).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                else if (type == typeof(float))
                    dataString = ((float)valueObject).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                else if (type == typeof(decimal))
                    dataString = ((decimal)valueObject).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);

                value = decimal.ToSingle(decimal.Parse(dataString, NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo));
            }
            catch (Exception)
            {
            }

            return value;
        }

        /// <summary>
        /// ---&RoundToInvariantFloatString
        /// </summary>
        public static string RoundToInvariantFloatString(object valueObject)
        {
            string valueString = string.Empty;

            try
            {
                // Round to the nearest float
                float value = MathEx.RoundToFloat(valueObject);
                // Convert values to string in InvariantInfo format:
                // Either double or float could support scientific notation
                valueString = ((decimal)value).ToString("G", System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            catch (Exception)
            {
            }

            return valueString;
        }

        /// <summary>
        /// ---&FloatCompare
        /// </summary>
        public static int FloatCompare(float value1, float value2)
        {
            int result = 0;

            // Thresshold
            if (Math.Abs(value1 - value2) > Single.Epsilon)
            {
                if (value1 - value2 > 0)
                    result = 1;
                else
                    result = -1;
            }

            return result;
        }
    }
}
