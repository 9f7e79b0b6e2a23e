/*
 * Collects Win32 constants and P/Invoke declarations for GDI text and shape drawing, window
 * messages and styles, simulated keystrokes, window enumeration and short path lookup, all as
 * static members of one sealed class.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Siemens.Analyzer.GC
{
	public sealed class Win32
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public Win32()
		{

		}

		/// <summary>
		/// Matches the Win32 RECT layout of four ints in this order; DrawText and ExtTextOut take
		/// it by reference.
		/// </summary>
		public struct RECT 
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;

			public RECT(int left, int top, int right, int bottom)
			{
				this.Left = left;
				this.Top = top;
				this.Right = right;
				this.Bottom = bottom;
			}
		}
	
		/// <summary>
		/// DrawText format flags are OR-ed into uFormat; DT_CALCRECT makes DrawText measure the
		/// text into the rectangle instead of drawing it.
		/// </summary>
		public const uint DT_CALCRECT	= 0X00000400;
		public const uint DT_CENTER		= 0X00000001;
		public const uint DT_LEFT		= 0X00000000;
		public const uint DT_RIGHT		= 0X00000002;
		public const uint DT_TOP		= 0X00000000;
		public const uint DT_WORDBREAK	= 0X00000010;
		public const uint DT_VCENTER	= 0X00000004;
		public const uint DT_MULTILINE	= 0X00000001;

		/// <summary>
		/// Window message ids for use with SendMessage.
		/// </summary>
		public const int WM_KEYDOWN = 0x0100;
		public const int WM_KEYUP = 0x0101;
		public const int WM_CHAR = 0x0102;
		public const int VK_BACK = 0x08;

		public const int CB_ERR	= (-1);
		public const int CB_SETITEMHEIGHT = 0x0153;

		/// <summary>
		/// Digit key codes are consecutive, so VK_0 + n is the key for digit n.
		/// </summary>
		public const int VK_0 = 0x30;
		public const int VK_1 = 0x31;
		public const int VK_2 = 0x32;
		public const int VK_3 = 0x33;
		public const int VK_4 = 0x34;
		public const int VK_5 = 0x35;
		public const int VK_6 = 0x36;
		public const int VK_7 = 0x37;
		public const int VK_8 = 0x38;
		public const int VK_9 = 0x39;

		/// <summary>
		/// Values for keybd_event's dwFlags; a full key press needs a key-down call followed by a
		/// key-up call.
		/// </summary>
		public const int KEYEVENTF_KEYUP = 0x0002;		//Key up flag
		public const int	KEYEVENTF_KEYDOWN =0x0000;		//Key down flag

		/* Drawing Mode */
		public const int R2_NOT         = 6;        /* Pixel is inverse of screen color */

		/* Stock Logical Objects */
		public const int WHITE_BRUSH = 0;
		/// <summary>
		/// Stock object indexes for GetStockObject.
		/// </summary>
		public const int BLACK_BRUSH =  4;
		public const int NULL_BRUSH = 5;

		/// <summary>
		/// TRANSPARENT is the SetBkMode mode that leaves the background unpainted; ETO_CLIPPED
		/// makes ExtTextOut clip to its rectangle.
		/// </summary>
		public const int TRANSPARENT = 1;

		public const int ETO_CLIPPED = 4;

		/// <summary>
		/// GWL_STYLE is the index for GetWindowLong and SetWindowLong; BS_MULTILINE OR-ed into a
		/// button's style lets its text wrap.
		/// </summary>
		public const int GWL_STYLE = -16;
		public const int BS_MULTILINE = 0x2000;
		public const int WM_CLOSE = 0x0010;


		/// <summary>
		/// Returns the object previously selected into the device context.
		/// </summary>
		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hGDIObject);

		[DllImport("gdi32.dll")]
		public static extern int DeleteObject(IntPtr hObject);

		/// <summary>
		/// Passing -1 as nCount makes DrawText treat the string as null-terminated.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern int DrawText(IntPtr hDC, string lpString, int nCount, 
			ref RECT lpRect, uint uFormat);

		[DllImport("gdi32.dll")]
		public static extern int TextOut(IntPtr hDc, int x, int y, 
			string lpString, int nCount);

		[DllImport("gdi32.dll")]
		public static extern int ExtTextOut(IntPtr hDc, int x, int y, int options, 
			[In]ref RECT clip, string lpString, int len, IntPtr spacings);
	
		[DllImport("gdi32.dll")]
		public static extern int SetTextColor(IntPtr hDc, int crColor);

		[DllImport("gdi32.dll")]
		public static extern int SetBkColor(IntPtr hDc, int crColor);

		[DllImport("gdi32.dll")]
		public static extern int SetBkMode(IntPtr hDc, int nBkMode);

		[DllImport("user32.dll")]
		public static extern int SendMessage(IntPtr hWnd, int msg, int character, int count);

		[DllImport("gdi32.dll")]
		public static extern bool Rectangle(IntPtr hDC, int left, int top, int right, int bottom);

		[DllImport("gdi32.dll")]
		public static extern int SetROP2(IntPtr hDC, int drawMode);

		[DllImport("gdi32.dll")]
		public static extern IntPtr GetStockObject(int objectType);

		[DllImport("user32.dll")]
		public static extern void keybd_event(byte bVk,byte bScan,int dwFlags,int dwExtraInfo);

		[DllImport("user32.dll")]
		public static extern int GetWindowLong(IntPtr hWnd, int nItem);

		[DllImport("user32.dll")]
		public static extern void SetWindowLong(IntPtr hWnd, int nItem, int nValue);

		/// <summary>
		/// EnumWindows calls this delegate for each top-level window until it returns false; the
		/// delegate must stay referenced for the whole call.
		/// </summary>
		public delegate bool CallBack(IntPtr hwnd, int lParam);
		
		[DllImport("user32.dll")]
		public static extern int EnumWindows(CallBack callback, int param);

		/// <summary>
		/// Copies at most nMaxCount - 1 characters plus a terminator into the StringBuilder.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

		/// <summary>
		/// Writes the short form of the path into the buffer and returns its length.
		/// </summary>
		[DllImport("kernel32.dll")]
		public static extern int GetShortPathName(string longPath, StringBuilder shortPath, int maxShortPathLen);
	}
}
