using System;
using System.Collections.Generic;
using System.Drawing;

namespace Siemens.MelveTra.GC.ChartControl
{
	/// <summary>
	/// Represents the symbols and their style for all the data points.
	/// </summary>
	public class SymbolStyle
	{
		private bool _visible;
		private PointShape _shape = PointShape.Diamond;
		private int _size = 8;
		private LineStyle _borderStyle = new LineStyle();
		private bool _fill = true;
		private Color _fillColor = Color.Black;

		/// <summary>
		/// Whether this DataSeries' symbols are visible.
		/// </summary>
		public bool Visible
		{
			get { return _visible; }
			set { _visible = value; }
		}
		/// <summary>
		/// The shape of this DataSeries' symbols.
		/// </summary>
		public PointShape Shape
		{
			get { return _shape; }
			set { _shape = value; }
		}
		/// <summary>
		/// The pixel size of this DataSeries' symbols.
		/// </summary>
		public int Size
		{
			get { return _size; }
			set { _size = value; }
		}
		/// <summary>
		/// Represents a line object used to determine the border of 
		/// each symbol.
		/// </summary>
		public LineStyle BorderStyle
		{
			get { return _borderStyle; }
			set { _borderStyle = value; }
		}
		/// <summary>
		/// Whether to fill the symbol.
		/// </summary>
		public bool Fill
		{
			get { return _fill; }
			set { _fill = value; }
		}
		/// <summary>
		/// The color that the symbol is filled with.
		/// </summary>
		public Color FillColor
		{
			get { return _fillColor; }
			set { _fillColor = value; }
		}
	}

	/// <summary>
	/// Represents a series of data to be drawn on a Chart.
	/// </summary>
	public class DataSeries : IShallowCopy<DataSeries>
	{
		private List<float> _xData = null;
		private List<float> _yData = null;
		private Chart _parent = null;
		private float _xDataMax = 0;
		private float _xDataMin = 0;
		private float _yDataMax = 0;
		private float _yDataMin = 0;
		private string _name = string.Empty;
		private LineStyle _lineStyle = new LineStyle();
		private SymbolStyle _symbolStyle = new SymbolStyle();
		private bool _visible = true;
		private object _tag = null;
		private ChartDataType _xDataType = ChartDataType.Number;

		/// <summary>
		/// A non-null parent gets this series added to its DataCollection at once.
		/// </summary>
		internal DataSeries(Chart parent)
		{
			_parent = parent;
			// Automatically add this data series into the DataCollection of Chart.
			if (_parent != null)
			{
				_parent.DataCollection.Add(this);
			}
		}

