/*
 * Holds the light default chart palette as a settings object: thirteen single colors, an ordered
 * list of series colors, a grid style, a line type and a name. Each member is a get/set property
 * over a private field, with no checks. Its defaults for the members it shares with
 * ChromatogramColors are the same values, so either object gives the same light chart look
 * wherever IChartColors is read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Siemens.MelveTra.GC.PresentationLogic.Chart;


/// <summary>
/// Klasse, mit der die Standard-Farbe des Chromatographen festgelegt wird.
/// </summary>
/// 
namespace Siemens.MelveTra.GC.DataAccess.LocalDataAccess.LocalSettings
{
    /// <summary>
    /// Marks all fields, including the color list, for runtime serialization. The initializers and
    /// the constructor supply values only to newly constructed instances.
    /// </summary>
    [Serializable]
    public class ChartColors : IChartColors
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
        /// The frame defaults to LightGray and the chart area inside it to White.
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
        private Color _backgroundChart = Color.White;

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
        /// GraphForeground, AxisTicks, AxisLines and both axis scales all start as Gray. Each is a
        /// separate field, so changing one leaves the others at Gray.
        /// </summary>
        private Color _graphForeground = Color.Gray;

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
        private Color _axisTicks = Color.Gray;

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
        private Color _axisLines = Color.Gray;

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
        private Color _xAxisScale = Color.Gray;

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
        private Color _yAxisScale = Color.Gray;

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
        /// Description texts default to Black, while free annotation text defaults to Brown, the
        /// same color as the last series entry.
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
        /// Green, the same color as entry 0 of the series list built in the constructor.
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
        /// The upper border, lower border and average lines default to Coral, Cyan and Magenta.
        /// ChartColorsDark and ChartColorsUsa use the same three.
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
        /// The constructor fills this list. The setter replaces the reference itself, so a caller
        /// may store null or an empty list, and nothing here restores the eight defaults.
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
        /// This field and _lineType have no initializer, so they hold default(ChartGridStyle) and
        /// default(ChartLineType), the enum value 0, until set.
        /// </summary>
        private ChartGridStyle _gridStyle;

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
        private ChartLineType _lineType;

        public ChartColors()
            : base()
        {
            // Builds the eight series colors in fixed order: Green, Coral, CornflowerBlue, Gold,
            // DeepPink, Orange, Chartreuse, Brown. ChromatogramColors builds the identical list.
            _graphColorList = new List<Color>();
            _graphColorList.Add(Color.Green);
            _graphColorList.Add(Color.Coral);
            _graphColorList.Add(Color.CornflowerBlue);
            _graphColorList.Add(Color.Gold);
            _graphColorList.Add(Color.DeepPink);
            _graphColorList.Add(Color.Orange);
            _graphColorList.Add(Color.Chartreuse);
            _graphColorList.Add(Color.Brown);

        }

        /// <summary>
        /// Has no default, so Name is null until set. ChromatogramColors instead starts with
        /// "ChromatogramColors".
        /// </summary>
        public string Name { get; set; }
    }
}
