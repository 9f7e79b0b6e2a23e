/*
 * Provides generic min/max and search helpers over List<T>, float rounding through decimal
 * strings, and near-exact float and double comparison. It also builds a synthetic chromatogram and
 * holds display settings for a realtime chromatogram, plus a shallow-copy contract and a status
 * enum. The chromatogram class recomputes its X and Y series from its current properties on every
 * read, so both series share the same point count and step. Equality on the settings class depends
 * on MathEx.FloatCompare for its two float limits.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;

namespace Siemens.MelveTra.GC.RealtimeChromControl
{
    public static class MathEx
    {
        /// <summary>
        /// Returns the largest of first and every element. With an empty list, first comes back
        /// unchanged; for example, Max(3, [1, 5, 2]) gives 5.
        /// </summary>
        public static T Max<T>(T first, List<T> values) where T : IComparable<T>
        {
            if (values.Count > 0)
            {
                foreach (T value in values)
                {
                    if (value.CompareTo(first) > 0)
                    {
                        first = value;
                    }
                }
            }

            return first;
        }

        /// <summary>
        /// Mirror of Max: the seed survives unless some element is smaller, so Min(3, [4, 7])
        /// returns 3.
        /// </summary>
        public static T Min<T>(T first, List<T> values) where T : IComparable<T>
        {
            if (values.Count > 0)
            {
                foreach (T value in values)
                {
                    if (value.CompareTo(first) < 0)
                    {
                        first = value;
                    }
                }
            }

            return first;
        }

        /// <summary>
        /// Seeds both results from values[0], so an empty list throws ArgumentOutOfRangeException.
        /// The continue is harmless: a value below min is also below max, so it can never be a new
        /// maximum.
        /// </summary>
        public static void MinMax<T>(List<T> values, out T min, out T max) where T : IComparable<T>
        {
            min = values[0];
            max = values[0];
            foreach (T value in values)
            {
                if (value.CompareTo(min) < 0)
                {
                    min = value;
                    continue;
                }
                if (value.CompareTo(max) > 0)
                {
                    max = value;
                }
            }
        }

        /// <summary>
        /// Scans the inclusive range startIdx..endIdx with no bounds check, so indexes outside the
        /// list throw. When startIdx &gt; endIdx the loop is skipped and first is returned.
        /// </summary>
        public static T Max<T>(T first, List<T> values, int startIdx, int endIdx) where T : IComparable<T>
        {
            for (int idx = startIdx; idx <= endIdx; idx++)
            {
                if (values[idx].CompareTo(first) > 0)
                {
                    first = values[idx];
                }
            }
            return first;
        }

        /// <summary>
        /// Returns the index of the first occurrence of the largest value in the inclusive range.
        /// Strict &gt; keeps the earliest index on ties, so [2, 9, 9, 1] over 0..3 gives 1. Returns
        /// -1 when startIdx is negative or endIdx is at or past Count.
        /// </summary>
        public static int MaxIndex<T>(List<T> values, int startIdx, int endIdx) where T : IComparable<T>
        {
            int maxIdx = -1;
            if (startIdx >= 0 && endIdx < values.Count)
            {
                maxIdx = startIdx;
                T max = values[startIdx];
                for (int idx = startIdx; idx <= endIdx; idx++)
                {
                    if (values[idx].CompareTo(max) > 0)
                    {
                        max = values[idx];
                        maxIdx = idx;
                    }
                }
            }
            return maxIdx;
        }

        /// <summary>
        /// Range version of Min, with the same inclusive bounds and no range check.
        /// </summary>
        public static T Min<T>(T first, List<T> values, int startIdx, int endIdx) where T : IComparable<T>
        {
            for (int idx = startIdx; idx <= endIdx; idx++)
            {
                if (values[idx].CompareTo(first) < 0)
                {
                    first = values[idx];
                }
            }
            return first;
        }

        /// <summary>
        /// Unlike MaxIndex, there is no range check, so an invalid startIdx throws at
        /// values[startIdx]. Ties keep the earliest index.
        /// </summary>
        public static int MinIndex<T>(List<T> values, int startIdx, int endIdx) where T : IComparable<T>
        {
            int minIdx = startIdx;
            T min = values[startIdx];
            for (int idx = startIdx; idx <= endIdx; idx++)
            {
                if (values[idx].CompareTo(min) < 0)
                {
                    min = values[idx];
                    minIdx = idx;
                }
            }
            return minIdx;
        }

        /// <summary>
        /// Inclusive-range MinMax seeded from values[startIdx], so the range must start inside the
        /// list.
        /// </summary>
        public static void MinMax<T>(List<T> values, int startIdx, int endIdx, out T min, out T max) where T : IComparable<T>
        {
            min = values[startIdx];
            max = values[startIdx];
            for (int idx = startIdx; idx <= endIdx; idx++)
            {
                T min2 = values[idx];
                if (min2.CompareTo(min) < 0)
                {
                    min = values[idx];
                    continue;
                }
                if (values[idx].CompareTo(max) > 0)
                {
                    max = values[idx];
                }
            }
        }

        /// <summary>
        /// Linear scan for the first index whose value is &gt;= value, or -1 if none is. On an
        /// ascending list this is the lower-bound position; for example, [1, 3, 5] with value 4
        /// over 0..2 gives 2.
        /// </summary>
        public static int Index<T>(List<T> values, T value, int startIdx, int endIdx) where T : IComparable<T>
        {
            int idx = -1;
            for (int idx1 = startIdx; idx1 <= endIdx; idx1++)
            {
                if (values[idx1].CompareTo(value) >= 0)
                {
                    idx = idx1;
                    break;
                }
            }
            return idx;
        }

        /// <summary>
        /// Converts an object to float by formatting it as text and parsing that text as decimal.
        /// Double, float and decimal are formatted invariantly; other types use their own ToString.
        /// Any exception gives 0, including a null argument, NaN or infinity, and values outside
        /// decimal's range.
        /// </summary>
        public static float RoundToFloat(object valueObject)
        {
            float fValue = 0f;
            try
            {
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
                // NumberStyles.Float allows a sign, a decimal point, an exponent and surrounding
                // whitespace, but not thousands separators, so "1,234" fails and yields 0.
                fValue = decimal.ToSingle(decimal.Parse(sValue, NumberStyles.Float, NumberFormatInfo.InvariantInfo));
            }
            catch (Exception)
            {
            }
            return fValue;
        }

        /// <summary>
        /// Builds on RoundToFloat and then formats the value with "G" invariantly. The explicit
        /// float-to-decimal conversion keeps at most seven significant digits, so 1.23f prints as
        /// "1.23" rather than its longer binary expansion. Returns an empty string only if this
        /// method itself throws.
        /// </summary>
        public static string RoundToInvariantFloatString(object valueObject)
        {
            string roundedString = string.Empty;
            try
            {
                float value = RoundToFloat(valueObject);
                // If we don't do this, 1.23 will be OutOfRange if xml encoding. 
                // We're essentially going through float and then to string
                decimal decimalValue = (decimal)value;
                roundedString = decimalValue.ToString("G", NumberFormatInfo.InvariantInfo);
            }
            catch (Exception)
            {
            }
            return roundedString;
        }

        /// <summary>
        /// float.Epsilon is the smallest positive float, so this is nearly exact equality: only
        /// differences of at most that tiny amount count as equal. A NaN operand makes the &gt;
        /// test false, so the result is 0.
        /// </summary>
        public static int FloatCompare(float value1, float value2)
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
        /// Same scheme as FloatCompare using double.Epsilon, and NaN likewise yields 0.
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
        /// Lets double keys be compared through DoubleCompare, for example in dictionaries or
        /// Distinct.
        /// </summary>
        public class DoubleEqualityComparer : System.Collections.Generic.EqualityComparer<double>
        {
            public override bool Equals(double value1, double value2)
            {
                return DoubleCompare(value1, value2) == 0;
            }

            public override int GetHashCode(double obj)
            {
                // Hashes by truncating toward zero, so 2.3 and 2.9 both hash to 2 and -0.5 hashes
                // to 0.
                return (int)(obj);
            }
        }
    }

    public class SimChrom
    {
        /// <summary>
        /// One static generator is shared by every SimChrom instance, so each YData read draws new
        /// noise from the same sequence.
        /// </summary>
        private static Random rand = new Random();

        private float _maxRetTime = 10;

        private float _samplingRate = 10;

        private float[] _peakRetTime = new float[] { 50F };

        private float[] _peakHeight = new float[] { 1F };

        private float[] _peakFWHM = new float[] { 2F };

        private float[] _peakAsymmetry = new float[] { 1F };

        private float _noiseStdDev = 0.1F;

        private float _baselineSlope = 0.0005F;

        private float _minRetTime;

        private float _baselineOffset;

        public float MinRetTime
        {
            get { return _minRetTime; }
            set { _minRetTime = value; }
        }

        public float MaxRetTime
        {
            get { return _maxRetTime; }
            set { _maxRetTime = value; }
        }

        public float SamplingRate
        {
            get { return _samplingRate; }
            set { _samplingRate = value; }
        }

        public float[] PeakRetTime
        {
            get { return _peakRetTime; }
            set { _peakRetTime = value; }
        }

        public float[] PeakHeight
        {
            get { return _peakHeight; }
            set { _peakHeight = value; }
        }

        public float[] PeakFWHM
        {
            get { return _peakFWHM; }
            set { _peakFWHM = value; }
        }

        public float[] PeakAsymmetry
        {
            get { return _peakAsymmetry; }
            set { _peakAsymmetry = value; }
        }

        public float NoiseStdDev
        {
            get { return _noiseStdDev; }
            set { _noiseStdDev = value; }
        }

        public float BaselineOffset
        {
            get { return _baselineOffset; }
            set { _baselineOffset = value; }
        }

        public float BaselineSlope
        {
            get { return _baselineSlope; }
            set { _baselineSlope = value; }
        }


        /// <summary>
        /// Point count is the retention span times SamplingRate, truncated. The step is chosen so
        /// the first point lands on MinRetTime and the last on MaxRetTime. With the defaults, 0..10
        /// at rate 10 gives 100 points and a step of 10/99 ≈ 0.101. A count of 0 gives an empty
        /// list; a negative count throws on the list capacity.
        /// </summary>
        public List<float> XData
        {
            get
            {
                int pointCount = (int)((MaxRetTime - MinRetTime) * SamplingRate);
                float step = (MaxRetTime - MinRetTime) / (pointCount - 1);
                List<float> data = new List<float>(pointCount);
                for (int idx = 0; idx < pointCount; idx++)
                {
                    data.Add(MinRetTime + step * idx);
                }
                return data;
            }
        }

        /// <summary>
        /// Built from scratch on every get, so two reads differ by their random noise. The list
        /// starts as pointCount zeros so that peaks can be added in place.
        /// </summary>
        public List<float> YData
        {
            get
            {
                int pointCount = (int)((MaxRetTime - MinRetTime) * SamplingRate);
                float step = (MaxRetTime - MinRetTime) / (pointCount - 1);
                // With this factor, exp(-rate·d²/w²) equals 0.5 when d = w/2, so PeakFWHM is the
                // full width at half maximum.
                float gaussianRate = (float)(4 * Math.Log(2));

                List<float> data = new List<float>(new float[pointCount]);

                // The four peak arrays are read in parallel by index, so PeakHeight, PeakFWHM and
                // PeakAsymmetry need at least as many entries as PeakRetTime.
                for (int peakIdx = 0; peakIdx < PeakRetTime.Length; ++peakIdx)
                {
                    float peakRetTime = PeakRetTime[peakIdx];
                    float peakHeight = PeakHeight[peakIdx];
                    float peakFwhm = PeakFWHM[peakIdx];
                    float peakFwhm2 = peakFwhm * peakFwhm;
                    float peakSymmetry = PeakAsymmetry[peakIdx];
                    // The trailing side's width is the FWHM scaled by the asymmetry; 2 makes the
                    // right half twice as wide as the left, and 1 keeps the peak symmetric.
                    float peakFwhmRight = peakSymmetry * peakFwhm;
                    float peakFwhmRight2 = peakFwhmRight * peakFwhmRight;
                    for (int idx = 0; idx < pointCount; idx++)
                    {
                        float retTime = MinRetTime + step * idx;
                        float retTimeOffset = retTime - peakRetTime;
                        float retTimeOffset2 = retTimeOffset * retTimeOffset;
                        // Points before the apex use the leading width and the rest use the
                        // trailing width. Both halves equal peakHeight at the apex, so the curve
                        // stays continuous.
                        if (retTime < peakRetTime)
                        {
                            data[idx] += peakHeight * (float)Math.Exp(-gaussianRate * retTimeOffset2 / peakFwhm2);
                        }
                        else
                        {
                            data[idx] += peakHeight * (float)Math.Exp(-gaussianRate * retTimeOffset2 / peakFwhmRight2);
                        }
                    }
                }

                for (int idx = 0; idx < pointCount; idx++)
                {
                    // The slope multiplies the point index, not the retention time, so with the
                    // defaults 0.0005 over 100 points adds about 0.05 at the end. Subtracting 0.5
                    // centres the noise on zero, keeping it within ±NoiseStdDev/2.
                    data[idx] += BaselineOffset + BaselineSlope * idx + NoiseStdDev * (NextNormal() - 0.5F);
                }

                return data;
            }
        }

        /// <summary>
        /// The mean of five uniform [0,1) draws is a rough bell curve around 0.5 with a standard
        /// deviation of 1/√60 ≈ 0.129. The noise's actual spread is therefore about 0.129 ×
        /// NoiseStdDev.
        /// </summary>
        public static float NextNormal()
        {
            float sum = 0;
            for (int idx = 0; idx < 5; ++idx)
            {
                sum += (float)rand.NextDouble();
            }
            return sum / 5;
        }
    }

    /// <summary>
    /// Value-equality settings object: two instances are equal when all four properties match, with
    /// the float limits compared through FloatCompare.
    /// </summary>
    public class RealtimeChromSetting : IShallowCopy<RealtimeChromSetting>
    {
        private int _maxDisplayTimeS = 60;

        private bool _autoScaleYAxis = true;

        private float _yAxisMin = -5F;

        private float _yAxisMax = 5F;

        /// <summary>
        /// The is test rejects null and other types before the cast, so the private typed overload
        /// never receives null.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is RealtimeChromSetting && Equals((RealtimeChromSetting)(obj));
        }

        /// <summary>
        /// Two nulls are equal, and a null left side equals only a null right side. A null right
        /// side falls to Equals(object), whose is test returns false.
        /// </summary>
        public static bool operator ==(RealtimeChromSetting left, RealtimeChromSetting right)
        {
            if (ReferenceEquals(left, null))
            {
                return ReferenceEquals(right, null);
            }
            return left.Equals((object)right);
        }

        public static bool operator !=(RealtimeChromSetting left, RealtimeChromSetting right)
        {
            return !(left == right);
        }

        public int MaxDisplayTimeS
        {
            get { return _maxDisplayTimeS; }
            set { _maxDisplayTimeS = value; }
        }

        public bool AutoScaleYAxis
        {
            get { return _autoScaleYAxis; }
            set { _autoScaleYAxis = value; }
        }

        public float YAxisMin
        {
            get { return _yAxisMin; }
            set { _yAxisMin = value; }
        }

        public float YAxisMax
        {
            get { return _yAxisMax; }
            set { _yAxisMax = value; }
        }

        /// <summary>
        /// All four fields are value types, so the clone is fully independent of the original.
        /// </summary>
        public RealtimeChromSetting ShallowCopy()
        {
            return (RealtimeChromSetting)MemberwiseClone();
        }

        private bool Equals(RealtimeChromSetting setting)
        {
            return MaxDisplayTimeS == setting.MaxDisplayTimeS
                && AutoScaleYAxis == setting.AutoScaleYAxis
                && MathEx.FloatCompare(YAxisMin, setting.YAxisMin) == 0
                && MathEx.FloatCompare(YAxisMax, setting.YAxisMax) == 0;
        }
    }

    public interface IShallowCopy<T>
    {
        T ShallowCopy();
    }

    public enum RealtimeChromStatus
    {
        Stopped = 0,
        Started = 1,
        Paused = 2,
    }
}
