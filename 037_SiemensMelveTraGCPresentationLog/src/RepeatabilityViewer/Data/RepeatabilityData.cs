using System;
using System.Collections.Generic;
using System.Windows;
using Siemens.MelveTra.GC.PresentationLogic.Chart.Data;
using System.Windows.Documents;

namespace Siemens.MelveTra.GC.PresentationLogic.Chart.RepeatabilityViewer.Data
{
    /// <summary>
    /// This class holds the repeatability data, which are a list of DataPointAndTime objects
    /// </summary>
    /// <seealso cref="ChartBaseData" />
    public class RepeatabilityData : ChartBaseData
    {
        /// <summary>
        /// The chart XYcoords display format
        /// </summary>
        private string _chartXYcoordinatesDisplayFormat = "Time: {0:##0.0000000} Seconds - Amplitude: {1:##0.000}";

        /// <summary>
        /// Gets or sets the chart XYcoordinates display format.
        /// </summary>
        /// <value>
        /// The chart XYcoordinates display format.
        /// </value>
        public string ChartXYcoordinatesDisplayFormat
        {
            // The format string takes two arguments: {0} is the time with seven decimals and {1}
            // the amplitude with three, so 1.5 and 0.25 show as 1.5000000 and 0.250.
            get { return _chartXYcoordinatesDisplayFormat; }
            set { _chartXYcoordinatesDisplayFormat = value; }
        }

        /// <summary>
        /// Colors used in the Repeatability chart
        /// </summary>
        private IChartColors _colors = new ChromatogramColors();

        /// <summary>
        /// Gets or sets the colors.
        /// </summary>
        /// <value>
        /// The colors.
        /// </value>
        public IChartColors Colors
        {
            get { return _colors; }
            // Defaults to chromatogram colours until another IChartColors is assigned.
            set { _colors = value; }
        }

        /// <summary>
        /// Our Reapeatability has a graph with points
        /// </summary>
        private List<DataPointAndTime> _results;

        /// <summary>
        /// Gets or sets the repeatability curves in the results list.
        /// </summary>
        /// <value>
        /// The results.
        /// </value>
        public List<DataPointAndTime> Results
        {
            get { return _results; }
            set { _results = value; }
        }

        /// <summary>
        /// Gets the point count.
        /// </summary>
        /// <value>
        ///   <c>0</c> if <c>this.Results</c> is <c>null</c>;
        ///   otherwise, the count of the <c>this.Results</c> collection.
        /// </value>
        public override int PointCount
        {
            get
            {
                // A repeatability result that was never loaded reports zero points instead of
                // throwing.
                if (Results == null)
                {
                    return 0;
                }
                return Results.Count; 
            }
            set
            {
                // The count always follows the Results list, so assigning it throws instead of
                // storing a value that could disagree.
                throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Flag if the extra coordinate display is used.
        /// </summary>
        private bool _useExtraCoordinateDisplay = false;

        /// <summary>
        /// Gets or sets flag if the extra coordinate display is used.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the extra coordinate display is used; otherwise, <c>false</c>.
        /// </value>
        public bool UseExtraCoordinateDisplay
        {
            get { return _useExtraCoordinateDisplay; }
            set { _useExtraCoordinateDisplay = value; }
        }

        /// <summary>
        /// FreeAnnotations or text labels can be displayed in all charts
        /// </summary>
        private List<FreeAnnotation> _freeAnnotations = null;

        /// <summary>
        /// Gets or sets the free annotations.
        /// </summary>
        /// <value>
        /// The free annotations.
        /// </value>
        public List<FreeAnnotation> FreeAnnotations
        {
            // Starts as null, not as an empty list, so callers must check for null before
            // iterating.
            get { return _freeAnnotations; }
            set { _freeAnnotations = value; }
        }

        /// <summary>
        /// The flag if free annotations are accepted by user in this Repeatability Viewer chart
        /// </summary>
        private bool _accecptFreeAnnotations = false;

        /// <summary>
        /// Gets or sets if free annotations will be accepted.
        /// </summary>
        /// <value>
        ///   <c>true</c> if free annotations will be accepted; otherwise, <c>false</c>.
        /// </value>
        public bool AccecptShowFreeAnnotations
        {
            get { return _accecptFreeAnnotations; }
            set { _accecptFreeAnnotations = value; }
        }
    }
}
