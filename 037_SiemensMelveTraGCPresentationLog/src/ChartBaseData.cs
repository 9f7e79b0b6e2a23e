namespace Siemens.MelveTra.GC.PresentationLogic.Chart
{
    /// <summary>
    /// All data for a Chart-Control
    /// </summary>
    public class ChartBaseData
    {
        #region variables

        /// <summary>
        /// True means that this chart data need to be displayed
        /// </summary>
        internal bool _chartVisible;

        internal string _name;

        internal string _chartTitle;
        internal string _chartSubTitle;
        internal string _xAxisTitle;
        internal string _yAxisTitle;

        /// <summary>
        /// Max starts at the smallest float and min at the largest, so the first compared value
        /// always replaces both; with no data they stay at these extremes.
        /// </summary>
        internal float _yValueMax = float.MinValue;
        internal float _yValueMin = float.MaxValue;
        internal float _yValueAverage;

        /// <summary>
        /// The point count is a plain stored value and is not derived from any data here.
        /// </summary>
        internal int _pointCount = 0;

        #endregion

        #region properties
        /// <summary>
        /// True means that this chart data need to be displayed
        /// </summary>
        public bool ChartVisible
        {
            get { return _chartVisible; }
            set { _chartVisible = value; }
        }

        /// <summary>
        /// Visible name
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Visible title
        /// </summary>
        public string ChartTitle
        {
            get { return _chartTitle; }
            set { _chartTitle = value; }
        }

        /// <summary>
        /// Visible sub title
        /// </summary>
        public string ChartSubTitle
        {
            get { return _chartSubTitle; }
            set { _chartSubTitle = value; }
        }

        /// <summary>
        /// Visible unit of measurement for abscissa
        /// </summary>
        public string XAxisTitle
        {
            get { return _xAxisTitle; }
            set { _xAxisTitle = value; }
        }
        /// <summary>
        /// Visible unit of measurement for left ordinate
        /// </summary>
        public string YAxisTitle
        {
            get { return _yAxisTitle; }
            set { _yAxisTitle = value; }
        }

        /// <summary>
        /// Returns the amount of data points
        /// </summary>
        public virtual int PointCount
        {
            // Virtual so a subclass can compute the count from its own data instead.
            get
            {
                return _pointCount;
            }
            set
            {
                _pointCount = value;
            }
        }

        #endregion

        #region calculated values

        /// <summary>
        /// Returns the maximum y value
        /// </summary>
        public float YValueMax
        {
            get
            {
                return _yValueMax;
            }
            set
            {
                _yValueMax = value;
            }
        }

        /// <summary>
        /// Returns the minimum y value
        /// </summary>
        public float YValueMin
        {
            get { return _yValueMin; }
            set { _yValueMin = value; }
        }

        /// <summary>
        /// Returns the average y value
        /// </summary>
        public float YValueAverage
        {
            get { return _yValueAverage; }
            set {_yValueAverage = value; }
        }

        #endregion

        #region ctor
        public ChartBaseData()
        {
        }

        #endregion
    }
}
