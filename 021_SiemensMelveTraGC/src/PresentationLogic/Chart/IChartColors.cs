/*
 * Describes a chart colour set: colours for the frame, chart area, axes, scales, texts, result
 * graph, limit lines and average line, plus a list of graph colours. Each set also has a grid
 * style and a line type. It extends IColorSetting, so every set carries a Name. All members can be
 * set, so a set can be edited in place.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Siemens.MelveTra.GC.PresentationLogic.Chart
{
    public enum ChartGridStyle
    {
        /// <summary>
        /// Only Both is explicit; YAxis, XAxis and None count up from it as 1, 2 and 3, so
        /// inserting a member renumbers those after it.
        /// </summary>
        Both = 0,
        YAxis,
        XAxis,
        None
    }

    public enum ChartLineType
    {
        /// <summary>
        /// Values 0 to 6 are explicit and follow declaration order.
        /// </summary>
        ExtraThinSolid = 0,
        MediumThinSolid = 1,
        ThinSolid = 2,
        MediumSolid = 3,
        MediumThickSolid = 4,
        ThickSolid = 5,
        ExtraThickSolid = 6
    }

    public interface IChartColors : IColorSetting
    {
        Color BackgroundFrame
        {
            get;
            set;
        }

        Color BackgroundChart
        {
            get;
            set;
        }

        Color GraphForeground
        {
            get;
            set;
        }

        Color AxisTicks
        {
            get;
            set;
        }

        Color AxisLines
        {
            get;
            set;
        }

        Color XAxisScale
        {
            get;
            set;
        }

        Color YAxisScale
        {
            get;
            set;
        }

        Color DescriptionTexts
        {
            get;
            set;
        }

        Color FreeAnnotationText
        {
            get;
            set;
        }

        Color ResultGraph
        {
            get;
            set;
        }

        Color UpperBorderLine
        {
            get;
            set;
        }

        Color LowerBorderLine
        {
            get;
            set;
        }

        Color AverageLine
        {
            get;
            set;
        }

        /// <summary>
        /// The setter replaces the whole list; items can also be changed through the returned list
        /// itself.
        /// </summary>
        List<Color> GraphColorList
        {
            get;
            set;
        }

        ChartGridStyle GridStyle
        {
            get;
            set;
        }

        ChartLineType LineType
        {
            get;
            set;
        }
    }
}
