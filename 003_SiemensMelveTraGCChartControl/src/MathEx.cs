using System;
using System.Collections.Generic;
using System.Globalization;

namespace Siemens.MelveTra.GC.ChartControl
{
    /// <summary>
    /// Math helper functions.
    /// </summary>
    public static class MathEx
    {
        /// <summary>
        /// Gets the max value of a list of T.
        /// </summary>
        /// <typeparam name="T">IComparable</typeparam>
        /// <param name="first">The initial value.</param>
        /// <param name="values">The data list.</param>
        /// <returns>The max value</returns>
        public static T Max<T>(T first, List<T> values) where T : IComparable<T>
        {
            // Returns first unchanged when values is empty. The strict > keeps the earlier of
            // equal values, so first wins a tie.
            T max = first;
            foreach (T val in values)
            {
                if (val.CompareTo(max) > 0) max = val;
            }
            return max;
        }

        /// <summary>
        /// Gets the min value of the list.
        /// </summary>
        /// <typeparam name="T">IComparable</typeparam>
        /// <param name="first">The initial value.</param>
        /// <param name="values">The data list.</param>
        /// <returns>The min value</returns>
        public static T Min<T>(T first, List<T> values) where T : IComparable<T>
        {
            // Returns first unchanged when values is empty. The strict < keeps the earlier of
            // equal values, so first wins a tie.
            T min = first;
            foreach (T val in values)
            {
                if (val.CompareTo(min) < 0) min = val;
            }
            return min;
        }

        /// <summary>
        /// Gets the min and max values of the list.
        /// </summary>
        /// <typeparam name="T">IComparable</typeparam>
        /// <param name="values">The data list.</param>
        /// <param name="min">Min value</param>
        /// <param name="max">Max value</param>
        public static void MinMax<T>(List<T> values, out T min, out T max) where T : IComparable<T>
        {
            // An empty list throws ArgumentOutOfRangeException here. Seeding both from the first
            // element keeps min <= max, so a value below min can never also be above max, which is
            // why the loop can use else-if.
            min = values[0];
            max = values[0];
            foreach (T val in values)
            {
                if (val.CompareTo(min) < 0) min = val;
                else if (val.CompareTo(max) > 0) max = val;
            }
        }

        /// <summary>
        /// Gets the max value of a list of T.
        /// </summary>
        /// <typeparam name="T">IComparable</typeparam>
        /// <param name="first">The initial value.</param>
        /// <param name="values">The data list.</param>
        /// <param name="startIdx">The start index of the list.</param>
        /// <param name="endIdx">The end index of the list.</param>
        /// <returns>The max value</returns>
        public static T Max<T>(T first, List<T> values, int startIdx, int endIdx) where T : IComparable<T>
        {
            // Both bounds are inclusive and are not checked, so endIdx must be below values.Count.
            // If startIdx is greater than endIdx, first is returned.
            T max = first;
            for (int i = startIdx; i <= endIdx; i++)
            {
                if (values[i].CompareTo(max) > 0) max = values[i];
            }
            return max;
        }

        /// <summary>
        /// The index of the max value in the List[start], and List[end].
        /// </summary>
        /// <param name="values">The source list.</param>
        /// <param name="startIdx">The start index of the source list.</param>
        /// <param name="endIdx">The end index of the source list.</param>
        /// <typeparam name="T">IComparable</typeparam>
        /// <returns>The index of the max value of the source list.</returns>
        public static int MaxIndex<T>(List<T> values, int startIdx, int endIdx) where T : IComparable<T>
        {
            // -1 means the range starts below zero or ends past the last element. No element is
            // read in that case.
            int idx = -1;
            if (startIdx >= 0 && endIdx < values.Count)
            {
                idx = startIdx;
                T maxVal = values[startIdx];
                // The strict > keeps the earliest index among equal maxima, e.g. {3, 7, 7} over
                // 0..2 gives 1.
                for (int i = startIdx; i <= endIdx; i++)
                {
                    if (values[i].CompareTo(maxVal) > 0)
                    {
                        maxVal = values[i];
                        idx = i;
                    }
                }
            }
            return idx;
        }

