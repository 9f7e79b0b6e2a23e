using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;

namespace Siemens.MelveTra.GC.PresentationLogic.Chart.Data
{
    /// <summary>
    /// This class represents a list of DataPoints which refer to each other in time.
    /// DataPoints are used to display in the chart.
    /// </summary>
    public class DataGraphAndTime : List<DataPointAndTime>
    {
        /// <summary>
        /// Name of this data graph
        /// </summary>
        private string _name = "";

        /// <summary>
        /// Gets or sets the name of this data graph.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// The maximium Y-value in this data graph
        /// </summary>
        internal float _yValueMax = float.MinValue;

        /// <summary>
        /// Gets the maximum Y-value in this data graph.
        /// </summary>
        /// <value>
        /// The maximum Y-value in this data graph.
        /// </value>
        public float YValueMax 
        { 
            // These read-only values are only updated by the constructor or by
            // CalculateMinMaxAverage, not when points are added later.
            get { return _yValueMax; } 
        }

        /// <summary>
        /// The minimum Y-value in this data graph
        /// </summary>
        internal float _yValueMin = float.MaxValue;

        /// <summary>
        /// Gets the minimum Y-value in this data graph.
        /// </summary>
        /// <value>
        /// The minimum Y-value in this data graph.
        /// </value>
        public float YValueMin 
        { 
            get { return _yValueMin; } 
        }

        /// <summary>
        /// The average Y-value in this data graph
        /// </summary>
        internal float _yValueAverage = float.MinValue;

        /// <summary>
        /// Gets the average Y-value in this data graph.
        /// </summary>
        /// <value>
        /// The average Y-value in this data graph.
        /// </value>
        public float YValueAverage 
        {
            get { return _yValueAverage; } 
        }

        /// <summary>
        /// Constructor for a DataGraphAndTime object, which holds DataPointAndTime objects in a list.
        /// </summary>
        public DataGraphAndTime()
            : base()
        {
        }

        /// <summary>
        /// Constructor for a DataGraphAndTime object.
        /// This constructor will create a list of DataPointAndTime objects.
        /// </summary>
        /// <para>
        /// <param name="y">Collection of y-values</param>
        /// <param name="x">Collection of x-values</param>
        /// <param name="ts">Collection of timestamps</param>
        /// <param name="name">Name of this data graph</param>
        /// <param name="calculateOtherValues">Flag to calculate Min/Max/Average values</param>
        /// </para>
        public DataGraphAndTime(float[] y, float[] x, DateTime[] ts, string name, bool calculateOtherValues)
        {
            float average = 0;
            _name = name;
            // The x and timestamp arrays are read with the index of y, so each must hold at least
            // y.Length entries or this throws an IndexOutOfRangeException.
            for (int i = 0; i < y.Length; i++)
            {
                DataPointAndTime dpt = new DataPointAndTime(y[i], x[i], ts[i]);
                Add(dpt);

                // Without the flag, the minimum, maximum and average keep their start values
                // (MaxValue, MinValue, MinValue), which callers must not take as real data.
                if (calculateOtherValues)
                {
                    if (_yValueMin > y[i])
                    {
                        _yValueMin = y[i];
                    }
                    if (_yValueMax < y[i])
                    {
                        _yValueMax = y[i];
                    }
                    // The sum is kept in a float, so on long runs small values lose precision
                    // against a large total.
                    average += y[i];

                }
            }

            if (calculateOtherValues)
            {
                // Dividing a float by zero does not throw: empty arrays leave the average NaN
                // while the minimum and maximum keep their start values.
                _yValueAverage = average / y.Length;
            }
        }

        /// <summary>
        /// Calculate the Min- Max- And Average values new
        /// </summary>
        public void CalculateMinMaxAverage()
        {
            float average = 0;

            //reset the values
            _yValueMin = float.MaxValue;
            // Both are reset before the scan so that points removed since the last calculation no
            // longer affect the range; for Y values 2, 5 and 8 the result is a minimum of 2, a
            // maximum of 8 and an average of 5.
            _yValueMax = float.MinValue;

            foreach (DataPointAndTime dpt in this)
            {
                if (_yValueMin > dpt.Point.Y)
                {
                    _yValueMin = dpt.Point.Y;
                }
                if (_yValueMax < dpt.Point.Y)
                {
                    _yValueMax = dpt.Point.Y;
                }
                average += dpt.Point.Y;
            }
            // An empty graph gives 0 / 0, which is NaN for floats, while the minimum stays
            // float.MaxValue and the maximum float.MinValue.
            _yValueAverage = average / this.Count;
        }
    }
}
