using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Siemens.MelveTra.GC.ChartControl
{
	/// <summary>
	/// Puts an enhanced metafile on the clipboard. Clipboard.SetDataObject cannot do this, because
	/// it does not hand the metafile to other programs in the CF_ENHMETAFILE format.
	/// </summary>
	public static class ClipboardMetafileHelper
	{
		private const uint CF_ENHMETAFILE = 14;

		[DllImport("user32.dll")]
		private static extern bool OpenClipboard(IntPtr hWndNewOwner);

		[DllImport("user32.dll")]
		private static extern bool EmptyClipboard();

		[DllImport("user32.dll")]
		private static extern IntPtr SetClipboardData(uint format, IntPtr hMem);

		[DllImport("user32.dll")]
		private static extern bool CloseClipboard();

		[DllImport("gdi32.dll")]
		private static extern IntPtr CopyEnhMetaFile(IntPtr hemfSrc, string fileName);

		[DllImport("gdi32.dll")]
		private static extern bool DeleteEnhMetaFile(IntPtr hemf);

		/// <summary>
		/// The clipboard gets a copy of the metafile's handle; the metafile itself becomes invalid
		/// once its handle has been taken. Returns whether the clipboard took the copy.
		/// </summary>
		public static bool PutEnhMetafileOnClipboard(IntPtr hWnd, Metafile metafile)
		{
			bool result = false;
			IntPtr hEmf = metafile.GetHenhmetafile();
			if (hEmf != IntPtr.Zero)
			{
				IntPtr hEmfCopy = CopyEnhMetaFile(hEmf, null);
				if (hEmfCopy != IntPtr.Zero)
				{
					if (OpenClipboard(hWnd))
					{
						if (EmptyClipboard())
						{
							result = SetClipboardData(CF_ENHMETAFILE, hEmfCopy) == hEmfCopy;
						}
						CloseClipboard();
					}
				}
				DeleteEnhMetaFile(hEmf);
			}
			return result;
		}
	}
}
