/*
 * Holds either a parsed double or, when text fails to parse, the raw text, so a bad entry can be
 * shown back unchanged. Implicit conversions from double, double? and string fill one or the
 * other. ToString formats the value to DecimalPlaces places, 4 by default, or returns the kept
 * text.
 */
using System;

namespace Siemens.MelveTra.GC.CommonUtilities
{
   [Serializable]
   public class BufferedDouble
   {
      private string _buffer = string.Empty;
      private int _nrDecimals = 4;

      private double? _value;
      public bool HasValue { get { return _value.HasValue; } }
      /// <summary>
      /// Throws InvalidOperationException when HasValue is false.
      /// </summary>
      public double Value { get { return (double)_value; } }

      public int DecimalPlaces
      {
         set { _nrDecimals = value; }
      }

      public BufferedDouble()
      {
         _value = null;
         _buffer = string.Empty;
      }

      public static implicit operator BufferedDouble(double value)
      {
         BufferedDouble result = new BufferedDouble();
         result._value = value;
         result._buffer = string.Empty;

         return result;
      }

      /// <summary>
      /// A null input gives an empty instance that counts as valid.
      /// </summary>
      public static implicit operator BufferedDouble(double? value)
      {
         BufferedDouble result = new BufferedDouble();
         if (value.HasValue)
         {
            result._value = value;
            result._buffer = null;
         }
         return result;
      }

      public static implicit operator BufferedDouble(string value)
      {
         BufferedDouble result = new BufferedDouble();
         double doubleValue;
         // Parsing uses the current culture. Example: "abc" keeps "abc" and IsValid is false; ""
         // or null keep no value and count as valid.
         if (double.TryParse(value, out doubleValue))
         {
            result._value = doubleValue;
            result._buffer = null;
         }
         else
         {
            result._value = null;
            result._buffer = value;
         }
         return result;
      }

      public bool IsValid
      {
         get
         {
            if (this.HasValue ||
               string.IsNullOrEmpty(this._buffer))
            {
               return true;
            }
            else
            {
               return false;
            }
         }
      }

      public override string ToString()
      {
         if (this.HasValue)
         {
            return string.Format(TextHelper.GetFormatPlaceholder(_nrDecimals, 0), _value);
         }
         else
         {
            return this._buffer;
         }
      }
   }
}
