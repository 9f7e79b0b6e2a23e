/*
 * Generic helpers that find the extreme values of IComparable lists, plus culture-independent
 * conversion of numbers to float through decimal text, and a float comparison with a tiny
 * tolerance.
 */
using System;
using System.Collections.Generic;

#pragma warning disable 1591

namespace Siemens.MelveTra.GC.DbAccess
{
  public static class MathEx
  {
    /// <summary>
    /// first is the starting value, so an empty list returns first. Only a strictly greater value
    /// replaces the current one, so ties keep the earlier value. Min below works the same way with
    /// strictly smaller.
    /// </summary>
    public static T Max<T>(T first, List<T> values) where T : IComparable<T>
    {
      T max = first;
      foreach (T value in values)
      {
        if (value.CompareTo(max) > 0) { max = value; }
      }
      return max;
    }

    public static T Min<T>(T first, List<T> values) where T : IComparable<T>
    {
      T min = first;
      foreach (T value in values)
      {
        if (value.CompareTo(min) < 0) { min = value; }
      }
      return min;
    }

    /// <summary>
    /// The list needs at least one element, because values[0] throws on an empty list. The else-if
    /// is enough because a value below min cannot also be above max, given that min &lt;= max.
    /// </summary>
    public static void MinMax<T>(List<T> values, out T min, out T max) where T : IComparable<T>
    {
      min = values[0];
      max = values[0];

      foreach (T value in values)
      {
        if (value.CompareTo(min) < 0) { min = value; }                            
        else if (value.CompareTo(max) > 0) { max = value; }
      }
    }

    /// <summary>
    /// double, float and decimal are printed with invariant formatting so that the invariant
    /// decimal.Parse accepts them; other types use their own ToString. For example, 0.1 (double)
    /// becomes "0.1", then 0.1m, then 0.1f. A null input, non-numeric text, or NaN (which
    /// decimal.Parse rejects) leaves the result at 0.
    /// </summary>
    public static float RoundToFloat(object valueObject)
    {
      float resultfloat = 0;

      try
      {
        string sourceString = valueObject.ToString();
        Type typeObject = valueObject.GetType();

        if (typeObject == typeof(double))
        {
          sourceString = ((double)valueObject).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
        }
        else if (typeObject == typeof(float))
        {
          float fval = (float)valueObject;
          sourceString = fval.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
        }
        else if (typeObject == typeof(decimal))
        {
          sourceString = ((decimal)valueObject).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
        }

        resultfloat = decimal.ToSingle(decimal.Parse(sourceString, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo));
      }
      catch (Exception)
      {
      }

      return resultfloat;
    }

    public static string RoundToInvariantFloatString(object valueObject)
    {
      string result = String.Empty;

      try
      {
        // Casts the float to decimal and prints it with "G" in invariant format. If an exception
        // occurs, the result is an empty string.
        result = ((decimal)RoundToFloat(valueObject)).ToString("G", System.Globalization.NumberFormatInfo.InvariantInfo);
      }
      catch (Exception)
      {
      }

      return result;
    }

    /// <summary>
    /// Returns 0 only when the difference is at most float.Epsilon, the smallest positive float, so
    /// this is nearly exact equality. For example, 1.0f against 1.0000001f gives -1. If either
    /// value is NaN, the &gt; test is false and the method returns 0.
    /// </summary>
    public static int FloatCompare(float value1, float value2)
    {
      int result = 0;

      if (Math.Abs(value1 - value2) > float.Epsilon)
      {
        if ((value1 - value2) > 0)
          result = 1;
        else
          result = -1;
      }

      return result;
    }
  }


}
#pragma warning restore 1591