        /// <summary>
        /// Gets the min value of the list.
        /// </summary>
        /// <typeparam name="T">IComparable</typeparam>
        /// <param name="first">The initial value.</param>
        /// <param name="values">The data list.</param>
        /// <param name="startIdx">The start index of the list.</param>
        /// <param name="endIdx">The end index of the list.</param>
        /// <returns>The min value</returns>
        public static T Min<T>(T first, List<T> values, int startIdx, int endIdx) where T : IComparable<T>
        {
            // Both bounds are inclusive and are not checked, so endIdx must be below values.Count.
            T min = first;
            for (int i = startIdx; i <= endIdx; i++)
            {
                if (values[i].CompareTo(min) < 0) min = values[i];
            }
            return min;
        }

        /// <summary>
        /// The index of the minimum value in the list beteewn index [start] and [end].
        /// </summary>
        /// <typeparam name="T">IComparable</typeparam>
        /// <param name="values">The data list.</param>
        /// <param name="startIdx">Start index.</param>
        /// <param name="endIdx">End index.</param>
        /// <returns>The index of the minimum value in the list.</returns>
        public static int MinIndex<T>(List<T> values, int startIdx, int endIdx) where T : IComparable<T>
        {
            // Unlike MaxIndex, the bounds are not checked, so an out-of-range startIdx throws from
            // the list indexer. Ties keep the earliest index.
            T min = values[startIdx];
            int idx = startIdx;
            for (int i = startIdx; i <= endIdx; i++)
            {
                if (values[i].CompareTo(min) < 0)
                {
                    min = values[i];
                    idx = i;
                }
            }
            return idx;
        }

        /// <summary>
        /// Gets the min and max values of the list.
        /// </summary>
        /// <typeparam name="T">IComparable</typeparam>
        /// <param name="values">The data list.</param>
        /// <param name="startIdx">The start index of the list.</param>
        /// <param name="endIdx">The end index of the list.</param>
        /// <param name="min">Min value</param>
        /// <param name="max">Max value</param>
        public static void MinMax<T>(List<T> values, int startIdx, int endIdx, out T min, out T max) where T : IComparable<T>
        {
            min = values[startIdx];
            max = values[startIdx];
            for (int i = startIdx; i <= endIdx; i++)
            {
                T val = values[i];
                if (val.CompareTo(min) < 0) min = values[i];
                else if (values[i].CompareTo(max) > 0) max = values[i];
            }
        }

        /// <summary>
        /// Gets the index which the values of list great than or equal to the specified value.
        /// </summary>
        /// <typeparam name="T">IComparable</typeparam>
        /// <param name="values">The data list.</param>
        /// <param name="value">The specified value</param>
        /// <param name="startIdx">Start values index.</param>
        /// <param name="endIdx">End values index.</param>
        /// <returns>The value</returns>
        public static int Index<T>(List<T> values, T value, int startIdx, int endIdx) where T : IComparable<T>
        {
            // Linear scan for the first element in [startIdx, endIdx] that is not below value, or
            // -1 if there is none. On ascending data this is the lower bound, e.g. {1, 3, 5} with
            // value 4 gives 2.
            int idx = -1;
            for (int i = startIdx; i <= endIdx; i++)
            {
                if (values[i].CompareTo(value) >= 0)
                {
                    idx = i;
                    break;
                }
            }
            return idx;
        }

