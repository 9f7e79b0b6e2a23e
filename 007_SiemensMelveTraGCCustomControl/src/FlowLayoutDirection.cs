/*
 * Names four directions for laying out items: left to right, top down, right to left and bottom
 * up.
 */
namespace Siemens.MelveTra.GC.CustomControl
{
    using System;
    using System.Windows.Forms;

    public enum FlowLayoutDirection
    {
        LeftToRight,
        TopDown,
        RightToLeft,
        BottomUp
    }
}
