/*
 * Describes the full light chromatogram palette. It has the same thirteen chart colors, series
 * list, grid style and line type as the IChartColors palettes, plus six colors for peak lines,
 * baselines and annotation text, all exposed through IChromatogramColors. The class does not
 * derive from ChartColors; it repeats those members with their own initializers, so a default
 * changed in one class is not seen by the other. ChromatogramColorsDark gives the dark counterpart
 * by deriving from ChartColorsDark and adding only the six extra colors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Siemens.MelveTra.GC.PresentationLogic.Chart
{
    /// <summary>
    /// Farben für das Diagramm
    /// </summary>
    [Serializable]
    public class ChromatogramColors : IChromatogramColors
    {
        /// <summary>
        /// These three fields have no initializer. The constructor fills _graphColorList, while
        /// _gridStyle and _lineType hold the enum value 0 until set.
        /// </summary>
        private List<Color> _graphColorList;
        private ChartGridStyle _gridStyle;
        private ChartLineType _lineType;

        /// <summary>
        /// Starts as the class name, so Name is not null on a new instance unless a caller sets it
        /// so.
        /// </summary>
        private string _name = "ChromatogramColors";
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

        /// <summary>
        /// The frame defaults to LightGray and the chart area to White, as in ChartColors.
        /// </summary>
        private Color _backgroundFrame = Color.LightGray;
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

        private Color _backgroundChart = Color.White;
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

        /// <summary>
        /// All five foreground, tick, line and scale colors start as Gray, each in its own field.
        /// </summary>
        private Color _graphForeground = Color.Gray;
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

        private Color _axisTicks = Color.Gray;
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

        private Color _axisLines = Color.Gray;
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

        private Color _xAxisScale = Color.Gray;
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

        private Color _yAxisScale = Color.Gray;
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

        /// <summary>
        /// Description texts default to Black. Both annotation colors, FreeAnnotationText and
        /// AnnotationTexts, default to Brown.
        /// </summary>
        private Color _descriptionTexts = Color.Black;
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

        private Color _freeAnnotationText = Color.Brown;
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
        /// Green, the same color as entry 0 of the constructor's series list.
        /// </summary>
        private Color _resultGraph = Color.Green;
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
        /// Coral upper, Cyan lower and Magenta average lines are the same defaults every chart
        /// palette class uses.
        /// </summary>
        private Color _upperBorderLine = Color.Coral;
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

        private Color _lowerBorderLine = Color.Cyan;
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

        private Color _averageLine = Color.Magenta;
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

        /// <summary>
        /// The setter swaps the whole list reference and keeps no copy, so later changes to the
        /// caller's list show through this property.
        /// </summary>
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
        /// Peak lines default to Red.
        /// </summary>
        private Color _peakLine = Color.Red;
        public Color PeakLine
        {
            get
            {
                return _peakLine;
            }
            set
            {
                _peakLine = value;
            }
        }

        /// <summary>
        /// Defaults to Magenta, the same color as AverageLine.
        /// </summary>
        private Color _peakLineBDL = Color.Magenta;
        public Color PeakLineBDL
        {
            get
            {
                return _peakLineBDL;
            }
            set
            {
                _peakLineBDL = value;
            }
        }

        /// <summary>
        /// BaseLine and BaseLineBorder default to Red; only BaseLineBorderRight differs, defaulting
        /// to Blue.
        /// </summary>
        private Color _baseLine = Color.Red;
        public Color BaseLine
        {
            get
            {
                return _baseLine;
            }
            set
            {
                _baseLine = value;
            }
        }

        private Color _baseLineBorder = Color.Red;
        public Color BaseLineBorder
        {
            get
            {
                return _baseLineBorder;
            }
            set
            {
                _baseLineBorder = value;
            }
        }

        private Color _baseLineBorderRight = Color.Blue;
        public Color BaseLineBorderRight
        {
            get
            {
                return _baseLineBorderRight;
            }
            set
            {
                _baseLineBorderRight = value;
            }
        }

        /// <summary>
        /// Brown, the same as FreeAnnotationText. ChromatogramColorsDark uses Yellow for both.
        /// </summary>
        private Color _annotationTexts = Color.Brown;
        public Color AnnotationTexts
        {
            get
            {
                return _annotationTexts;
            }
            set
            {
                _annotationTexts = value;
            }
        }

        /// <summary>
        /// Fills the same eight series colors, in the same order, as ChartColors. There is no
        /// explicit base() call, which behaves the same because object is the base type.
        /// </summary>
        public ChromatogramColors()
        {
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

    }
}
