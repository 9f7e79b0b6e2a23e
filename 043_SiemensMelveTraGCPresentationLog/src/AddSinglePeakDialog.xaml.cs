/*
 * A dialog for naming a peak. Callers set PeakName and ExpectedRetentionTime before showing it,
 * and those values fill the text boxes once it loads. Pressing OK copies only the typed name back
 * and sets OkPressed before closing. A small rule class supplies the bounds 1 to 255 for XAML.
 */
using System;
using System.Reactive.Linq;
using System.Windows;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
   /// <summary>
   /// Interaction logic for AddSinglePeakDialog.xaml
   /// </summary>
   public partial class AddSinglePeakDialog
   {
      #region Construction

      private String _peakName = "";

      public String PeakName
      {
         get { return _peakName; }
         set { _peakName = value; }
      }

      private float _expectedRetentionTime;

      public float ExpectedRetentionTime
      {
         get { return _expectedRetentionTime; }
         set { _expectedRetentionTime = value; }
      }

      public AddSinglePeakDialog()
      {
         InitializeComponent();

         Loaded += AddSinglePeakDialog_Loaded;

         // set input focus
         PeakNameTextBox.Focus();
         PeakNameTextBox.SelectAll();
      }

         #endregion

      #region Methods

      private void AddSinglePeakDialog_Loaded(object sender, RoutedEventArgs e)
      {
         // This runs on Loaded, not in the constructor, so property values set after construction
         // still reach the text boxes.
         RetentionTimeTextBox.Text = _expectedRetentionTime.ToString();
         PeakNameTextBox.Text = _peakName;
      }

      private bool _okPressed = false;

      public bool OkPressed
      {
         get { return _okPressed; }
      }


      private void OkButton_Click(object sender, RoutedEventArgs e)
      {
         // Closing any other way leaves this false, so callers can tell OK from cancel.
         _okPressed = true;
         _peakName = PeakNameTextBox.Text;
         Close();
      }
      #endregion // Methods
   }


   /// <summary>
   /// Wrapper for the base class Validation rule so it exists in the XAML namespace.
   /// </summary>
   public class RangeValidation : Int32ValidationRule
   {
      public RangeValidation()
      {
         Min = 1;
         Max = 255;
      }
   }
}
