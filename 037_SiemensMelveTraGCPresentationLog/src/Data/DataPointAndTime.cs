using System;
using System.Drawing;

namespace Siemens.MelveTra.GC.PresentationLogic.Chart.Data
{
    /// <summary>
    /// This class represents one DataPoint which refers a timestamp.
    /// The DataPoints are used to display in the chart.
    /// </summary>
    public class DataPointAndTime : DataPoint
    {
        /// <summary>
        /// The time when the measurement was done.
        /// </summary>
        private DateTime _time;

        /// <summary>
        /// Gets or sets the time when the measurement was done.
        /// </summary>
        /// <value>
        /// The time when the measurement was done.
        /// </value>
        public DateTime Time
        {
            // The timestamp is stored next to the point and plays no part in its X coordinate.
            get { return _time; }
            set { _time = value; }
        }

        /// <summary>
        /// Constructor for a DataPointAndTime object, which references to one dimension in time.
        /// </summary>
        /// <para>
        /// <param name="y">The value on the y-axis</param>
        /// <param name="x">The value on the x-axis</param>
        /// <param name="ts">The time of this data point</param>
        /// </para>
        public DataPointAndTime(float y, float x, DateTime ts)
        {
            // PointF takes x first, so the y-first parameter order is swapped here; passing (y, x)
            // directly would put the measurement on the wrong axis.
            Point = new PointF(x, y);
            _time = ts;
        }
    }
}
