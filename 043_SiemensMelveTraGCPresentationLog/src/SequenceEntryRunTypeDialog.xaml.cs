/*
 * Lets the user edit a SequenceEntryRunType flags value that the caller passes in and reads back
 * through Result. On load, Result is split into three parts held in private dependency properties:
 * the run type (the Process or Calibration bits), the option bits allowed for that run type, and
 * the clear bits mapped to ClearOptions. The OK handler sets DialogResult, rebuilds Result from
 * those parts and closes the dialog.
 */
#region Using

using System.Windows;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

#endregion

#pragma warning disable 1591

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for SequenceEntryRunTypeDialog.xaml
    /// </summary>
    public partial class SequenceEntryRunTypeDialog : BaseDialog
    {
        /// <summary>
        /// Dependency properties for the parts being edited; they get their values from Result in
        /// the Loaded handler.
        /// </summary>
        private static readonly DependencyProperty RunTypeValueProperty =
            DependencyProperty.Register("RunTypeValue", typeof(SequenceEntryRunType),
                                    typeof(SequenceEntryRunTypeDialog));

        private static readonly DependencyProperty ClearPartProperty =
            DependencyProperty.Register("ClearPart", typeof(ClearOptions),
                                    typeof(SequenceEntryRunTypeDialog),
                                    new UIPropertyMetadata(ClearOptions.None));

        private static readonly DependencyProperty AdditionalPartProperty =
            DependencyProperty.Register("AdditionalPart", typeof(SequenceEntryRunType),
                                    typeof(SequenceEntryRunTypeDialog),
                                    new UIPropertyMetadata(SequenceEntryRunType.Undefined));

        /// <summary>
        /// The caller sets this before showing the dialog to supply the starting flags; after OK it
        /// holds the recombined value.
        /// </summary>
        public static readonly DependencyProperty ResultProperty =
           DependencyProperty.Register("Result", typeof(SequenceEntryRunType),
                                   typeof(SequenceEntryRunTypeDialog));

        public static readonly DependencyProperty SequenceTypeProperty =
           DependencyProperty.Register("SequenceType", typeof(SequenceType),
                                    typeof(SequenceEntryRunTypeDialog));

        private SequenceEntryRunType RunTypeValue
        {
            get { return (SequenceEntryRunType)GetValue(RunTypeValueProperty); }
            set { SetValue(RunTypeValueProperty, value); }
        }

        private ClearOptions ClearPart
        {
            get { return (ClearOptions)GetValue(ClearPartProperty); }
            set { SetValue(ClearPartProperty, value); }
        }

        private SequenceEntryRunType AdditionalPart
        {
            get { return (SequenceEntryRunType)GetValue(AdditionalPartProperty); }
            set { SetValue(AdditionalPartProperty, value); }
        }

        public SequenceEntryRunType Result
        {
            get { return (SequenceEntryRunType)GetValue(ResultProperty); }
            set { SetValue(ResultProperty, value); }
        }

        public SequenceType SequenceType
        {
            get { return (SequenceType)GetValue(SequenceTypeProperty); }
            set { SetValue(SequenceTypeProperty, value); }
        }
        
        public SequenceEntryRunTypeDialog()
        {
            InitializeComponent();

            Loaded += SequenceEntryRunTypeDialog_Loaded;
            OkButton.Click += OkButton_Click;
        }

        private void SequenceEntryRunTypeDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // The masks keep only the run type bits; for example, Result = Calibration |
            // AverageReplicates | ClearLevel gives RunTypeValue Calibration, AdditionalPart
            // AverageReplicates and ClearPart Level.
            RunTypeValue = Result & (SequenceEntryRunType.Process | SequenceEntryRunType.Calibration);
            if (RunTypeValue == SequenceEntryRunType.Calibration)
            {
                // Replicate options are kept only for calibration; for any other run type, only
                // the baseline and saved-chromatogram bits are kept.
                AdditionalPart = Result & (SequenceEntryRunType.AverageReplicates | SequenceEntryRunType.ClearReplicates |
                                           SequenceEntryRunType.BaselineAcquisition | SequenceEntryRunType.UseSavedChromatograms);
            }
            else
            {
                AdditionalPart = Result & (SequenceEntryRunType.BaselineAcquisition | SequenceEntryRunType.UseSavedChromatograms);
            }

            SequenceEntryRunType clearPart = Result & (SequenceEntryRunType.ClearAll | SequenceEntryRunType.ClearLevel);
            // If both clear bits are set, none of these checks match and ClearPart keeps its
            // current value, which is None by default.
            if (clearPart == SequenceEntryRunType.Undefined) ClearPart = ClearOptions.None;
            if (clearPart == SequenceEntryRunType.ClearLevel) ClearPart = ClearOptions.Level;
            if (clearPart == SequenceEntryRunType.ClearAll) ClearPart = ClearOptions.All;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;

            SequenceEntryRunType clearPart = ClearOptionsToClearPart(ClearPart);

            // A process run keeps only the baseline and saved-chromatogram bits and drops the
            // clear part, so replicate or clear options chosen earlier are discarded.
            if (RunTypeValue == SequenceEntryRunType.Process)
            {
                SequenceEntryRunType forceTemperature = AdditionalPart & SequenceEntryRunType.BaselineAcquisition;
                forceTemperature |= AdditionalPart & SequenceEntryRunType.UseSavedChromatograms;

                Result = RunTypeValue | forceTemperature;
            }
            else
            {
                // Any other run type, including Calibration, combines all three parts.
                Result = RunTypeValue | AdditionalPart | clearPart;
            }

            Close();
        }

        /// <summary>
        /// Reverses the mapping in the Loaded handler; any unknown value maps to Undefined, which
        /// sets no clear bit.
        /// </summary>
        private SequenceEntryRunType ClearOptionsToClearPart(ClearOptions clearOptions)
        {
            if (clearOptions == ClearOptions.None) return SequenceEntryRunType.Undefined;
            if (clearOptions == ClearOptions.Level) return SequenceEntryRunType.ClearLevel;
            if (clearOptions == ClearOptions.All) return SequenceEntryRunType.ClearAll;

            return SequenceEntryRunType.Undefined;
        }
    }
}
#pragma warning restore 1591