        /// <summary>
        /// Rounds the value to float value using the invariant culture.
        /// </summary>
        /// <param name="valueObject">The value object.</param>
        /// <returns>the rounded value</returns>
        public static float RoundToFloat(Object valueObject)
        {
            float resultValue = 0.0f;

            try
            {
                // Types other than double, float and decimal are formatted with the current
                // culture. Integers are unaffected, but other types may produce text that the
                // invariant parse rejects.
                string valString = valueObject.ToString();
                Type valueType = valueObject.GetType();

                if (valueType == typeof(double))
                {
                    // Invariant formatting always uses '.' as the decimal separator, so culture
                    // text such as "1,5" never reaches Decimal.Parse. The default double format
                    // keeps 15 significant digits, and this is where rounding happens: 0.1 + 0.2
                    // formats as 0.3.
                    valString = ((double)valueObject).ToString(NumberFormatInfo.InvariantInfo);
                }
                else if (valueType == typeof(float))
                {
                    valString = ((float)valueObject).ToString(NumberFormatInfo.InvariantInfo);
                }
                else if (valueType == typeof(decimal))
                {
                    valString = ((decimal)valueObject).ToString(NumberFormatInfo.InvariantInfo);
                }

                // NumberStyles.Float accepts an exponent, so "1E-05" parses. "1E+30" exceeds the
                // decimal range and throws OverflowException.
                resultValue =  Decimal.ToSingle(Decimal.Parse(valString,
                                                                System.Globalization.NumberStyles.Float,
                                                                System.Globalization.NumberFormatInfo.InvariantInfo));
            }
            catch (Exception)
            {
                // Every failure yields 0. This covers a null argument, NaN or infinity (whose text
                // Decimal.Parse rejects) and magnitudes beyond decimal.
                ;
            }
            return resultValue;
        }

        /// <summary>
        /// Converts the value to formatted decimal string.
        /// </summary>
        /// <param name="valueObject">The value object.</param>
        /// <returns>the rounded value as string.</returns>
        public static string RoundToInvariantFloatString(Object valueObject)
        {
            string resultString = String.Empty;
            try
            {
                // Casting a float to decimal keeps 7 significant digits, so 0.1f prints as 0.1
                // rather than its exact binary value. The invariant G format keeps '.' as the
                // separator.
                resultString = ((decimal)RoundToFloat(valueObject)).ToString("G", System.Globalization.NumberFormatInfo.InvariantInfo);
            }
            catch (Exception)
            {
                ;
            }
            return resultString;
        }

        /// <summary>
        /// Compares two float values.
        /// </summary>
        /// <param name="value1">The first value.</param>
        /// <param name="value2">The second value.</param>
        /// <returns>0: if two values are equal, 1: if the first value is greater than the second one.
        ///                       -1: if the first value is less than the second one</returns>
        public static int FloatCompare(float value1, float value2)
        {
            int result = 0;
            // Single.Epsilon is the smallest positive float, so only values at most that far apart
            // count as equal. If either operand is NaN, or both are the same infinity, the
            // difference is NaN, the test is false and the result is 0.
            if (Math.Abs(value1 - value2) > Single.Epsilon)
            {
                if (value1 - value2 > 0.0f)
                {
                    result = 1;
                }
                else
                {
                    result = -1;
                }
            }

            return result;
        }

        /// <summary>
        /// Compares two double values.
        /// </summary>
        /// <param name="value1">The first value.</param>
        /// <param name="value2">The second value.</param>
        /// <returns>0: if two values are equal, 1: if the first double value is greater than the second one.
        ///                      -1: if the first value is less than the second one</returns>
        public static int DoubleCompare(double value1, double value2)
        {
            int result = 0;
            // Same rules as FloatCompare with Double.Epsilon: NaN, and two equal infinities, give
            // 0.
            if (Math.Abs(value1 - value2) > Double.Epsilon)
            {
                if (value1 - value2 > 0.0)
                {
                    result = 1;
                }
                else
                {
                    result = -1;
                }
            }

            return result;
        }

        /// <summary>
        /// Double comparer class.
        /// </summary>
        public class DoubleEqualityComparer : EqualityComparer<double>
        {
            /// <summary>
            /// Compares two double values.
            /// </summary>
            /// <param name="value1">The first value.</param>
            /// <param name="value2">The second value.</param>
            /// <returns>true if the two values are equal; otherwise false.</returns>
            public override bool Equals(double value1, double value2)
            {
                return DoubleCompare(value1, value2) == 0;
            }

            /// <summary>
            /// Gets the hash code of the double value.
            /// </summary>
            /// <param name="obj">The source double.</param>
            /// <returns>The hash code.</returns>
            public override int GetHashCode(double obj)
            {
                // Truncates toward zero, so 2.1 and 2.9 both hash to 2, and -0.5 hashes to 0.
                return (int)obj;
            }
        }

    }
}
