/*
 * A modeless-style find dialog owned by the application's main window. It shows the given search
 * text already selected and passes the current text to the caller's lookup delegate on Return or
 * Find Next.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
	using System;
	using UiBase;

	public partial class FindDlg
	{
		private readonly Func<string, ITreeNodeVm> _findDelegate;

		public FindDlg(string findText, Func<string, ITreeNodeVm> findDelegate)
		{
			InitializeComponent();

			_txtNodeText.Text = findText;
			_txtNodeText.SelectAll();

			_findDelegate = findDelegate;
			Owner = System.Windows.Application.Current.MainWindow;
		}

		private void _txtNodeText_KeyDown(object sender, KeyEventArgs e)
		{
			// Empty text is ignored. The node the delegate returns is discarded, so the dialog
			// stays open for further searches.
			if (e.Key == System.Windows.Input.Key.Return && !String.IsNullOrEmpty(_txtNodeText.Text))
			{ _findDelegate(_txtNodeText.Text); }
		}

		private void _btnFindNext_Click(object sender, RoutedEventArgs e)
		{
			if (!String.IsNullOrEmpty(_txtNodeText.Text))
			{ _findDelegate(_txtNodeText.Text); }
		}

		private void _btnClose_Click(object sender, RoutedEventArgs e)
		{ Close(); }
	}
}
