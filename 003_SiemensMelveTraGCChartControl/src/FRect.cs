using System;
using System.Drawing;

namespace Siemens.MelveTra.GC.ChartControl
{
	/// <summary>
	/// A rectangle in float coordinates. It is a value type, so a copy taken from a list or a
	/// property can be changed without touching the original. In data coordinates Top is the larger
	/// Y, so Height is Top - Bottom.
	/// </summary>
	public struct FRect
	{
		private float _top;
		private float _left;
		private float _bottom;
		private float _right;

		public FRect(float top, float left, float bottom, float right)
		{
			_top = top;
			_left = left;
			_bottom = bottom;
			_right = right;
		}

		public float Top
		{
			get { return _top; }
			set { _top = value; }
		}

		public float Left
		{
			get { return _left; }
			set { _left = value; }
		}

		public float Bottom
		{
			get { return _bottom; }
			set { _bottom = value; }
		}

		public float Right
		{
			get { return _right; }
			set { _right = value; }
		}

		public float Width
		{
			get { return _right - _left; }
		}

		public float Height
		{
			get { return _top - _bottom; }
		}

		/// <summary>
		/// Edges count as inside; Top is taken as the larger Y.
		/// </summary>
		public bool Contains(FPoint pt)
		{
			return pt.X >= _left && pt.X <= _right && pt.Y >= _bottom && pt.Y <= _top;
		}

		/// <summary>
		/// Swaps crossed edges. Left always ends up at or below Right; Top ends up the larger value
		/// for data coordinates and the smaller one for screen and view coordinates, whose Y grows
		/// downward.
		/// </summary>
		public void Normalize(CoordinateType yCoordinateType)
		{
			float tmp;
			if (_left > _right)
			{
				tmp = _left;
				_left = _right;
				_right = tmp;
			}
			if ((yCoordinateType == CoordinateType.Data) == (_top < _bottom))
			{
				tmp = _top;
				_top = _bottom;
				_bottom = tmp;
			}
		}

		public static Point Center(Rectangle rect)
		{
			return new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
		}

		/// <summary>
		/// An empty rectangle (such as a line annotation's bounds) adds nothing, so it does not
		/// stretch the union to the origin.
		/// </summary>
		public static Rectangle Union(Rectangle a, Rectangle b)
		{
			if (a.IsEmpty)
			{
				return b;
			}
			if (b.IsEmpty)
			{
				return a;
			}
			return Rectangle.Union(a, b);
		}

		public static bool operator ==(FRect a, FRect b)
		{
			return a._top == b._top && a._left == b._left && a._bottom == b._bottom && a._right == b._right;
		}

		public static bool operator !=(FRect a, FRect b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is FRect && this == (FRect)obj;
		}

		public override int GetHashCode()
		{
			return _top.GetHashCode() ^ _left.GetHashCode() ^ _bottom.GetHashCode() ^ _right.GetHashCode();
		}
	}

	/// <summary>
	/// A size in float coordinates.
	/// </summary>
	public struct FSize
	{
		public float Width;
		public float Height;
	}
}