		/// <summary>
		/// The name of this data series.
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
		/// <summary>
		/// The X data values of this DataSeries.
		/// </summary>
		public List<float> XData
		{
			get { return _xData; }
			set
			{
				_xData = value;
				if (_xData != null && _xData.Count > 0)
				{
					MathEx.MinMax<float>(_xData, out _xDataMin, out _xDataMax);
					// When every value is equal, the max is raised by 1 so the range is never zero
					// wide. Example: all values 5 give min 5, max 6.
					if (MathEx.FloatCompare(_xDataMin, _xDataMax) == 0)
					{
						_xDataMax++;
					}
				}
				else
				{
					_xDataMin = 0;
					_xDataMax = 0;
				}

				// Fire the event notify the change of the data.
				if (Parent != null)
				{
					Parent.OnDataSeriesChanged(this);
				}
			}
		}
		/// <summary>
		/// The Y data values of this DataSeries.
		/// </summary>
		public List<float> YData
		{
			get { return _yData; }
			set
			{
				_yData = value;
				if (_yData != null && _yData.Count > 0)
				{
					MathEx.MinMax<float>(_yData, out _yDataMin, out _yDataMax);
					if (MathEx.FloatCompare(_yDataMin, _yDataMax) == 0)
					{
						_yDataMax++;
					}
				}
				else
				{
					_yDataMin = 0;
					_yDataMax = 0;
				}

				// Fire the event notify the change of the data.
				if (Parent != null)
				{
					Parent.OnDataSeriesChanged(this);
				}
			}
		}
		/// <summary>
		/// What the X data values stand for.
		/// </summary>
		public ChartDataType XDataType
		{
			get { return _xDataType; }
			set { _xDataType = value; }
		}
		/// <summary>
		/// The LineStyle object that represents the LineStyle of this DataSeries.
		/// </summary>
		public LineStyle LineStyle
		{
			get { return _lineStyle; }
			set { _lineStyle = value; }
		}
		/// <summary>
		/// The SymbolStyle object that represents the SymbolStyle of this DataSeries.
		/// </summary>
		public SymbolStyle SymbolStyle
		{
			get { return _symbolStyle; }
			set { _symbolStyle = value; }
		}
		/// <summary>
		/// Gets or sets the parent Chart on which this DataSeries is drawn.
		/// Setting it to null removes this DataSeries from a Chart, and setting it to 
		/// a Chart adds this DataSeries to the Chart's datacollection.
		/// </summary>
		public Chart Parent
		{
			set
			{
				// Reference comparison, so assigning the same chart again does nothing. The series
				// is removed from the old chart, then added to the new one, and each chart is
				// notified of its change.
				if ((object)_parent != (object)value)
				{
					if (_parent != null && _parent.DataCollection.Contains(this))
					{
						_parent.DataCollection.Remove(this);
						_parent.OnDataSeriesChanged(this);
					}
					_parent = value;
					if (_parent != null && !_parent.DataCollection.Contains(this))
					{
						_parent.DataCollection.Add(this);
						_parent.OnDataSeriesChanged(this);
					}
				}
			}
			get { return _parent; }
		}
		/// <summary>
		/// The max value of the XData.
		/// </summary>
		public float XDataMax
		{
			get { return _xDataMax; }
			set { _xDataMax = value; }
		}
		/// <summary>
		/// The min value of the XData.
		/// </summary>
		public float XDataMin
		{
			get { return _xDataMin; }
			set { _xDataMin = value; }
		}
		/// <summary>
		/// The max value of the YData.
		/// </summary>
		public float YDataMax
		{
			get { return _yDataMax; }
			set { _yDataMax = value; }
		}
		/// <summary>
		/// The min value of the YData.
		/// </summary>
		public float YDataMin
		{
			get { return _yDataMin; }
			set { _yDataMin = value; }
		}
		/// <summary>
		/// Whether this DataSeries is visible.
		/// </summary>
		public bool Visible
		{
			get { return _visible; }
			set
			{
				// The chart is notified only when visibility really changes.
				if (_visible != value)
				{
					_visible = value;
					if (Parent != null)
					{
						Parent.OnDataSeriesChanged(this);
					}
				}
			}
		}
		/// <summary>
		/// Gets or sets a place where you can attach custom data with a DataSeries.
		/// </summary>
		public object Tag
		{
			set { _tag = value; }
			get { return _tag; }
		}

