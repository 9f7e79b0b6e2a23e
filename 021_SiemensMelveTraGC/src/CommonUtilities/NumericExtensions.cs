/*
 * Adds an int extension method that checks whether a value lies between two borders.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    public static class NumericExtensions
    {
        public static bool IsInRange(this int value, int lowerBorder, int upperBorder)
        {
            // Both borders count as inside; reversed borders such as 7 and 3 match no value.
            if (value >= lowerBorder && value <= upperBorder)
            {
                return true;
            }
            return false;

        }


    }
}
