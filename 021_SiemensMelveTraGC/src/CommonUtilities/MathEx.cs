/*
 * Numeric helpers shared by the model. The comparisons use a tolerance of the type's Epsilon, and
 * the guarded ratio and the equality comparer build on them. The rounding helper goes through
 * invariant text and decimal, so a boxed number of several types yields a float. The fit works in
 * one pass over the points, from five running sums.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    /// <summary>
    /// Number helpers of the model: comparisons, rounding through the invariant text form, a
    /// guarded ratio and a straight-line fit.
    /// </summary>
    public static class MathEx
    {
        /// <summary>
        /// The value goes through text and decimal: a boxed double 0.1 becomes "0.1", then decimal
        /// 0.1, then 0.1f. Any failure is swallowed and gives 0. Failures include a null argument,
        /// text that isn't a number, and a value beyond decimal's range of about ±7.9e28.
        /// </summary>
        public static float RoundToFloat(object valueObject)
        {
            float fValue = 0f;
            try
            {
                // Types other than double, float and decimal, such as int, keep their
                // current-culture ToString text, which the invariant parse below must then accept.
                string sValue = valueObject.ToString();
                Type valueType = valueObject.GetType();

                if (valueType == typeof(double))
                {
                    sValue = ((double)valueObject).ToString(NumberFormatInfo.InvariantInfo);
                }
                else if (valueType == typeof(float))
                {
                    float f = (float)valueObject;
                    sValue = f.ToString(NumberFormatInfo.InvariantInfo);
                }
                else if (valueType == typeof(decimal))
                {
                    sValue = ((decimal)valueObject).ToString(NumberFormatInfo.InvariantInfo);
                }
                // The invariant form always uses '.' as the separator, so the invariant parse
                // accepts it whatever the current culture. NumberStyles.Float also accepts an
                // exponent, such as "1E-05".
                fValue = decimal.ToSingle(decimal.Parse(sValue, NumberStyles.Float, NumberFormatInfo.InvariantInfo));
            }
            catch (Exception)
            {
            }
            return fValue;
        }

        /// <summary>
        /// Returns 0 only when the difference is at most float.Epsilon, the smallest positive
        /// float, so FloatCompare(1.0f, 1.0000001f) gives -1. A NaN on either side gives 0, because
        /// the comparison with epsilon is then false.
        /// </summary>
        public static int FloatCompare(this float value1, float value2)
        {
            int result = 0;
            float epsilon = float.Epsilon;
            if (Math.Abs(value1 - value2) > epsilon)
            {
                if (value1 - value2 > 0)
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
        /// Same rule with double.Epsilon; DoubleRatio and DoubleEqualityComparer both rely on it.
        /// </summary>
        public static int DoubleCompare(double value1, double value2)
        {
            int result = 0;
            double epsilon = double.Epsilon;
            if (Math.Abs(value1 - value2) > epsilon)
            {
                if (value1 - value2 > 0)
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
        /// numerator / denominator, or 0 when the denominator is 0.
        /// </summary>
        public static double DoubleRatio(double numerator, double denominator)
        {
            // A denominator of 0, -0 or NaN takes this branch, so DoubleRatio(5, 0) is 0, while
            // DoubleRatio(1, 4) is 0.25.
            if (DoubleCompare(denominator, 0) == 0)
            {
                return 0;
            }
            return numerator / denominator;
        }

        /// <summary>
        /// Least squares straight line y = intercept + slope * x through the points, with the
        /// coefficient of determination in rsqr.
        /// </summary>
        public static void LinearFit(List<double> x, List<double> y, out double intercept, out double slope, out double rsqr)
        {
            // Expects y to hold at least x.Count values. Example: x = 1, 2, 3 and y = 2, 4, 6 give
            // sxx = 6, sxy = 12 and syy = 24, so the slope is 2, the intercept 0 and rsqr 144 /
            // 144 = 1.
            int n = x.Count;
            double sumX = 0, sumY = 0, sumXX = 0, sumXY = 0, sumYY = 0;
            for (int i = 0; i < n; i++)
            {
                sumX += x[i];
                sumY += y[i];
                sumXX += x[i] * x[i];
                sumXY += x[i] * y[i];
                sumYY += y[i] * y[i];
            }

            // These are n squared times the variances and the covariance. When all x are equal,
            // sxx is 0, and the double divisions below yield NaN or infinity instead of throwing.
            double sxx = n * sumXX - sumX * sumX;
            double sxy = n * sumXY - sumX * sumY;
            double syy = n * sumYY - sumY * sumY;

            slope = sxy / sxx;
            intercept = (sumY - slope * sumX) / n;
            rsqr = (sxy * sxy) / (sxx * syy);
        }

        public class DoubleEqualityComparer : System.Collections.Generic.EqualityComparer<double>
        {
            public override bool Equals(double value1, double value2)
            {
                return DoubleCompare(value1, value2) == 0;
            }

            public override int GetHashCode(double obj)
            {
                // Truncating to int keeps values that are equal under DoubleCompare in the same
                // bucket.
                return (int)(obj);
            }
        }
    }
}
