/*
 * Extends ChartColorsUsa with six chromatogram colours for peak lines, baselines and annotation
 * text. Each colour is a settable property backed by a field with a fixed default.
 */
using System.Drawing;
namespace Siemens.MelveTra.GC.PresentationLogic.Chart.Colors
{
    public class ChromatogramColorsUsa : ChartColorsUsa, IChromatogramColors
    {
        private Color _peakLine = Color.Red;
        public Color PeakLine { get { return _peakLine; } set { _peakLine = value; } }

        private Color _peakLineBDL = Color.Magenta;
        public Color PeakLineBDL { get { return _peakLineBDL; } set { _peakLineBDL = value; } }

        private Color _baseLine = Color.Red;
        public Color BaseLine { get { return _baseLine; } set { _baseLine = value; } }

        private Color _baseLineBorder = Color.Red;
        public Color BaseLineBorder { get { return _baseLineBorder; } set { _baseLineBorder = value; } }

        /// <summary>
        /// Peak line, baseline and the left baseline border default to red, while the right border
        /// defaults to blue, so the two borders differ unless changed.
        /// </summary>
        private Color _baseLineBorderRight = Color.Blue;
        public Color BaseLineBorderRight { get { return _baseLineBorderRight; } set { _baseLineBorderRight = value; } }

        private Color _annotationTexts = Color.DarkBlue;
        public Color AnnotationTexts { get { return _annotationTexts; } set { _annotationTexts = value; } }
    }
}
