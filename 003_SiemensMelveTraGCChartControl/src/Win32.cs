using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Siemens.MelveTra.GC.ChartControl
{
	/// <summary>
	/// Native drawing and window declarations used through P/Invoke, and helpers that measure and
	/// draw (rotated) text through GDI on a Graphics' device context. The constant values are those
	/// defined by the Windows API headers.
	/// </summary>
	public sealed class Win32
	{
		/// <summary>
		/// Field order left, top, right, bottom matches the native RECT layout, because it is
		/// passed by reference to DrawText, DrawFocusRect and ExtTextOut.
		/// </summary>
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;

			public RECT(int left, int top, int right, int bottom)
			{
				this.left = left;
				this.top = top;
				this.right = right;
				this.bottom = bottom;
			}

			public RECT(Rectangle rect)
				: this(rect.Left, rect.Top, rect.Right, rect.Bottom)
			{
			}
		}

		public struct POINT
		{
			public int x;
			public int y;
		}

		/// <summary>
		/// A font description for CreateFontIndirect. lfHeight is negative: the character height in
		/// pixels. lfEscapement is the angle of the text in tenths of a degree, counterclockwise.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class LOGFONT
		{
			public int lfHeight;
			public int lfWidth;
			public int lfEscapement;
			public int lfOrientation;
			public int lfWeight;
			public byte lfItalic;
			public byte lfUnderline;
			public byte lfStrikeOut;
			public byte lfCharSet;
			public byte lfOutPrecision;
			public byte lfClipPrecision;
			public byte lfQuality;
			public byte lfPitchAndFamily;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string lfFaceName;
		}

		/// <summary>
		/// Weights run from 100 to 900 in steps of 100; 0 means no preference.
		/// </summary>
		public enum FontWeight
		{
			FW_DONTCARE = 0,
			FW_THIN = 100,
			FW_EXTRALIGHT = 200,
			FW_LIGHT = 300,
			FW_NORMAL = 400,
			FW_MEDIUM = 500,
			FW_SEMIBOLD = 600,
			FW_BOLD = 700,
			FW_EXTRABOLD = 800,
			FW_HEAVY = 900
		}

		/* Stock Logical Objects */
		public enum StockObjectType
		{
			BLACK_BRUSH = 4,
			HOLLOW_BRUSH = 5,
			BLACK_PEN = 7,
			NULL_PEN = 8
		}

		/* Pen Styles */
		public const int PS_SOLID = 0;
		public const int PS_NULL = 5;

		/* Standard Cursor IDs */
		public const int IDC_SIZEWE = 32644;
		public const int IDC_SIZENS = 32645;
		public const int IDC_SIZEALL = 32646;

		public const int WM_SETREDRAW = 0x000B;

		private const byte DEFAULT_CHARSET = 1;

		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hGDIObject);

		[DllImport("gdi32.dll")]
		public static extern int DeleteObject(IntPtr hObject);

		[DllImport("gdi32.dll")]
		public static extern IntPtr GetStockObject(StockObjectType objectType);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreatePen(int penStyle, int width, int color);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateSolidBrush(int color);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateFontIndirect([In] LOGFONT logFont);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateRectRgn(int left, int top, int right, int bottom);

		[DllImport("gdi32.dll")]
		public static extern int SelectClipRgn(IntPtr hDC, IntPtr hRgn);

		[DllImport("gdi32.dll")]
		public static extern int SetROP2(IntPtr hDC, int drawMode);

		[DllImport("gdi32.dll")]
		public static extern int SetTextColor(IntPtr hDc, int crColor);

		[DllImport("gdi32.dll")]
		public static extern int SetBkMode(IntPtr hDc, int nBkMode);

		[DllImport("gdi32.dll")]
		public static extern int SetTextAlign(IntPtr hDC, int mode);

		[DllImport("gdi32.dll")]
		public static extern bool SetBrushOrgEx(IntPtr hDC, int x, int y, ref Point oldOrigin);

		[DllImport("gdi32.dll")]
		public static extern bool MoveToEx(IntPtr hDC, int x, int y, IntPtr oldPoint);

		[DllImport("gdi32.dll")]
		public static extern bool LineTo(IntPtr hDC, int x, int y);

		[DllImport("gdi32.dll")]
		public static extern bool Rectangle(IntPtr hDC, int left, int top, int right, int bottom);

		[DllImport("gdi32.dll")]
		public static extern bool RoundRect(IntPtr hDC, int left, int top, int right, int bottom, int ellipseWidth, int ellipseHeight);

		[DllImport("gdi32.dll")]
		public static extern bool Polygon(IntPtr hDC, POINT[] points, int count);

		/// <summary>
		/// The clip rectangle is passed by reference with [In], so it is only read. A null spacings
		/// pointer uses the default character spacing.
		/// </summary>
		[DllImport("gdi32.dll")]
		public static extern int ExtTextOut(IntPtr hDc, int x, int y, int options, 
			[In]ref RECT clip, string lpString, int len, IntPtr spacings);

		[DllImport("gdi32.dll")]
		private static extern bool GetTextExtentPoint32(IntPtr hDC, string text, int length, out Size size);

		[DllImport("user32.dll")]
		public static extern int DrawText(IntPtr hDC, string lpString, int nCount, 
			ref RECT lpRect, uint uFormat);

		[DllImport("user32.dll")]
		public static extern int DrawFocusRect(IntPtr hDC, ref RECT rect);

		[DllImport("user32.dll")]
		public static extern IntPtr LoadCursor(IntPtr hInstance, int cursorName);

		[DllImport("user32.dll")]
		public static extern IntPtr SetCursor(IntPtr hCursor);

		[DllImport("user32.dll")]
		public static extern int SendMessage(IntPtr hWnd, int msg, int character, int count);

		[DllImport("user32.dll")]
		public static extern int SendMessage(IntPtr hWnd, int msg, bool wParam, int lParam);

		/// <summary>
		/// COLORREF layout 0x00BBGGRR.
		/// </summary>
		public static int GetColorRef(Color color)
		{
			return color.R | (color.G << 8) | (color.B << 16);
		}

		/// <summary>
		/// fontSize is in points and is turned into a pixel height with the Graphics' vertical
		/// resolution; angle is in degrees, counterclockwise.
		/// </summary>
		public static LOGFONT CreateLogFont(Graphics g, string fontName, float fontSize, FontWeight fontWeight, float angle)
		{
			LOGFONT logFont = new LOGFONT();
			logFont.lfHeight = -(int)Math.Round(fontSize * g.DpiY / 72f);
			logFont.lfEscapement = (int)Math.Round(angle * 10);
			logFont.lfOrientation = logFont.lfEscapement;
			logFont.lfWeight = (int)fontWeight;
			logFont.lfCharSet = DEFAULT_CHARSET;
			logFont.lfFaceName = fontName;
			return logFont;
		}

		/// <summary>
		/// Measures text in the font currently selected into hdc. The size is that of the unturned
		/// text.
		/// </summary>
		public static Size GetTextSize(IntPtr hdc, string text)
		{
			Size size;
			GetTextExtentPoint32(hdc, text, text.Length, out size);
			return size;
		}

		public static Size GetTextSize(IntPtr hdc, IntPtr font, string text)
		{
			IntPtr oldFont = SelectObject(hdc, font);
			Size size = GetTextSize(hdc, text);
			SelectObject(hdc, oldFont);
			return size;
		}

		public static Size GetTextSize(Graphics g, LOGFONT logFont, string text)
		{
			IntPtr hdc = g.GetHdc();
			IntPtr font = CreateFontIndirect(logFont);
			Size size = GetTextSize(hdc, font, text);
			DeleteObject(font);
			g.ReleaseHdc(hdc);
			return size;
		}

		public static void DrawText(Graphics g, string text, Point center, LOGFONT logFont, Color color)
		{
			DrawText(g, text, center, logFont, color, false, new RECT(), (int)RasterOperation.COPYPEN);
		}

		/// <summary>
		/// Draws text centred on center, turned by the font's escapement, without a background.
		/// With clip set, nothing is drawn outside clipRect.
		/// </summary>
		public static void DrawText(Graphics g, string text, Point center, LOGFONT logFont, Color color, bool clip, RECT clipRect, int drawMode)
		{
			IntPtr hdc = g.GetHdc();
			IntPtr font = CreateFontIndirect(logFont);
			IntPtr oldFont = SelectObject(hdc, font);
			Size size = GetTextSize(hdc, text);

			// The text is output from its top-left corner, placed so that the middle of the turned
			// text lands on center. At 90 degrees the text reads upward and that corner lies at
			// (center.X - height / 2, center.Y + width / 2).
			double angle = logFont.lfEscapement * Math.PI / 1800;
			double cos = Math.Cos(angle);
			double sin = Math.Sin(angle);
			int x = center.X - (int)Math.Round(cos * size.Width / 2 + sin * size.Height / 2);
			int y = center.Y - (int)Math.Round(cos * size.Height / 2 - sin * size.Width / 2);

			int oldTextColor = SetTextColor(hdc, GetColorRef(color));
			int oldBackgroundMode = SetBkMode(hdc, (int)BackgroundMode.TRANSPARENT);
			int oldTextAlign = SetTextAlign(hdc, 0);
			int oldDrawMode = SetROP2(hdc, drawMode);
			IntPtr region = IntPtr.Zero;
			if (clip)
			{
				region = CreateRectRgn(clipRect.left, clipRect.top, clipRect.right, clipRect.bottom);
				SelectClipRgn(hdc, region);
			}

			RECT rc = new RECT();
			ExtTextOut(hdc, x, y, 0, ref rc, text, text.Length, IntPtr.Zero);

			if (clip)
			{
				SelectClipRgn(hdc, IntPtr.Zero);
				DeleteObject(region);
			}
			SetROP2(hdc, oldDrawMode);
			SetTextAlign(hdc, oldTextAlign);
			SetBkMode(hdc, oldBackgroundMode);
			SetTextColor(hdc, oldTextColor);
			SelectObject(hdc, oldFont);
			DeleteObject(font);
			g.ReleaseHdc(hdc);
		}
	}
}
