/*
 * Light chart palette with a flatter look. It uses LightGray for both frame and chart area and
 * Black for the foreground, ticks, axis lines, scales and description texts. It also sets
 * ChartGridStyle.None and ChartLineType.ThinSolid explicitly, where the other palettes leave both
 * enums at 0. Annotation, result and marker colors and most series colors follow ChartColors, but
 * series entry 0 is DarkGreen. As in the other palettes, every member is a get/set property that
 * stores any value without checks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;


namespace Siemens.MelveTra.GC.PresentationLogic.Chart.Colors
{
    public class ChartColorsUsa : IChartColors
    {
        public Color BackgroundFrame
        {
            get
            {
                return _backgroundFrame;
            }
            set
            {
                _backgroundFrame = value;
            }
        }
        /// <summary>
        /// The frame and the chart area share one color, LightGray.
        /// </summary>
        private Color _backgroundFrame = Color.LightGray;

        public Color BackgroundChart
        {
            get
            {
                return _backgroundChart;
            }
            set
            {
                _backgroundChart = value;
            }
        }
        private Color _backgroundChart = Color.LightGray;

        public Color GraphForeground
        {
            get
            {
                return _graphForeground;
            }
            set
            {
                _graphForeground = value;
            }
        }
        /// <summary>
        /// Black replaces the Gray that ChartColors uses. AxisTicks, AxisLines and both scales
        /// below do the same.
        /// </summary>
        private Color _graphForeground = Color.Black;

        public Color AxisTicks
        {
            get
            {
                return _axisTicks;
            }
            set
            {
                _axisTicks = value;
            }
        }
        private Color _axisTicks = Color.Black;

        public Color AxisLines
        {
            get
            {
                return _axisLines;
            }
            set
            {
                _axisLines = value;
            }
        }
        private Color _axisLines = Color.Black;

        public Color XAxisScale
        {
            get
            {
                return _xAxisScale;
            }
            set
            {
                _xAxisScale = value;
            }
        }
        private Color _xAxisScale = Color.Black;

        public Color YAxisScale
        {
            get
            {
                return _yAxisScale;
            }
            set
            {
                _yAxisScale = value;
            }
        }
        private Color _yAxisScale = Color.Black;

        public Color DescriptionTexts
        {
            get
            {
                return _descriptionTexts;
            }
            set
            {
                _descriptionTexts = value;
            }
        }
        /// <summary>
        /// Black, the same as in ChartColors.
        /// </summary>
        private Color _descriptionTexts = Color.Black;

        public Color FreeAnnotationText
        {
            get
            {
                return _freeAnnotationText;
            }
            set
            {
                _freeAnnotationText = value;
            }
        }
        /// <summary>
        /// Brown, the same as in ChartColors.
        /// </summary>
        private Color _freeAnnotationText = Color.Brown;

        public Color ResultGraph
        {
            get
            {
                return _resultGraph;
            }
            set
            {
                _resultGraph = value;
            }
        }
        /// <summary>
        /// Green, while series entry 0 is DarkGreen, so here the result graph color and the first
        /// series color differ.
        /// </summary>
        private Color _resultGraph = Color.Green;

        public Color UpperBorderLine
        {
            get
            {
                return _upperBorderLine;
            }
            set
            {
                _upperBorderLine = value;
            }
        }
        /// <summary>
        /// The upper, lower and average lines keep the shared Coral, Cyan and Magenta defaults.
        /// </summary>
        private Color _upperBorderLine = Color.Coral;

        public Color LowerBorderLine
        {
            get
            {
                return _lowerBorderLine;
            }
            set
            {
                _lowerBorderLine = value;
            }
        }
        private Color _lowerBorderLine = Color.Cyan;

        public Color AverageLine
        {
            get
            {
                return _averageLine;
            }
            set
            {
                _averageLine = value;
            }
        }
        private Color _averageLine = Color.Magenta;

        public List<Color> GraphColorList
        {
            get
            {
                return _graphColorList;
            }
            set
            {
                _graphColorList = value;
            }
        }
        /// <summary>
        /// The constructor fills it. The setter replaces the reference without copying and accepts
        /// null.
        /// </summary>
        private List<Color> _graphColorList;

        public ChartGridStyle GridStyle
        {
            get
            {
                return _gridStyle;
            }
            set
            {
                _gridStyle = value;
            }
        }
        /// <summary>
        /// This palette sets the grid style explicitly, so it does not rely on the enum's 0 value.
        /// </summary>
        private ChartGridStyle _gridStyle = ChartGridStyle.None;

        public ChartLineType LineType
        {
            get
            {
                return _lineType;
            }
            set
            {
                _lineType = value;
            }
        }
        /// <summary>
        /// Line type is explicitly ThinSolid rather than the enum's 0 value.
        /// </summary>
        private ChartLineType _lineType = ChartLineType.ThinSolid;

        public ChartColorsUsa() : base()
        {
            // The same eight series colors in the same order as ChartColors, except entry 0 is
            // DarkGreen instead of Green.
            _graphColorList = new List<Color>();
            _graphColorList.Add(Color.DarkGreen);
            _graphColorList.Add(Color.Coral);
            _graphColorList.Add(Color.CornflowerBlue);
            _graphColorList.Add(Color.Gold);
            _graphColorList.Add(Color.DeepPink);
            _graphColorList.Add(Color.Orange);
            _graphColorList.Add(Color.Chartreuse);
            _graphColorList.Add(Color.Brown);

        }

        /// <summary>
        /// No default, so Name is null until set.
        /// </summary>
        public string Name { get; set; }
    }
}
