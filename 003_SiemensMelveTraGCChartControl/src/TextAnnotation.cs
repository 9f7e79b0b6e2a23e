/*
 * Draws a text label at a point that the parent Chart maps to screen pixels, either horizontally
 * or rotated 90 degrees, through Win32 font and text helpers. The label's screen box is derived
 * from the measured text size, its alignment and its orientation. That box drives drawing, the
 * move cursor and hit testing, and the whole box counts as Middle. Dragging works like
 * LineAnnotation: SaveOldCoordinate stores the start, and Offset with Middle moves from it.
 * AnnotationBase also repositions these labels when they are grouped beside another annotation.
 */
using System;
using System.Drawing;

namespace Siemens.MelveTra.GC.ChartControl
{
	public partial class TextAnnotation : AnnotationBase, IShallowCopy<TextAnnotation>
	{
		private float _x;
		private float _y;
		private string _text = string.Empty;
		private string _fontName = "Arial";
		private Win32.FontWeight _fontWeight = Win32.FontWeight.FW_NORMAL;
		private float _fontSize = 10;
		private Color _textColor = Color.Red;
		private TextOrientation _orientation;
		private HorizontalAlign _textHorizontalAlign = HorizontalAlign.Center;
		private VerticalAlign _textVerticalAlign = VerticalAlign.Center;
		/// <summary>
		/// Start position stored by SaveOldCoordinate, used by Offset and GetOldBoundRect.
		/// </summary>
		private float _oldX;
		private float _oldY;
		private bool _showVerticalTextAtBottomIfClipped;

		public TextAnnotation( Chart parent )
		{
			Parent = parent;
		}

		public TextAnnotation( Chart parent, float x, float y, string text )
		{
			Parent = parent;
			_x = x;
			_y = y;
			_text = text;
		}

		public float X
		{
			get
			{
				return _x;
			}
			set
			{
				_x = value;
			}
		}

		public float Y
		{
			get
			{
				return _y;
			}
			set
			{
				_y = value;
			}
		}

		public string Text
		{
			get
			{
				return _text;
			}
			set
			{
				_text = value;
			}
		}

		public string FontName
		{
			get
			{
				return _fontName;
			}
			set
			{
				_fontName = value;
			}
		}

		public Win32.FontWeight FontWeight
		{
			get
			{
				return _fontWeight;
			}
			set
			{
				_fontWeight = value;
			}
		}

		public float FontSize
		{
			get
			{
				return _fontSize;
			}
			set
			{
				_fontSize = value;
			}
		}

		public Color TextColor
		{
			get
			{
				return _textColor;
			}
			set
			{
				_textColor = value;
			}
		}

		public TextOrientation Orientation
		{
			get
			{
				return _orientation;
			}
			set
			{
				_orientation = value;
			}
		}

		public HorizontalAlign TextHorizontalAlign
		{
			get
			{
				return _textHorizontalAlign;
			}
			set
			{
				_textHorizontalAlign = value;
			}
		}

		public VerticalAlign TextVerticalAlign
		{
			get
			{
				return _textVerticalAlign;
			}
			set
			{
				_textVerticalAlign = value;
			}
		}

		/// <summary>
		/// This property is for vertical text annotation.
		/// </summary>
		public bool ShowVerticalTextAtBottomIfClipped
		{
			get
			{
				return _showVerticalTextAtBottomIfClipped;
			}
			set
			{
				_showVerticalTextAtBottomIfClipped = value;
			}
		}

