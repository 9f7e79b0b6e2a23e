/*
 * Builds a movable, selectable chart text annotation from a stored chromatogram annotation, and
 * copies an edited chart annotation's text, color, alignment, font and position back into that
 * stored object.
 */
using System.Drawing;
using Siemens.MelveTra.GC.ChartControl;
using Siemens.MelveTra.GC.GcModel;

namespace Siemens.MelveTra.GC.ChromatogramModule
{
    public static class TextAnnotationExtensions
    {
        public static TextAnnotation AddNewTextAnnotation(this Chart chart, ChromAnnotation ca)
        {
            var result = chart.CreateTextAnnotation();
            result.Text = ca.Text;
            result.Orientation = ChartControl.TextOrientation.Horizontal;

            result.TextColor = Color.FromArgb(ca.ColorArgb);
            // These enum casts and the reverse ones below keep only the numeric value, so both
            // enum types must number their members alike.
            result.TextHorizontalAlign = (HorizontalAlign)ca.HorizontalAlign;
            result.TextVerticalAlign = (VerticalAlign)ca.VerticalAlign;
            result.FontName = ca.FontName;
            result.FontSize = ca.FontSize;
            result.FontWeight = (Win32.FontWeight)ca.FontWeight;
            // Positions are narrowed to float and read as screen coordinates, not data values.
            result.X = (float)ca.X;
            result.Y = (float)ca.Y;
            result.XCoordinateType = CoordinateType.Screen;
            result.YCoordinateType = CoordinateType.Screen;
            result.XMovable = true;
            result.YMovable = true;
            result.Selectable = true;
            result.HitTestEnabled = true;
            result.Tag = ca;

            return result;
        }

        public static void UpdateFromTextAnnotation(this ChromAnnotation ca, TextAnnotation ta)
        {
            ca.Text = ta.Text;
            ca.AngleDeg = 0.0f; // ignore ta.AngleDeg, at the moment
            ca.ColorArgb = ta.TextColor.ToArgb();
            ca.HorizontalAlign = (Common.HorizontalAlign)ta.TextHorizontalAlign;
            ca.VerticalAlign = (Common.VerticalAlign)ta.TextVerticalAlign;
            ca.FontName = ta.FontName;
            ca.FontSize = ta.FontSize;
            ca.FontWeight = (Common.FontWeight)ta.FontWeight;
            // Because both axes are movable, X and Y here reflect wherever the user dragged the
            // annotation.
            ca.X = ta.X;
            ca.Y = ta.Y;
        }
    }
}
