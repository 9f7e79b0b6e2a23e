using System;
using System.Collections.Generic;
using System.Globalization;

namespace Siemens.Analyzer.GC.HMI
{
	/// <summary>
	/// Static class providing static mathematics functions.
	/// </summary>
	public static class MathEx
    {
        /// <summary>
        /// Determines maximum for a given IComparable list.
        /// </summary>
        /// <param name="first">The first value in the list.</param>
        /// <param name="values">The list of values.</param>
        /// <returns>The maximum value.</returns>
        public static T Max<T>(T first, List<T> values) where T: IComparable<T>
        {
            // Starts from first, so an empty list returns first; ties keep the earlier value
            // because only a strictly greater value replaces it.
            var max = first;
            foreach (T value in values)
            {
                if (value.CompareTo(max) > 0)
                {
                    max = value;
                }
            }
            return max;
        }

        /// <summary>
        /// Determines minimum for a given IComparable list.
        /// </summary>
        /// <param name="first">The first value in the list.</param>
        /// <param name="values">The list of values.</param>
        /// <returns>The minimum value.</returns>
        public static T Min<T>(T first, List<T> values) where T: IComparable<T>
        {
            // Starts from first, so an empty list returns first; ties keep the earlier value
            // because only a strictly smaller value replaces it.
            var min = first;
            foreach (T value in values)
            {
                if (value.CompareTo(min) < 0)
                {
                    min = value;
                }
            }
            return min;
        }

        /// <summary>
        /// Determines minimum and maximum for a given IComparable list.
        /// </summary>
        /// <typeparam name="T">Type IComparable.</typeparam>
        /// <param name="values">The list of IComparable values.</param>
        /// <param name="min">Returns the minimum value.</param>
        /// <param name="max">Returns the maximum value.</param>
        public static void MinMax<T>(List<T> values, out T min, out T max) where T: IComparable<T>
        {
            // Needs at least one element: an empty list throws here instead of returning defaults.
            min = values[0];
            max = values[0];

            foreach (T value in values)
            {
                if (value.CompareTo(min) < 0)
                {
                    min = value;
                }
                else if (value.CompareTo(max) > 0)
                {
                    max = value;
                }
            }
        }

        /// <summary>
        /// Round any object to float (single).
        /// </summary>
        /// <param name="valueObject">Any object that can be rounded to a float (will be converted into string first, then rounded to a Float)</param>
        /// <returns>Rounded float value from a valid object or 0.0 if conversion to float failed or valueObject was null.</returns>
		public static float RoundToFloat(object valueObject)
        {
            float floatValue = 0.0f;

            try
            {
                // A null argument throws here; the catch logs it and the method returns 0.
                string stringValue = valueObject.ToString();

                // We make sure that Floating points are using a decimal delimiter and not
                // any other culture specific delimiter. We do this since .NET Parse() functions 
                // for e.g. strings which have a delimiter that is not a '.' will be converted
                // incorrectly.
                Type valueType = valueObject.GetType();
                if (valueType == typeof (double))
                {
                    stringValue = ((double) valueObject).ToString(NumberFormatInfo.InvariantInfo);
                }
                else if (valueType == typeof (float))
                {
                    stringValue = ((float) valueObject).ToString(NumberFormatInfo.InvariantInfo);
                }
                else if (valueType == typeof (float))
                {
                    stringValue = ((float) valueObject).ToString(NumberFormatInfo.InvariantInfo);
                }
                else if (valueType == typeof (decimal))
                {
                    stringValue = ((decimal) valueObject).ToString(NumberFormatInfo.InvariantInfo);
                }

                // Parsing goes through decimal, so a value outside the decimal range (for example
                // 1E+30), NaN, Infinity or a comma separator fails, is logged and gives 0. For
                // example, the double 0.1 gives "0.1", then 0.1m, then 0.1f.
                floatValue = Decimal.ToSingle(Decimal.Parse(stringValue, NumberStyles.Float, NumberFormatInfo.InvariantInfo));
            }
            catch (Exception ex)
            {
                EventLogger.Log("Invalid value object: " + (valueObject != null ? valueObject.ToString() : string.Empty) + "\r\n" + ex);
            }

            return floatValue;
        }

        /// <summary>
        /// Round any object to invariant float string.
        /// </summary>
        /// <param name="valueObject">Any object that can be rounded to a float (will be converted into string first, then rounded to a Float)</param>
        /// <returns>Rounded float value as invariant culture info.</returns>
        public static string RoundToInvariantFloatString(object valueObject)
        {
            string stringValue = string.Empty;

            try
            {
                // The float-to-decimal cast keeps about 7 significant digits, so 0.1f prints as
                // "0.1". Input that is not valid gives "0", because RoundToFloat returns 0 instead
                // of throwing.
                stringValue = ((decimal)RoundToFloat(valueObject)).ToString("G", NumberFormatInfo.InvariantInfo);
            }
            catch (Exception ex)
            {
                EventLogger.Log("Invalid value object: " + (valueObject != null ? valueObject.ToString() : string.Empty) + "\r\n" + ex);
            }

            return stringValue;
        }

        /// <summary>
        /// Do a floating point comparison.
        /// </summary>
        /// <param name="value1">The first floating value.</param>
        /// <param name="value2">The second floating value.</param>
        /// <returns>0 if float values are equal, 1 if value1 is bigger, -1 if value1 is smaller.</returns>
        public static int FloatCompare(float value1, float value2)
        {
            int equal = 0;

            // A NaN operand makes the test false, so NaN compares as equal (0) to any value.
            if (Math.Abs(value1 - value2) > float.Epsilon)
            {
                if ((value1 - value2) > 0)
                {
                    equal = 1; // Bigger
                }
                else
                {
                    equal = -1; // Smaller
                }
            }

            return equal;
        }
	}
}