		/// <summary>
		/// Keeps the label in exactly one chart's TextAnnotationList, in the same way as
		/// LineAnnotation.Parent.
		/// </summary>
		public override Chart Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				if ( _parent != value )
				{
					if ( _parent != null && _parent.TextAnnotationList.Contains( this ) )
					{
						_parent.TextAnnotationList.Remove( this );
					}
					_parent = value;
					if ( _parent != null && !_parent.TextAnnotationList.Contains( this ) )
					{
						_parent.TextAnnotationList.Add( this );
					}
				}
			}
		}

		/// <summary>
		/// MemberwiseClone skips the Parent setter, so the copy is not listed in
		/// TextAnnotationList.
		/// </summary>
		public TextAnnotation ShallowCopy()
		{
			return (TextAnnotation) this.MemberwiseClone();
		}

		public override void Draw( Graphics g, int drawMode )
		{
			Rectangle rect = GetBoundRect();
			// Mode 13 renders the text centred on its box and clipped to the axis rectangle. Any
			// other mode draws only the box outline as a focus rectangle.
			if ( drawMode == 13 )
			{
				Point ptCenter = FRect.Center(rect);
				// A vertical label is drawn with a 90-degree font.
				float angle = ( Orientation == TextOrientation.Horizontal ) ? 0 : 90;
				Win32.LOGFONT logFont = Win32.CreateLogFont(g, FontName, FontSize, FontWeight, angle);
				Win32.DrawText(g, Text, ptCenter, logFont, TextColor, true, new Win32.RECT(Parent.ScreenAxisLeft, Parent.ScreenAxisTop, Parent.ScreenAxisRight, Parent.ScreenAxisBottom), drawMode);
			}
			else
			{
				// The device context must be released before the Graphics is used again.
				IntPtr hdc = g.GetHdc();
				Win32.RECT rectText = new Win32.RECT(rect);
				Win32.DrawFocusRect(hdc, ref rectText);
				g.ReleaseHdc(hdc);
			}
		}

		public override void DrawHandles( Graphics g )
		{
		}

		public override bool SetCursor( int x, int y )
		{
			// Shows a size cursor only over the label's box and only when it can move. Both axes
			// give IDC_SIZEALL, X only gives IDC_SIZEWE, and Y only gives IDC_SIZENS. Returns true
			// only when a cursor handle was loaded and set.
			if ( Visible && ( XMovable || YMovable ) && Parent != null && GetBoundRect().Contains( x, y ) )
			{
				IntPtr hCursor = IntPtr.Zero;
				if ( XMovable && YMovable )
				{
					hCursor = Win32.LoadCursor( IntPtr.Zero, Win32.IDC_SIZEALL );
				}
				else if ( XMovable )
				{
					hCursor = Win32.LoadCursor( IntPtr.Zero, Win32.IDC_SIZEWE );
				}
				else
				{
					hCursor = Win32.LoadCursor( IntPtr.Zero, Win32.IDC_SIZENS );
				}
				if ( hCursor != IntPtr.Zero )
				{
					Win32.SetCursor( hCursor );
					return true;
				}
			}

			return false;
		}

		public override LocationOnAnnotation HitTest( int x, int y )
		{
			// Any point inside the box counts as Middle, which is the one location Offset acts on.
			if ( AllowHitTest && Parent != null && GetBoundRect().Contains( x, y ) )
			{
				return LocationOnAnnotation.Middle;
			}

			return LocationOnAnnotation.NotOnAnnotation;
		}

		public override void SaveOldCoordinate()
		{
			_oldX = _x;
			_oldY = _y;
		}

		public override bool GetOldBoundRect( out Rectangle rect )
		{
			if ( Parent == null )
			{
				rect = new Rectangle();
				return false;
			}

			// The bounds at the saved position, measured in the same way as GetBoundRect.
			float x = _x;
			float y = _y;
			_x = _oldX;
			_y = _oldY;
			rect = GetBoundRect();
			// The current position is restored, so callers see no change to X and Y.
			_x = x;
			_y = y;
			return true;
		}

		/// <summary>
		/// Parent must be set. The anchor is the converted point plus the screen offsets. For
		/// horizontal text, Left alignment puts the anchor at the left edge, Center shifts the box
		/// by half the width and Right by the full width; vertical alignment shifts by the height
		/// in the same way.
		/// </summary>
		public Rectangle GetBoundRect( bool includeHandles, Size textSize )
		{
			int textScreenX = Parent.ToScreenX(_x, XCoordinateType);
			int textScreenY = Parent.ToScreenY(_y, YCoordinateType);
			//Consider screen offset for text annotation
			textScreenX += XScreenOffset;
			textScreenY += YScreenOffset;
			int halfWidth = (int) Math.Round( textSize.Width * 0.5 );
			int halfHeight = (int) Math.Round( textSize.Height * 0.5 );
			// A vertical label's box swaps width and height, because the text run then extends
			// along Y.
			int nontatedWidth = Orientation == TextOrientation.Horizontal ? textSize.Width : textSize.Height;
			int nontatedHeight = Orientation == TextOrientation.Horizontal ? textSize.Height : textSize.Width;
			Rectangle boundRect = new Rectangle( textScreenX, textScreenY, nontatedWidth, nontatedHeight );
			// Example: a 60×14 label anchored at (200, 100) with Center/Center becomes (170, 93,
			// 60, 14). Vertical with Center/Center becomes (193, 70, 14, 60).
			if ( Orientation == TextOrientation.Horizontal )
			{
				switch ( TextHorizontalAlign )
				{
					case HorizontalAlign.Center:
						boundRect.X -= halfWidth;
						break;
					case HorizontalAlign.Right:
						boundRect.X -= textSize.Width;
						break;
				}
				switch ( TextVerticalAlign )
				{
					case VerticalAlign.Center:
						boundRect.Y -= halfHeight;
						break;
					case VerticalAlign.Bottom:
						boundRect.Y -= textSize.Height;
						break;
				}
			}
			else
			{
				// For vertical text the horizontal alignment moves the box along Y and the
				// vertical alignment moves it along X. Left shifts Y up by the run length, and
				// Right leaves Y unshifted.
				switch ( TextHorizontalAlign )
				{
					case HorizontalAlign.Center:
						boundRect.Y -= halfWidth;
						break;
					case HorizontalAlign.Left:
						boundRect.Y -= textSize.Width;
						break;
				}
				switch ( TextVerticalAlign )
				{
					case VerticalAlign.Center:
						boundRect.X -= halfHeight;
						break;
					case VerticalAlign.Bottom:
						boundRect.X -= textSize.Height;
						break;
				}
				if ( Orientation == TextOrientation.Vertical && ShowVerticalTextAtBottomIfClipped )
				{
					if ( boundRect.Y <= Parent.ScreenAxisTop )  //If this vertical text is clipped
					{
						// Example: with the axis bottom at 400 and a 60-pixel run, the box moves
						// to Y 335, 5 pixels above the bottom.
						boundRect.Y = Parent.ScreenAxisBottom - textSize.Width - 5;
					}
				}
			}

			return boundRect;
		}

		/// <summary>
		/// Measures the text with the same font that Draw uses. Each call creates and disposes a
		/// Graphics from Parent, so Parent must be set.
		/// </summary>
		public override Rectangle GetBoundRect( bool includeHandles )
		{
			float angle = Orientation == TextOrientation.Horizontal ? 0 : 90;
			Graphics g = Parent.CreateGraphics();
			Win32.LOGFONT logFont = Win32.CreateLogFont(g, FontName, FontSize, FontWeight, angle);
			Size textSize = Win32.GetTextSize(g, logFont, Text);
			g.Dispose();
			return GetBoundRect(includeHandles, textSize);
		}

		/// <summary>
		/// The deltas are added to the position saved by SaveOldCoordinate, so that must run when
		/// the drag starts; other locations are ignored.
		/// </summary>
		public override void Offset( float dX, float dY, LocationOnAnnotation draggingLocation )
		{
			switch ( draggingLocation )
			{
				case LocationOnAnnotation.Middle:
					_x = _oldX + dX;
					_y = _oldY + dY;
					break;
				default:
					break;
			}
		}
	}
}