		/// <summary>
		/// Draw this DataSeries to a GDI+ graphic object.
		/// </summary>
		/// <param name="g">The GDI+ graphics object.</param>
		internal void Draw(Graphics g)
		{
			// At least two X and two Y values are needed to form a segment; with fewer, nothing is
			// drawn, not even a symbol. Y is indexed by the X index, so YData must hold at least
			// as many values as XData.
			if (_xData == null || _yData == null || _xData.Count < 2 || _yData.Count < 2)
			{
				return;
			}

			// The pens and brush are made here for each draw call.
			Pen pen = new Pen(LineStyle.Color, LineStyle.Thickness);
			Brush brush = null;
			Pen borderPen = null;
			if (SymbolStyle.Visible)
			{
				brush = new SolidBrush(SymbolStyle.FillColor);
				borderPen = new Pen(SymbolStyle.BorderStyle.Color, SymbolStyle.BorderStyle.Thickness);
			}

			int x1 = 0;
			int x2 = 0;
			int y1 = 0;
			int y2 = 0;
			x1 = Parent.DataToScreenX(_xData[0]);
			y1 = Parent.DataToScreenY(_yData[0]);
			// Half the symbol size, rounded, centres the symbol square on the point. Example: size
			// 8 gives 4, so the square spans x-4 to x+4.
			int halfDataPointSize = (int)Math.Round((double)(SymbolStyle.Size * 0.5f));
			if (this.SymbolStyle.Visible)
			{
				DrawSymbol(g, brush, borderPen, halfDataPointSize, x1, y1);
			}

			int dataDrawOffset = 1;
			if (Parent.DataDrawingPixelDecimation > 0)
			{
				// Get overlap.
				int w = Parent.ScreenAxisRight - Parent.ScreenAxisLeft;
				int h = Parent.ScreenAxisBottom - Parent.ScreenAxisTop;
				int max = w > h ? w : h;

				FRect axisLeftRight = Parent.DataAxisLeftRight;
				// Index positions of the visible X range's left and right edges; the right search
				// starts at the left result, so the count is taken over the part of the X data
				// shown on the axis.
				int xCountLeft = MathEx.Index<float>(_xData, axisLeftRight.Left, 0, _xData.Count - 1);
				int xCountRight = MathEx.Index<float>(_xData, axisLeftRight.Right, xCountLeft, _xData.Count - 1);
				int xCountChart = xCountRight - xCountLeft + 1;

				// Point stride for thinning: points inside the visible X range divided by (larger
				// axis side in pixels × decimation), never below 1. Example: 20000 visible points,
				// 500 px, decimation 2 gives every 20th point.
				dataDrawOffset = xCountChart / (max * Parent.DataDrawingPixelDecimation);
				if (dataDrawOffset < 1)
				{
					dataDrawOffset = 1;
				}
			}

			// With a stride above 1 the loop starts at that stride, so only every stride-th point
			// is joined, and points after the last full stride are not drawn.
			for (int i = dataDrawOffset; i < _xData.Count; i += dataDrawOffset)
			{
				x2 = Parent.DataToScreenX(_xData[i]);
				y2 = Parent.DataToScreenY(_yData[i]);

				// Clipping works on copies of the end point so the unclipped x2/y2 still become
				// the next segment's start and symbol position.
				int cx2 = x2;
				int cy2 = y2;
				if (Parent.ClipLine(ref x1, ref y1, ref cx2, ref cy2))
				{
					g.DrawLine(pen, x1, y1, cx2, cy2);
					if (this.SymbolStyle.Visible)
					{
						// A symbol is drawn only when its own point lies in the axis area, even if
						// part of the segment leading to it is visible.
						if (Parent.ClientPointInAxis(x2, y2))
						{
							DrawSymbol(g, brush, borderPen, halfDataPointSize, x2, y2);
						}
					}
				}

				// The next segment starts from the unclipped screen point, not the clipped one, so
				// consecutive segments stay joined.
				x1 = x2;
				y1 = y2;
			}

			pen.Dispose();
			if (brush != null)
			{
				brush.Dispose();
				borderPen.Dispose();
			}
		}

		private void DrawSymbol(Graphics g, Brush brush, Pen borderPen, int halfDataPointSize, int x, int y)
		{
			// The rectangle is by default top left corner as starting point 
			// Hence we nudge it a little differently.
			Rectangle rect = new Rectangle(x - halfDataPointSize, y - halfDataPointSize,
				SymbolStyle.Size, SymbolStyle.Size);
			// As for a point annotation, the line shapes are drawn with the border pen whether or
			// not the border is visible; the diamond is filled and outlined as its style says.
			switch (SymbolStyle.Shape)
			{
			case PointShape.HorizontalLine:
				g.DrawLine(borderPen, rect.Left, y, rect.Right, y);
				break;
			case PointShape.VerticalLine:
				g.DrawLine(borderPen, x, rect.Top, x, rect.Bottom);
				break;
			case PointShape.Diamond:
				Point[] diamondPoints = { new Point(rect.Left, y), new Point(x, rect.Top),
					new Point(rect.Right, y), new Point(x, rect.Bottom) };
				if (SymbolStyle.Fill)
				{
					g.FillPolygon(brush, diamondPoints);
				}
				if (SymbolStyle.BorderStyle.Visible)
				{
					g.DrawPolygon(borderPen, diamondPoints);
				}
				break;
			}
		}

		#region IShallowCopy<DataSeries> Members

		/// <summary>
		/// Computes a shallow copy of this DataSeries.
		/// </summary>
		public DataSeries ShallowCopy()
		{
			// The copy shares the data lists, styles, parent and tag with this series, and is not
			// added to the chart's DataCollection.
			return (DataSeries)MemberwiseClone();
		}

		#endregion
	}
}
