namespace Siemens.MelveTra.GC.CustomControl
{
    using System;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// Which directions an ImageButton sizes itself in to fit its content.
    /// </summary>
    public enum AutoImageButtonSizeMode
    {
        None,
        Horizontal,
        Vertical,
        GrowAndShrink
    }

    /// <summary>
    /// Specifies position of button content: text and/or image
    /// </summary>
    public enum ButtonContentLocation
    {
        /// <summary>
        /// Content is placed at top of button
        /// </summary>
        Top,
        /// <summary>
        /// Content is placed at bottom of button
        /// </summary>
        Bottom,
        /// <summary>
        /// Content is placed at left of button
        /// </summary>
        Left,
        /// <summary>
        /// Content is placed at right of button
        /// </summary>
        Right,
        /// <summary>
        /// Content is placed at center of button
        /// </summary>
        Center,
        /// <summary>
        /// Content is placed at top of button. 
        /// </summary>
        /// <remarks>
        /// When AutoButtonSizeMode is <see cref="AutoImageButtonSizeMode.Horizontal"/> or 
        /// AutoButtonSizeMode is <see cref="AutoImageButtonSizeMode.GrowAndShrink"/>, this mode behaves as it were 
        /// <see cref="Top"/>
        /// </remarks>
        ImageTopTextBottom,
        /// <summary>
        /// Content is placed at left of button
        /// </summary>
        /// <remarks>
        /// When AutoButtonSizeMode is <see cref="AutoImageButtonSizeMode.Vertical"/> or 
        /// AutoButtonSizeMode is <see cref="AutoImageButtonSizeMode.GrowAndShrink"/>, this mode behaves as it were
        /// <see cref="Left"/>.
        /// </remarks>
        ImageLeftTextRight,
    }

    /// <summary>
    /// Picture drawn by a DrawingButton. The first three also select the grid arrangement: tiles,
    /// horizontal or vertical.
    /// </summary>
    public enum DrawingButtonStyle
    {
        GridTile,
        HorizontalTile,
        VerticalTile,
        Cross,
        Maximize,
        DropDownTriangle
    }
}
