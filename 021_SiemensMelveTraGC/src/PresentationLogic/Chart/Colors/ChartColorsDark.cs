/*
 * Dark chart palette with the same IChartColors members and property pattern as ChartColors. Its
 * defaults put a Black chart area inside a DarkGray frame, with White description text, Yellow
 * free annotations, a Lime result graph and a lighter series list. ChromatogramColorsDark derives
 * from it, and its constructor runs this one first, so every default and the series list here also
 * apply to the dark chromatogram palette.
 */
using System;
using System.Collections.Generic;
using System.Drawing;


namespace Siemens.MelveTra.GC.PresentationLogic.Chart.Colors
{
    public class ChartColorsDark : IChartColors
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
        /// DarkGray frame around the Black chart area set just below.
        /// </summary>
        private Color _backgroundFrame = Color.DarkGray;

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
        private Color _backgroundChart = Color.Black;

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
        /// Foreground, ticks, lines and both scales stay Gray, the same as in the light palettes.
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
        /// White, the reverse of the Black used for description texts in ChartColors and
        /// ChromatogramColors.
        /// </summary>
        private Color _descriptionTexts = Color.White;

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
        /// Yellow. ChromatogramColorsDark also uses Yellow for AnnotationTexts, so both annotation
        /// colors match in the dark chromatogram palette.
        /// </summary>
        private Color _freeAnnotationText = Color.Yellow;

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
        /// Lime, the same color as entry 0 of this palette's series list.
        /// </summary>
        private Color _resultGraph = Color.Lime;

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
        /// The border and average line defaults are unchanged from the light palettes: Coral, Cyan
        /// and Magenta.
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
        /// The constructor fills it. The setter replaces the reference without a copy and accepts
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
        /// No initializer, so GridStyle and LineType start at the enum value 0.
        /// ChromatogramColorsDark inherits them that way.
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

        public ChartColorsDark() : base()
        {
            // Keeps the light list's structure: Coral, Gold and Orange stay at positions 1, 3 and
            // 5. The other positions change: Green to Lime, CornflowerBlue to Cyan, DeepPink to
            // LightPink, Chartreuse to Beige, Brown to CadetBlue.
            _graphColorList = new List<Color>();
            _graphColorList.Add(Color.Lime);
            _graphColorList.Add(Color.Coral);
            _graphColorList.Add(Color.Cyan);
            _graphColorList.Add(Color.Gold);
            _graphColorList.Add(Color.LightPink);
            _graphColorList.Add(Color.Orange);
            _graphColorList.Add(Color.Beige);
            _graphColorList.Add(Color.CadetBlue);

        }

        /// <summary>
        /// Null until set. ChromatogramColorsDark inherits this property, so its Name also starts
        /// as null.
        /// </summary>
        public string Name { get; set; }
    }
}
