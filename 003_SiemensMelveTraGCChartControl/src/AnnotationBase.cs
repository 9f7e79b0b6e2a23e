/*
 * Defines the shared state and behaviour of chart annotations, plus the event data raised about
 * them. AnnotationBase holds styling, movability and hit-test flags, and the coordinate types a
 * parent Chart uses to map annotation values to screen pixels. Subclasses supply drawing, hit
 * testing, bounds and dragging through the abstract members. Annotations can be linked into a
 * two-way group kept in each member's GroupedAnnotationList, so a group can be drawn, measured or
 * dissolved together. The base also places the group's first TextAnnotation beside this
 * annotation's bounds, and offers pixel helpers for handle squares and point-near-segment tests.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace Siemens.MelveTra.GC.ChartControl
{
	/// <summary>
	/// Carries the annotation and the kind of event. Handled starts false and is the only member a
	/// handler can change.
	/// </summary>
	public class AnnotationEventArgs : EventArgs
	{
		private AnnotationBase _annotation;
		private AnnotationEventType _eventType;
		private bool _handled;

		public AnnotationEventArgs( AnnotationBase annotation, AnnotationEventType eventType )
		{
			_annotation = annotation;
			_eventType = eventType;
		}

		public AnnotationBase Annotation
		{
			get
			{
				return _annotation;
			}
		}

		public AnnotationEventType EventType
		{
			get
			{
				return _eventType;
			}
		}

		public bool Handled
		{
			get
			{
				return _handled;
			}
			set
			{
				_handled = value;
			}
		}
	}

	public abstract class AnnotationBase
	{
		/// <summary>
		/// LineAnnotation and TextAnnotation set this through their Parent setters, which also keep
		/// the chart's list for their type in step.
		/// </summary>
		protected Chart _parent;
		private bool _line = true;
		private bool _fill = true;
		private Color _lineColor = Color.Black;
		private int _lineWidth = 1;
		private int _lineStyle;
		private Color _fillColor = Color.Black;
		private int _screenOffsetX;
		private int _screenOffsetY;
		private bool _visible = true;
		private bool _hitTestEnabled;
		private bool _useControlKeyForHitTest;
		private bool _selectable;
		private bool _xMovable;
		private bool _yMovable;
		private int _handleSize = 10;
		private bool _showResizeHandles = true;
		private CoordinateType _xCoordinateType;
		private CoordinateType _yCoordinateType;
		private string _name = string.Empty;
		private object _tag;
		/// <summary>
		/// Stays null until GroupedAnnotationList is first read; methods that use the field
		/// directly treat null as an empty group.
		/// </summary>
		protected List<AnnotationBase> _groupedAnnotationList;
		// Annotation Text Position
		private LocationOnAnnotation _firstGroupedTextLocation = LocationOnAnnotation.Right;
		/// <summary>
		/// Gap in screen pixels between this annotation's bounds and the placed text, added or
		/// subtracted in UpdateRelativeTextLocation.
		/// </summary>
		private int _firstGroupedTextSpace = 2;
		internal bool _addToList = true;
		private bool _useDefaultAnnotationProperties;
		private Pen _pen;
		private ResizeMode _resizeMode;

		protected AnnotationBase()
		{
		}

		public abstract Chart Parent { get; set; }

		public bool Line
		{
			get
			{
				return _line;
			}
			set
			{
				_line = value;
			}
		}

		public bool Fill
		{
			get
			{
				return _fill;
			}
			set
			{
				_fill = value;
			}
		}

		public Color LineColor
		{
			get
			{
				return _lineColor;
			}
			set
			{
				_lineColor = value;
			}
		}

		public int LineWidth
		{
			get
			{
				return _lineWidth;
			}
			set
			{
				_lineWidth = value;
			}
		}

		public int LineStyle
		{
			get
			{
				return _lineStyle;
			}
			set
			{
				_lineStyle = value;
			}
		}

		public Color FillColor
		{
			get
			{
				return _fillColor;
			}
			set
			{
				_fillColor = value;
			}
		}

		public int XScreenOffset
		{
			get
			{
				return _screenOffsetX;
			}
			set
			{
				_screenOffsetX = value;
			}
		}

		public int YScreenOffset
		{
			get
			{
				return _screenOffsetY;
			}
			set
			{
				_screenOffsetY = value;
			}
		}

		public bool Visible
		{
			get
			{
				return _visible;
			}
			set
			{
				_visible = value;
			}
		}

		public bool HitTestEnabled
		{
			get
			{
				return _hitTestEnabled;
			}
			set
			{
				_hitTestEnabled = value;
			}
		}

		public bool UseControlKeyForHitTest
		{
			get
			{
				return _useControlKeyForHitTest;
			}
			set
			{
				_useControlKeyForHitTest = value;
			}
		}

		public bool Selectable
		{
			get
			{
				return _selectable;
			}
			set
			{
				_selectable = value;
			}
		}

		public bool XMovable
		{
			get
			{
				return _xMovable;
			}
			set
			{
				_xMovable = value;
			}
		}

		public bool YMovable
		{
			get
			{
				return _yMovable;
			}
			set
			{
				_yMovable = value;
			}
		}

		public int HandleSize
		{
			get
			{
				return _handleSize;
			}
			set
			{
				_handleSize = value;
			}
		}

		public bool ShowResizeHandles
		{
			get
			{
				return _showResizeHandles;
			}
			set
			{
				_showResizeHandles = value;
			}
		}

		public CoordinateType XCoordinateType
		{
			get
			{
				return _xCoordinateType;
			}
			set
			{
				_xCoordinateType = value;
			}
		}

		public CoordinateType YCoordinateType
		{
			get
			{
				return _yCoordinateType;
			}
			set
			{
				_yCoordinateType = value;
			}
		}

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

		public object Tag
		{
			get
			{
				return _tag;
			}
			set
			{
				_tag = value;
			}
		}

		public List<AnnotationBase> GroupedAnnotationList
		{
			get
			{
				if ( _groupedAnnotationList == null )
				{
					_groupedAnnotationList = new List<AnnotationBase>();
				}
				return _groupedAnnotationList;
			}
		}

		public LocationOnAnnotation FirstGroupedTextLocation
		{
			get
			{
				return _firstGroupedTextLocation;
			}
			set
			{
				_firstGroupedTextLocation = value;
			}
		}

		public int FirstGroupedTextSpace
		{
			get
			{
				return _firstGroupedTextSpace;
			}
			set
			{
				_firstGroupedTextSpace = value;
			}
		}

		public bool UseDefaultAnnotationProperties
		{
			get
			{
				return _useDefaultAnnotationProperties;
			}
			set
			{
				_useDefaultAnnotationProperties = value;
			}
		}

		public Pen Pen
		{
			get
			{
				return _pen;
			}
			set
			{
				_pen = value;
			}
		}

		public ResizeMode ResizeMode
		{
			get
			{
				return _resizeMode;
			}
			set
			{
				_resizeMode = value;
			}
		}


		/// <summary>
		/// Uses mode 13, the mode in which TextAnnotation renders its text rather than a focus
		/// rectangle.
		/// </summary>
		public void Draw(Graphics g)
		{
			Draw(g, 13);
		}

		public abstract void Draw(Graphics g, int drawMode);

		public abstract void DrawHandles(Graphics g);

		public abstract bool SetCursor(int x, int y);

		public abstract LocationOnAnnotation HitTest(int x, int y);

		public abstract void SaveOldCoordinate();

		internal Rectangle GetBoundRect()
		{
			return GetBoundRect(false);
		}

		public abstract Rectangle GetBoundRect(bool includeHandles);

		public abstract bool GetOldBoundRect(out Rectangle rect);

		public abstract void Offset(float deltaX, float deltaY, LocationOnAnnotation draggingLocation);

		/// <summary>
		/// Starts from this annotation's bounds and unions in each grouped member's bounds, so an
		/// empty or null group yields just this annotation's rectangle.
		/// </summary>
		public Rectangle GetGroupBoundRect(bool includeHandles)
		{
			Rectangle bounds = GetBoundRect();
			if ( _groupedAnnotationList != null )
			{
				Rectangle rect;
				foreach ( AnnotationBase an in _groupedAnnotationList )
				{
					rect = an.GetBoundRect();
					bounds = FRect.Union(bounds, rect);
				}
			}

			return bounds;
		}

		public Rectangle GetGroupBoundRect()
		{
			return GetGroupBoundRect(false);
		}

		/// <summary>
		/// Returns an empty rectangle when text placement is NotOnAnnotation or the group holds no
		/// TextAnnotation.
		/// </summary>
		public Rectangle GetFirstGroupedTextRect()
		{
			Rectangle bounds = new Rectangle();
			if ( FirstGroupedTextLocation != LocationOnAnnotation.NotOnAnnotation )
			{
				TextAnnotation ta = GetFirstGroupedTextAnnotation();
				if ( ta != null )
				{
					bounds = ta.GetBoundRect();
				}
			}

			return bounds;
		}

		public void Group(AnnotationBase an)
		{
			Group(an, false);
		}

		/// <summary>
		/// Grouping is kept symmetric: each call adds the other side, and duplicate or null input
		/// is ignored. With groupToAll, the newcomer is also linked to every existing member, so a
		/// group of A with B becomes a full mesh when C joins.
		/// </summary>
		public void Group(AnnotationBase an, bool groupToAll)
		{
			if ( an != null && !GroupedAnnotationList.Contains(an) )
			{
				if ( groupToAll && GroupedAnnotationList.Count > 0 )
				{
					foreach ( AnnotationBase an1 in GroupedAnnotationList )
					{
						an1.Group(an, false);
						an.Group(an1, false);
					}
				}

				// The add must come before the reciprocal call. The other side's Group(this) then
				// finds this already linked and calls back into a list that already contains it,
				// which ends the recursion after one round trip.
				GroupedAnnotationList.Add(an);
				an.Group(this);
			}
		}

		public void UnGroup(AnnotationBase an)
		{
			UnGroup(an, true);
		}

		/// <summary>
		/// Removal of a member that is not present is a no-op. The reciprocal step reads the other
		/// side through the property, so it may create an empty list there.
		/// </summary>
		public void UnGroup(AnnotationBase an, bool reciprocal)
		{
			if ( an != null && _groupedAnnotationList != null )
			{
				_groupedAnnotationList.Remove(an);
				if ( reciprocal )
				{
					an.GroupedAnnotationList.Remove(this);
				}
			}
		}

		public void UnGroup()
		{
			UnGroup(true);
		}

		public void UnGroup(bool reciprocal)
		{
			if ( _groupedAnnotationList != null )
			{
				if ( reciprocal )
				{
					// Passes false so the member removes only its own link back; passing true
					// would remove from the list being enumerated here.
					foreach ( AnnotationBase an in _groupedAnnotationList )
					{
						an.UnGroup(this, false);
					}
				}

				_groupedAnnotationList.Clear();
			}
		}

		/// <summary>
		/// This annotation is drawn first and members follow in list order, so later members paint
		/// over earlier ones.
		/// </summary>
		public void DrawGroup(Graphics g, int drawMode)
		{
			Draw(g, drawMode);
			if ( _groupedAnnotationList != null )
			{
				foreach ( AnnotationBase an in _groupedAnnotationList )
				{
					an.Draw(g, drawMode);
				}
			}
		}

		public void OffsetGroup(FSize offset, LocationOnAnnotation dragLocation, Rectangle limitRect)
		{
		}

		/// <summary>
		/// Returns the first TextAnnotation in list order, or null when there is none.
		/// </summary>
		private TextAnnotation GetFirstGroupedTextAnnotation()
		{
			TextAnnotation ta = null;
			if ( _groupedAnnotationList != null )
			{
				foreach ( AnnotationBase an in _groupedAnnotationList )
				{
					ta = an as TextAnnotation;
					if ( ta != null )
					{
						break;
					}
				}
			}

			return ta;
		}

		/// <summary>
		/// Reaches Parent through UpdateRelativeTextLocation, so a parent must be set whenever a
		/// grouped text with non-empty Text exists.
		/// </summary>
		internal void UpdateFirstGroupedTextLocation()
		{
			if ( FirstGroupedTextLocation != LocationOnAnnotation.NotOnAnnotation )
			{
				TextAnnotation ta = GetFirstGroupedTextAnnotation();
				if ( ta != null )
				{
					UpdateRelativeTextLocation(ta, FirstGroupedTextLocation);
				}
			}
		}

		private void UpdateRelativeTextLocation(TextAnnotation ta, LocationOnAnnotation textLocation)
		{
			// Text with null or empty content is left untouched.
			if ( ta != null && !String.IsNullOrEmpty(ta.Text) && textLocation != LocationOnAnnotation.NotOnAnnotation )
			{
				// The text is switched to screen coordinates so that its X and Y can be set
				// directly from pixel bounds.
				ta.XCoordinateType = CoordinateType.Screen;
				ta.YCoordinateType = CoordinateType.Screen;
				Rectangle boundRect = GetBoundRect();
				//Convert chart screen coordinate to axis screen coordinate
				boundRect.X -= Parent.ScreenAxisLeft;
				boundRect.Y -= Parent.ScreenAxisTop;
				// Example: bounds (150, 80, 40, 20) with the axis at left 50 and top 30 become
				// (100, 50, 40, 20). Taking FRect.Center as (120, 60) and FirstGroupedTextSpace as
				// 2, Right gives X 142, Y 60, with the text left-aligned so that it starts just
				// past the right edge.
				Point ptBoundCenter = FRect.Center(boundRect);
				if ( ta.Orientation == TextOrientation.Horizontal )
				{
					switch ( textLocation )
					{
						case LocationOnAnnotation.Left:
							ta.X = boundRect.Left - FirstGroupedTextSpace;
							ta.Y = ptBoundCenter.Y;
							ta.TextHorizontalAlign = HorizontalAlign.Right;
							ta.TextVerticalAlign = VerticalAlign.Center;
							break;
						case LocationOnAnnotation.Right:
							ta.X = boundRect.Right + FirstGroupedTextSpace;
							ta.Y = ptBoundCenter.Y;
							ta.TextHorizontalAlign = HorizontalAlign.Left;
							ta.TextVerticalAlign = VerticalAlign.Center;
							break;
						case LocationOnAnnotation.Top:
							ta.X = ptBoundCenter.X;
							ta.Y = boundRect.Top - FirstGroupedTextSpace;
							ta.TextHorizontalAlign = HorizontalAlign.Center;
							ta.TextVerticalAlign = VerticalAlign.Bottom;
							break;
						case LocationOnAnnotation.Bottom:
							ta.X = ptBoundCenter.X;
							ta.Y = boundRect.Bottom + FirstGroupedTextSpace;
							ta.TextHorizontalAlign = HorizontalAlign.Center;
							ta.TextVerticalAlign = VerticalAlign.Top;
							break;
						default:
							break;
					}
				}
				else
				{
					// Vertical text uses rotated alignments because TextAnnotation.GetBoundRect
					// maps TextHorizontalAlign onto Y and TextVerticalAlign onto X. For example,
					// Left uses VerticalAlign.Bottom, which shifts the box left by its width so
					// that it ends at X.
					switch ( textLocation )
					{
						case LocationOnAnnotation.Left:
							ta.X = boundRect.Left - FirstGroupedTextSpace;
							ta.Y = ptBoundCenter.Y;
							ta.TextHorizontalAlign = HorizontalAlign.Center;
							ta.TextVerticalAlign = VerticalAlign.Bottom;
							break;
						case LocationOnAnnotation.Right:
							ta.X = boundRect.Right + FirstGroupedTextSpace;
							ta.Y = ptBoundCenter.Y;
							ta.TextHorizontalAlign = HorizontalAlign.Center;
							ta.TextVerticalAlign = VerticalAlign.Top;
							break;
						case LocationOnAnnotation.Top:
							ta.X = ptBoundCenter.X;
							ta.Y = boundRect.Top - FirstGroupedTextSpace;
							ta.TextHorizontalAlign = HorizontalAlign.Left;
							ta.TextVerticalAlign = VerticalAlign.Center;
							break;
						case LocationOnAnnotation.Bottom:
							ta.X = ptBoundCenter.X;
							ta.Y = boundRect.Bottom + FirstGroupedTextSpace;
							ta.TextHorizontalAlign = HorizontalAlign.Right;
							ta.TextVerticalAlign = VerticalAlign.Center;
							break;
						default:
							break;
					}
				}
			}
		}

		public bool AllowHitTest
		{
			get
			{
				bool allowHitTest = false;
				if ( Visible && HitTestEnabled )
				{
					// Control.ModifierKeys is read at call time, so with UseControlKeyForHitTest
					// set, hits count only while Ctrl is held down.
					if ( !UseControlKeyForHitTest || ( Control.ModifierKeys & Keys.Control ) == Keys.Control )
					{
						allowHitTest = true;
					}
				}

				return allowHitTest;
			}
		}

		protected void DrawHandle(Graphics g, int x, int y)
		{
			Rectangle rect = new Rectangle(x, y, 0, 0);
			int d2 = HandleSize / 2;
			// Inflating a zero-size rectangle by HandleSize / 2 centres a square on the point.
			// HandleSize 10 at (100, 50) gives (95, 45, 10, 10); an odd size such as 7 gives a
			// 6-pixel square.
			rect.Inflate(d2, d2);
			Brush brush = new SolidBrush(LineColor);
			g.FillRectangle(brush, rect);
			Pen pen = new Pen(LineColor);
			g.DrawRectangle(pen, rect);
		}

		protected void DrawHandle(Graphics g, Point pt)
		{
			DrawHandle(g, pt.X, pt.Y);
		}

		/// <summary>
		/// The handle values are converted with this annotation's coordinate types, and the result
		/// is tested against the same square DrawHandle paints. Rectangle.Contains excludes the
		/// right and bottom edges.
		/// </summary>
		protected bool PointOnHandle(float handleX, float handleY, int x, int y)
		{
			if ( Parent == null )
			{
				return false;
			}
			int handleScreenX = Parent.ToScreenX(handleX, XCoordinateType);   //Need not adding X-offset because the point has plus the offset
			int handleScreenY = Parent.ToScreenY(handleY, YCoordinateType);   //Need not adding Y-offset because the point has plus the offset
			Rectangle rect = new Rectangle(handleScreenX, handleScreenY, 0, 0);
			int d2 = HandleSize / 2;
			rect.Inflate(d2, d2);

			return rect.Contains(x, y);
		}

		protected bool PointOnLine(int x, int y, int x1, int y1, int x2, int y2, int pointToLineDistance)
		{
			Point pt = new Point(x, y);
			int minX = x1 < x2 ? x1 : x2;
			int minY = y1 < y2 ? y1 : y2;
			Rectangle rect = new Rectangle(minX, minY, Math.Abs(x2 - x1), Math.Abs(y2 - y1));
			// Only points inside the segment's bounding box are measured. An axis-parallel segment
			// has a zero-width or zero-height box that Contains always rejects, so for those the
			// point must lie strictly between the ends. A zero-length segment fails every branch
			// and returns false, which avoids a division by zero below.
			if ( ( x1 == x2 && ( y - y1 ) * ( y - y2 ) < 0 ) || ( y1 == y2 && ( x - x1 ) * ( x - x2 ) < 0 ) ||
				rect.Contains(pt) )
			{
				// long keeps the squared pixel products from overflowing int.
				long xz = x - x1;
				long yz = y - y1;
				long xc = x2 - x1;
				long yc = y2 - y1;
				// The squared perpendicular distance is |v|² − (v·d)² / |d|². Example: segment
				// (0,0)–(10,0), point (5,3), tolerance 3 gives 25 + 9 − 2500/100 = 9, which is
				// within 9, so the result is true.
				float chang = xz * xc + yz * yc;
				long distance = pointToLineDistance * pointToLineDistance;
				if ( xz * xz + yz * yz - chang * chang / (float) ( xc * xc + yc * yc ) <= distance )
				{
					return true;
				}
			}

			return false;
		}
	}
}
