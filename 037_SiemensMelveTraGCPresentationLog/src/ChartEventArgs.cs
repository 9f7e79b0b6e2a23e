using System;

namespace Siemens.MelveTra.GC.PresentationLogic.Chart
{
    /// <summary>
    /// Chart event args
    /// </summary>
    public class ChartEventArgs: EventArgs
    {

        private double _time;
        /// <summary>
        /// Time
        /// </summary>
        public double Time
        {
            get
            {
                return _time;
            }
            set
            {
                _time = value;
            }
        }
        private double _amplitude;
        /// <summary>
        /// Amplitude
        /// </summary>
        public double Amplitude
        {
            get
            {
                return _amplitude;
            }
            set
            {
                _amplitude = value;
            }
        }

        /// <summary>
        /// Text defaults to an empty string, not null, for the constructors that take no text.
        /// </summary>
        private string _text = "";
        /// <summary>
        /// Free text if available
        /// </summary>
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
            }
        }

        /// <summary>
        /// Unknown is the default until a constructor sets the real sub chart type.
        /// </summary>
        private SubChartType _subChartType = SubChartType.Unknown;
        /// <summary>
        /// type of sub chart
        /// </summary>
        public SubChartType SubChartType
        {
            get
            {
                return _subChartType;
            }
            set
            {
                _subChartType = value;
            }
        }

        private double _xMin = 0;
        /// <summary>
        /// left
        /// </summary>
        public double XMin
        {
            get { return _xMin; }
            set { _xMin = value; }
        }
        private double _xMax = 0;
        /// <summary>
        /// right
        /// </summary>
        public double XMax
        {
            get { return _xMax; }
            set { _xMax = value; }
        }
        private double _yMin = 0;
        /// <summary>
        /// bottom
        /// </summary>
        public double YMin
        {
            get { return _yMin; }
            set { _yMin = value; }
        }
        private double _yMax = 0;
        /// <summary>
        /// top
        /// </summary>
        public double YMax
        {
            get { return _yMax; }
            set { _yMax = value; }
        }

        /// <summary>
        /// Minus one marks that no series was selected; only the index constructor sets a real
        /// value.
        /// </summary>
        private int _subsetIndex = -1;
        /// <summary>
        /// The index of the subset of points
        /// </summary>
        public int SubsetIndex
        {
            get { return _subsetIndex; }
            set { _subsetIndex = value; }
        }

        /// <summary>
        /// Minus one marks that no data point was selected.
        /// </summary>
        private int _dataPointIndex = -1;
        /// <summary>
        /// The index of that data point
        /// </summary>
        public int DataPointIndex
        {
            get { return _dataPointIndex; }
            set { _dataPointIndex = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="time">Time</param>
        /// <param name="amplitude">Amplitude</param>
        /// <param name="text">Text</param>
        /// <param name="subChartType">type of subchart</param>
        public ChartEventArgs(double time, double amplitude, string text, SubChartType subChartType)
        {
            // This constructor is for a single clicked point with text; the range fields stay
            // zero.
            _time = time;
            _amplitude = amplitude;
            // The text is stored as passed, so a null argument gives a null Text unlike the other
            // constructors.
            _text = text;
            _subChartType = subChartType;
            _xMin = 0;
            _yMin = 0;
            _xMax = 0;
            _yMax = 0;
            _subsetIndex = -1;
            _dataPointIndex = -1;

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="time">Time</param>
        /// <param name="amplitude">Amplitude</param>
        /// <param name="subChartType">type of subchart</param>
        public ChartEventArgs(double time, double amplitude, SubChartType subChartType)
        {
            _time = time;
            _amplitude = amplitude;
            _subChartType = subChartType;
            _text = "";
            _xMin = 0;
            _yMin = 0;
            _xMax = 0;
            _yMax = 0;
            _subsetIndex = -1;
            _dataPointIndex = -1;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="time">Time</param>
        /// <param name="subChartType">type of subchart</param>
        public ChartEventArgs(double time, SubChartType subChartType)
        {
            // Amplitude is set to zero when only a time is known.
            _time = time;
            _subChartType = subChartType;
            _amplitude = 0;
            _text = "";
            _xMin= 0;
            _yMin= 0;
            _xMax= 0;
            _yMax= 0;
            _subsetIndex = -1;
            _dataPointIndex = -1;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xMin">Left</param>
        /// <param name="yMin">Bottom</param>
        /// <param name="xMax">Right</param>
        /// <param name="yMax">Top</param>
        /// <param name="subChartType">type of subchart</param>
        public ChartEventArgs(double xMin, double yMin, double xMax, double yMax, SubChartType subChartType)
        {
            // This constructor describes a rectangular range, so time and amplitude are zero.
            _xMin = xMin;
            _yMin = yMin;
            _xMax = xMax;
            _yMax = yMax;
            _subChartType = subChartType;
            _time = 0;
            _amplitude= 0;
            _text = "";
            _subsetIndex = -1;
            _dataPointIndex = -1;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="subSetIndex">the index of the data series</param>
        /// <param name="dataPointIndex">the index of the data point</param>
        /// <param name="x">the x value of the selected item</param>
        /// <param name="y">the y value of the selected item</param>
        /// <param name="subChartType">the type of the chart</param>
        public ChartEventArgs(int subSetIndex, int dataPointIndex, double x, double y, SubChartType subChartType)
        {
            // The selected item's X and Y are stored as time and amplitude so listeners can read
            // them the same way as a plain click.
            _time = x;
            _amplitude = y;
            _subsetIndex = subSetIndex;
            _dataPointIndex = dataPointIndex;
            _subChartType = subChartType;
            _text = "";

            _xMin = 0;
            _yMin= 0;
            _xMax= 0;
            _yMax= 0;
        }

    }
}
