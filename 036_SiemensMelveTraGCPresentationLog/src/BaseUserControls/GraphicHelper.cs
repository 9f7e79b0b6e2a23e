namespace Siemens.MelveTra.GC.PresentationLogic.BaseUserControls
{
	using System;
	using System.Windows.Controls;
	using System.Windows.Media;
	using System.Windows.Media.Imaging;

	/// <summary>
	/// This class is used to provide all the graphic methods that are used in the GC software application
	/// </summary>
	public class GraphicHelper
	{
		/// <summary>
		/// Retrives the image associated with the specified Uri.
		/// </summary>
		/// <param name="uri"> Uri of the image. </param>
		/// <returns> Returns an Image object. </returns>
		public static Image retriveImageFromIcon(string uri)
		{
			BitmapImage bmi = new BitmapImage();
			bmi.BeginInit();
			// The uri is treated as relative, so an absolute uri string throws here; it is
			// resolved against the application's base location.
			bmi.UriSource = new Uri(uri, UriKind.Relative);
			bmi.EndInit();
			Image img = new Image();         //Created a new image to hold this bitmap
			img.Source = bmi;                //set image source to the bitmap
			// With Stretch.None the bitmap keeps its own pixel size inside the fixed 28 by 19 box
			// and is clipped, not scaled, if it is larger.
			img.Stretch = Stretch.None;      //set stretch property of image to none as size is already defined
			img.Width = 28;
			img.Height = 19;
			return img;
		}
	}
}
