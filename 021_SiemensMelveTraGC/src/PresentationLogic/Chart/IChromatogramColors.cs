/*
 * Extends the chart colour set with chromatogram colours for annotation text, the peak line and
 * its BDL variant, the baseline, and the baseline borders. As a result, one object holds every
 * colour a chromatogram chart uses.
 */
using System.Drawing;


namespace Siemens.MelveTra.GC.PresentationLogic.Chart
{
    public interface IChromatogramColors : IChartColors
    {
        Color AnnotationTexts
        {
            get;
            set;
        }

        Color PeakLine
        {
            get;
            set;
        }

        Color PeakLineBDL
        {
            get;
            set;
        }

        Color BaseLine
        {
            get;
            set;
        }

        Color BaseLineBorder
        {
            get;
            set;
        }

        Color BaseLineBorderRight
        {
            get;
            set;
        }
    }
}
