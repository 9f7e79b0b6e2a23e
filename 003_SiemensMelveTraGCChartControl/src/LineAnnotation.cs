/*
 * Draws a straight segment between two points that the parent Chart maps to screen pixels, with
 * optional short vertical tick caps at both ends. Creating one registers it in the chart's
 * LineAnnotationList through the Parent setter. HitTest, SetCursor and GetBoundRect report
 * nothing, so the line plays no part in hit testing or bounds. Dragging works only through Offset
 * with Middle, after SaveOldCoordinate has stored the starting end points.
 */
using System;
using System.Drawing;

namespace Siemens.MelveTra.GC.ChartControl
{
	public partial class LineAnnotation : AnnotationBase, IShallowCopy<LineAnnotation>
	{
		private float _x1;
		private float _y1;
		private float _x2;
		private float _y2;
		private LineCap _cap;
		private int _capSize = 10;
		/// <summary>
		/// Snapshot taken by SaveOldCoordinate; Offset adds the drag deltas to these values, not to
		/// the live ones.
		/// </summary>
		private float _oldX1;
		private float _oldY1;
		private float _oldX2;
		private float _oldY2;

		public LineAnnotation( Chart parent )
		{
			Parent = parent;
		}

		public LineAnnotation( Chart parent, float x1, float y1, float x2, float y2 )
		{
			Parent = parent;
			_x1 = x1;
			_y1 = y1;
			_x2 = x2;
			_y2 = y2;
		}

		public float X1
		{
			get
			{
				return _x1;
			}
			set
			{
				_x1 = value;
			}
		}

		public float Y1
		{
			get
			{
				return _y1;
			}
			set
			{
				_y1 = value;
			}
		}

		public float X2
		{
			get
			{
				return _x2;
			}
			set
			{
				_x2 = value;
			}
		}

		public float Y2
		{
			get
			{
				return _y2;
			}
			set
			{
				_y2 = value;
			}
		}

		public LineCap Cap
		{
			get
			{
				return _cap;
			}
			set
			{
				_cap = value;
			}
		}

		public int CapSize
		{
			get
			{
				return _capSize;
			}
			set
			{
				_capSize = value;
			}
		}

		/// <summary>
		/// Moves the line between charts' LineAnnotationList collections: it leaves the old list
		/// and joins the new one. Setting the same chart again, or null, adds nothing.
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
					if ( _parent != null && _parent.LineAnnotationList.Contains( this ) )
					{
						_parent.LineAnnotationList.Remove( this );
					}
					_parent = value;
					if ( _parent != null && !_parent.LineAnnotationList.Contains( this ) )
					{
						_parent.LineAnnotationList.Add( this );
					}
				}
			}
		}

		/// <summary>
		/// MemberwiseClone skips the Parent setter, so the copy is not added to any
		/// LineAnnotationList. It shares the parent and the group list object with the original.
		/// </summary>
		public LineAnnotation ShallowCopy()
		{
			return (LineAnnotation)this.MemberwiseClone();
		}

		/// <summary>
		/// Uses a 1-pixel pen in LineColor.
		/// </summary>
		public override void Draw( Graphics g, int drawMode )
		{
			Pen pen = new Pen(LineColor, 1);
			Draw(g, drawMode, pen);
		}

		public void Draw( Graphics g, int drawMode, Pen pen )
		{
			// Parent must be set. Both ends get the same screen offset, so the offset shifts the
			// whole line.
			int x1 = Parent.ToScreenX(X1, XCoordinateType);	
			int y1 = Parent.ToScreenY(Y1, YCoordinateType);
			int x2 = Parent.ToScreenX(X2, XCoordinateType);
			int y2 = Parent.ToScreenY(Y2, YCoordinateType);
			x1 += XScreenOffset;
			y1 += YScreenOffset;
			x2 += XScreenOffset;
			y2 += YScreenOffset;
			g.DrawLine(pen, x1, y1, x2, y2);

			if ( Cap == LineCap.Line )
			{
				// Example: CapSize 10 gives size2 5. Both ticks run from y1 − 5 to y1 + 5, at x1
				// and at x2.
				int size2 = (int) Math.Round(CapSize * 0.5);
				int capLineY1 = y1 - size2;
				int capLineY2 = y1 + size2;
				g.DrawLine( pen, x1, capLineY1, x1, capLineY2 );
				g.DrawLine( pen, x2, capLineY1, x2, capLineY2 );
			}
		}

		/// <summary>
		/// Never changes the cursor; returning false reports that nothing was set.
		/// </summary>
		public override bool SetCursor( int x, int y )
		{
			return false;
		}

		public override LocationOnAnnotation HitTest( int x, int y )
		{
			return LocationOnAnnotation.NotOnAnnotation;
		}

		public override void SaveOldCoordinate()
		{
			_oldX1 = _x1;
			_oldY1 = _y1;
			_oldX2 = _x2;
			_oldY2 = _y2;
		}

		public override Rectangle GetBoundRect( bool includeHandles )
		{
			return new Rectangle();
		}

		/// <summary>
		/// The rectangle is always empty; the result only tells whether a parent is set.
		/// </summary>
		public override bool GetOldBoundRect( out Rectangle rect )
		{
			rect = new Rectangle();
			return Parent != null;
		}

		/// <summary>
		/// Handles sit on the two end points and, as for RectAnnotation, are drawn only when
		/// XMovable is set.
		/// </summary>
		public override void DrawHandles( Graphics g )
		{
			if ( !Visible || !XMovable || Parent == null )
			{
				return;
			}

			DrawHandle( g, Parent.ToScreenX( X1, XCoordinateType ) + XScreenOffset, Parent.ToScreenY( Y1, YCoordinateType ) + YScreenOffset );
			DrawHandle( g, Parent.ToScreenX( X2, XCoordinateType ) + XScreenOffset, Parent.ToScreenY( Y2, YCoordinateType ) + YScreenOffset );
		}

		/// <summary>
		/// The move is absolute from the end points saved by SaveOldCoordinate; Middle moves the
		/// whole line.
		/// </summary>
		public override void Offset( float deltaX, float deltaY, LocationOnAnnotation draggingLocation )
		{
			// Dragging by any other location leaves the line unchanged.
			if ( draggingLocation == LocationOnAnnotation.Middle )
			{
				_x1 = _oldX1 + deltaX;
				_y1 = _oldY1 + deltaY;
				_x2 = _oldX2 + deltaX;
				_y2 = _oldY2 + deltaY;
			}
		}
	}
}
