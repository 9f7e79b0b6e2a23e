using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Siemens.MelveTra.GC.PresentationLogic.Chart.Data
{
    /// <summary>
    /// Effectively 2-dimensional point
    /// </summary>
    public class DataPoint
    {
        private PointF _point;

        /// <summary>
        /// Returns and sets the two dimensional point
        /// </summary>
        public PointF Point
        {
            get
            {
                return _point;
            }
            set
            {
                // Copying X and Y into the existing field has the same effect as assigning the
                // struct whole, since PointF is a value type.
                _point.X = value.X;
                _point.Y = value.Y;
            }
        }

        /// <summary>
        /// CTOR with no parameters
        /// </summary>
        public DataPoint() { }

        /// <summary>
        /// CTOR with float typed values as parameters
        /// </summary>
        /// <param name="x">Time</param>
        /// <param name="y">Amplitude</param>
        public DataPoint(float x, float y)
        {
            Point = new PointF(x, y);
        }

        /// <summary>
        /// CTOR with double typed values as parameters
        /// </summary>
        /// <param name="x">time</param>
        /// <param name="y">amplitude</param>
        public DataPoint(Double x, Double y)
        {
            // Doubles are narrowed to float, so precision beyond about seven significant digits is
            // lost.
            Point = new PointF(Convert.ToSingle(x), Convert.ToSingle(y));
        }

        /// <summary>
        /// CTOR with PointF
        /// </summary>
        /// <param name="point">the point</param>
        public DataPoint(PointF point)
        {
            Point = point;
        }
    }

    /// <summary>
    /// A data graph
    /// </summary>
    public class DataGraph : List<DataPoint>
    {
        private string _name = "";
        /// <summary>
        /// Returns and sets the visible name of this graph
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        private CurvePlotting _plotMode;

        /// <summary>
        /// Returns and sets the enum <see cref="CurvePlotting"/>
        /// </summary>
        public CurvePlotting PlotMode
        {
            get { return _plotMode; }
            set { _plotMode = value; }
        }

        internal float _yValueMax = float.MinValue;
        /// <summary>
        /// The maximum value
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
        internal float _yValueMin = float.MaxValue;
        /// <summary>
        /// The minimum value
        /// </summary>
        public float YValueMin
        {
            get { return _yValueMin; }
            set { _yValueMin = value; }
        }
        /// <summary>
        /// The average starts at the smallest float, so it stays at that value until a calculation
        /// runs.
        /// </summary>
        internal float _yValueAverage = float.MinValue;
        /// <summary>
        /// The average value
        /// </summary>
        public float YValueAverage
        {
            get { return _yValueAverage; }
            set { _yValueAverage = value; }
        }

        /// <summary>
        /// CTOR with no initial values
        /// </summary>
        public DataGraph() { }

        /// <summary>
        /// CTOR with initial datapoints
        /// </summary>
        /// <param name="y">y values</param>
        /// <param name="x">x values</param>
        /// <param name="name">name of data series</param>
        /// <param name="calculateOtherValues">true, if minimum, maximum and average should be calculated</param>
        public DataGraph(float[] y, float[] x, string name, bool calculateOtherValues)
        {
            float total = 0.0f;
            _name = name;
            // The x array must be at least as long as y, otherwise indexing throws; extra x values
            // are ignored.
            for (int i = 0; i < y.Length; ++i)
            {
                DataPoint point = new DataPoint(x[i], y[i]);
                this.Add(point);
                if (calculateOtherValues)
                {
                    if (this._yValueMin > y[i])
                    {
                        this._yValueMin = y[i];
                    }
                    if (this._yValueMax < y[i])
                    {
                        this._yValueMax = y[i];
                    }
                    total += y[i];
                }
            }

            if (calculateOtherValues)
            {
                // With an empty y array this is 0 divided by 0 and yields NaN.
                this._yValueAverage = total / y.Length;
            }
        }

        /// <summary>
        /// Calculates the minimum, maximum and averaging values
        /// </summary>
        public void CalculateMinMaxAverage()
        {
            float total = 0.0f;
            // Min and max are reset first so a recalculation is not biased by earlier values.
            this._yValueMin = float.MaxValue;
            this._yValueMax = float.MinValue;

            foreach (DataPoint point in this)
            {
                if (this._yValueMin > point.Point.Y)
                {
                    this._yValueMin = point.Point.Y;
                }
                if (this._yValueMax < point.Point.Y)
                {
                    this._yValueMax = point.Point.Y;
                }
                total += point.Point.Y;
            }

            // An empty graph gives NaN here, while min and max keep their start extremes.
            this._yValueAverage = total / this.Count;
        }

        object _graphLock = new object();
        /// <summary>
        /// Updates the list of points
        /// </summary>
        /// <param name="list">list of points</param>
        public void UpdatePoints(List<PointF> list)
        {
            // Clearing and refilling under one lock keeps GetPoints from seeing a half-filled
            // list.
            lock (_graphLock)
            {
                this.Clear();

                DataPoint point;
                for (int j = 0; j < list.Count; ++j)
                {
                    point = new DataPoint(list[j]);
                    this.Add(point);
                }
            }
        }

        /// <summary>
        /// Adds new points to the list
        /// </summary>
        /// <param name="list">list of points</param>
        public void AddPoints(List<PointF> list)
        {
            lock (_graphLock)
            {
                // As many old points are dropped from the front as new ones arrive, capped at the
                // current count; e.g. 10 held and 3 added leaves 10, while 2 held and 5 added
                // leaves 5.
                int index = list.Count;
                if (index > this.Count)
                {
                    index = this.Count;
                }
                this.RemoveRange(0, index);

                DataPoint point;
                for (int j = 0; j < list.Count; ++j)
                {
                    point = new DataPoint(list[j]);
                    this.Add(point);
                }
            }
        }

        /// <summary>
        /// Returns the array of datapoint
        /// </summary>
        /// <returns></returns>
        public DataPoint[] GetPoints()
        {
            DataPoint[] list = null;
            lock (_graphLock)
            {
                // The copy is made under the lock so the caller gets a snapshot that later updates
                // do not change.
                list = this.ToArray();
            }
            return list;
        }

        /// <summary>
        /// Returns the LEFT-bounded index of the points belonging to 'y'
        /// </summary>
        /// <param name="x">The x-param of the function</param>
        /// <returns>If 'x' is smaller than the smallest x-value in the graph points 0 is returned, else the largest index</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">The datas container does not contain any elements.</exception>
        public int IndexForX(float x)
        {
            // A single point needs no search and is checked before the empty case.
            if (this.Count == 1)
            {
                return 0;
            }
            if (this.Count == 0)
            {
                throw new ArgumentOutOfRangeException();
            }

            // The first guess assumes even spacing from the first two points; e.g. points at 0,
            // 0.5, 1.0 and x = 0.74 give 1.48, rounded to 1.
            double tempIndex = (x - this[0].Point.X);
            tempIndex /= Convert.ToDouble(this[1].Point.X - this[0].Point.X);

            int index = Convert.ToInt32(Math.Round(tempIndex));
            index = Math.Max(0, Math.Min(index, this.Count - 1));

            var iter = this.FindDirection(index, x);
            if (iter == Direction.IsNearest)
            {
                return index;
            }

            return this.FindNearestIndex(index, x, iter);
        }

        private int FindNearestIndex(int index, float x, Direction iter)
        {
            // Steps one index at a time until the direction is IsNearest or OutOfBound.
            for (; iter == Direction.Lower || iter == Direction.Higher; iter = this.FindDirection(index, x))
            {
                if (iter == Direction.Lower)
                {
                    index--;
                }
                if (iter == Direction.Higher)
                {
                    index++;
                }
            }

            return index;
        }

        private enum Direction : int
        {
            IsNearest, Lower, Higher, OutOfBound
        };


        private Direction FindDirection(int index, float x)
        {
            // At the last index the point is accepted unless its X is beyond x.
            if ((index + 1) == this.Count)
            {
                var point = this[index].Point;
                if (point.X > x)
                {
                    return Direction.Lower;
                }
                return Direction.IsNearest;
            }

            if (index >= this.Count)
            {
                return Direction.OutOfBound;
            }

            // At the first index any x to the left of the next X counts as found.
            if (index == 0)
            {
                var point = this[index + 1].Point;
                if (point.X > x)
                {
                    return Direction.IsNearest;
                }
            }

            var currentX = this[index].Point.X;
            var nextX = this[index + 1].Point.X;

            // Found when x lies in the half-open interval from this point up to the next one.
            if (currentX <= x && nextX > x)
            {
                return Direction.IsNearest;
            }
            if (currentX >= x && nextX > x)
            {
                return Direction.Lower;
            }
            if (currentX < x && nextX <= x)
            {
                return Direction.Higher;
            }

            throw new Exception();
        }

        /// <summary>
        /// Requests the Y value for a specific X value
        /// </summary>
        /// <param name="x"> The value of the x position from which the associated y value is requested.</param>
        /// <returns>The y value of the point which is the neighbor of 'x' from the left side.</returns>
        public float ValueAt(float x)
        {
            // Any exception from the index search surfaces to the caller here.
            return this[this.IndexForX(x)].Point.Y;
        }

    }
}
