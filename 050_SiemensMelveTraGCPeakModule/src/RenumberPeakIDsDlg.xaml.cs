/*
 * Dialog that asks for a starting ID and an increment, which defaults to 1, and selects each text
 * box's contents when it gains focus so that typing replaces the value.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Siemens.MelveTra.GC.PeakModule
{
    /// <summary>
    /// Interaction logic for RenumberPeakIDsDlg.xaml
    /// </summary>
    public partial class RenumberPeakIDsDlg : Window
    {
        public RenumberPeakIDsDlg(string title, int startId)
		{
			InitializeComponent();
			Title = title;
			StartId = startId;
			Increment = 1;
			StartIdTextBox.GotFocus += new RoutedEventHandler(TextBox_GotFocus);
			IncrementTextBox.GotFocus += new RoutedEventHandler(TextBox_GotFocus);
			// The window is its own DataContext, so XAML bindings resolve against StartId and
			// Increment.
			this.DataContext = this;
            this.ContentRendered += new EventHandler(RenumberPeakIDsDlg_ContentRendered);
		}

        private void RenumberPeakIDsDlg_ContentRendered(object sender, EventArgs e)
        {
            // Focus is set only after content renders, when the text box can take keyboard focus.
            StartIdTextBox.Focus();
            StartIdTextBox.SelectAll();
        }

		private void TextBox_GotFocus(object sender, RoutedEventArgs e)
		{
			(sender as TextBox).SelectAll();
		}

		public int StartId { get; set; }
		public int Increment { get; set; }

		private void _btnOK_Click(object sender, RoutedEventArgs e)
		{
			// Setting DialogResult closes the dialog and makes ShowDialog return true.
			this.DialogResult = true;
		}
    }
}
