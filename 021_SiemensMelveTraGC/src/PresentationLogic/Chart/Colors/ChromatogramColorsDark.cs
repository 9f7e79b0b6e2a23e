/*
 * Dark chromatogram palette that inherits every chart color, the series list, grid style, line
 * type and Name from ChartColorsDark, and adds the six IChromatogramColors colors. Those six keep
 * the ChromatogramColors defaults, except AnnotationTexts, which is Yellow like ChartColorsDark's
 * FreeAnnotationText.
 */
using Siemens.MelveTra.GC.PresentationLogic.Chart;
using System.Drawing;

namespace Siemens.MelveTra.GC.PresentationLogic.Chart.Colors
{
    public class ChromatogramColorsDark : ChartColorsDark, IChromatogramColors
    {
        /// <summary>
        /// Peak line Red and PeakLineBDL Magenta, as in ChromatogramColors.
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
        /// Both baseline colors default to Red, and the right border to Blue.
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
        /// Yellow, where ChromatogramColors uses Brown.
        /// </summary>
        private Color _annotationTexts = Color.Yellow;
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
        /// base() runs the ChartColorsDark constructor, which builds the dark series list; this
        /// constructor adds nothing.
        /// </summary>
        public ChromatogramColorsDark() : base()
        {
        }
    }

}
