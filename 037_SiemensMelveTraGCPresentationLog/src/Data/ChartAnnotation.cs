using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Siemens.MelveTra.GC.PresentationLogic.Chart.Data
{
    /// <summary>
    /// Definitions of annotations drawn above a chromatogram
    /// <para />
    /// Chromatogram peaks are marked by arrows characterised by the chromatographic data for retention time, area, % area and height of a peak.
    /// <para />
    /// Negative peaks do not have these markers, but are entered into chromatogram as well.
    /// </summary>
    public abstract class ChartAnnotation
    {
        /// <summary>
        /// Each subclass returns one fixed type, which lets a renderer switch on the type without
        /// casting first.
        /// </summary>
        public abstract AnnotationTypes AnnotationType { get; }
    }

    /// <summary>
    /// Baseline annotation is drawn below a chromatogram, identifying the location of a baseline within the chromatogram
    /// </summary>
    public class BaselineAnnotation : ChartAnnotation
    {
        public DataPointStruct Start;
        public DataPointStruct End;

        public string Id
        {
            get
            {
                // The key is built from the current Start and End, so it changes whenever either
                // public field is reassigned; two baselines with equal end points give the same
                // key.
                StringBuilder result = new StringBuilder();
                AddDataPoint(result, Start);
                result.Append(":");
                AddDataPoint(result, End);
                return result.ToString();
            }
        }

        private void AddDataPoint(StringBuilder result, DataPointStruct dp)
        {
            result.Append("(");
            // ToString without a culture follows the current thread culture, so the same point can
            // yield a different key under a comma-decimal culture.
            result.Append(dp.X.ToString());
            result.Append("-");
            result.Append(dp.Y.ToString());
            result.Append(")");
        }

        /// <summary>
        /// Returns Annotation Type <see cref="AnnotationTypes"/>
        /// </summary>
        public override AnnotationTypes AnnotationType
        {
            get
            {
                return AnnotationTypes.BL;
            }
        }

        /// <summary>
        /// Peaks start empty and only grow through AddPeak; the Peaks getter hands out the live
        /// collection, so callers can add or clear it too.
        /// </summary>
        private ICollection<Peak> _peakList = new List<Peak>();

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="startX">start of baseline, time</param>
        /// <param name="startY">start of baseline, amplitude</param>
        /// <param name="endX">end of baseline, time</param>
        /// <param name="endY">end of baseline, amplitude</param>
        public BaselineAnnotation(float startX, float startY, float endX, float endY)
        {
            // Start and End are fields of a struct type, so a caller must assign a whole new value
            // to change a point stored here.
            Start = new DataPointStruct(startX, startY);
            End = new DataPointStruct(endX, endY);
        }

        /// <summary>
        /// Adds a peak to the baseline
        /// </summary>
        /// <param name="startX">start of peak, time</param>
        /// <param name="startY">start of peak, amplitude</param>
        /// <param name="endX">end of peak, time</param>
        /// <param name="endY">end of peak, amplitude</param>
        public void AddPeak(float startX, float startY, float endX, float endY)
        {
            // Peaks are kept in insertion order with no check for duplicates or for lying inside
            // the baseline range.
            _peakList.Add(new Peak(startX, startY, endX, endY));
        }

        /// <summary>
        /// Returns <see cref="Peaks"/>
        /// </summary>
        public ICollection<Peak> Peaks
        {
            get { return _peakList; }
        }
    }

    /// <summary>
    /// A peak
    /// </summary>
    public class Peak
    {
        /// <summary>
        /// Start of baseline-based peak
        /// </summary>
        public DataPointStruct PeakStart;

        /// <summary>
        /// End of baseline-based peak
        /// </summary>
        public DataPointStruct PeakEnd;

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="startX">peak start time value</param>
        /// <param name="startY">peak start amplitude value</param>
        /// <param name="endX">peak end time value</param>
        /// <param name="endY">peak end amplitude value</param>
        public Peak(float startX, float startY, float endX, float endY)
        {
            // No ordering is enforced, so the end may lie before the start in time.
            PeakStart = new DataPointStruct(startX, startY);
            PeakEnd = new DataPointStruct(endX, endY);
        }
    }

    /// <summary>
    /// Retention Window annotation is drawn below a chromatogram identifying the region within which a specific peak was expected
    /// </summary>
    public class RetentionWindowAnnotation : ChartAnnotation
    {
        /// <summary>
        /// Returns Annotation Type <see cref="AnnotationTypes"/>
        /// </summary>
        public override AnnotationTypes AnnotationType
        {
            get
            {
                return AnnotationTypes.RTW;
            }
        }

        /// <summary>
        /// Retention window start location
        /// </summary>
        public DataPointStruct Start { get; private set; }

        /// <summary>
        /// Retention window end location
        /// </summary>
        public DataPointStruct End { get; private set; }
        /// <summary>
        /// Marker height 
        /// </summary>
        public float Offset { get; private set; }

        /// <summary>
        /// True if retention window is bellow chart detection limit
        /// </summary>
        public bool BelowDetectionLimit { get; private set; }

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="startX">start time</param>
        /// <param name="startY">start amplitude</param>
        /// <param name="endX">end time</param>
        /// <param name="endY">end amplitude</param>
        /// <param name="belowDetectionLimit">false -> above, true -> below</param>
        public RetentionWindowAnnotation(float startX, float startY, float endX, float endY, bool belowDetectionLimit)
        {
            // Start and End have private setters, so the window is fixed once built.
            Start = new DataPointStruct(startX, startY);
            End = new DataPointStruct(endX, endY);
            // The marker height is always 8 and cannot be set from outside.
            Offset = 8.0f;
            BelowDetectionLimit = belowDetectionLimit;
        }
    }

    /// <summary>
    /// Text annotation is drawn as rotated by 45 degrees string of text above peak, positioned at the peak top.
    /// <para />
    /// The text is not always derived from the peak's name, and is configured at Chromatogram analysis configuration.
    /// </summary>
    public class PeakTextAnnotation : ChartAnnotation
    {
        /// <summary>
        /// string to be displayed
        /// </summary>
        public string peakText;
        /// <summary>
        /// position of peak in chart
        /// </summary>
        public DataPointStruct position;

        /// <summary>
        /// Returns Annotation Type <see cref="AnnotationTypes"/>
        /// </summary>
        public override AnnotationTypes AnnotationType
        {
            get
            {
                return AnnotationTypes.PT;
            }
        }

        /// <summary>
        /// CTOR 
        /// </summary>
        /// <param name="peakText">The Text to be displayed</param>
        /// <param name="x">Time value of annotation position</param>
        /// <param name="y">Amplitude value of annotation position</param>
        public PeakTextAnnotation(string peakText, float x, float y)
        {
            // A null text is stored as given and is not replaced.
            this.peakText = peakText;
            position = new DataPointStruct(x, y);
        }
    }
}
