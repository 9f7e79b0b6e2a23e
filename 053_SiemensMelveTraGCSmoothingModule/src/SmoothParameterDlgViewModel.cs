/*
 * Holds the state behind the smoothing parameter dialog: a chromatogram, the smoothing item being
 * edited, the allowed and recommended bounds, and the texts built from them. It listens to the
 * item's property changes to refresh the noise-point text and to re-evaluate the OK command, which
 * is enabled only while IsValid holds and raises CloseEvent when executed. The bound setters raise
 * no change notification, so whoever sets them must call UpdateText afterwards to refresh both
 * range texts. SmoothItem must be assigned before AllowedRangeText, RecommendedRangeText or
 * IsValid are read.
 */
namespace Siemens.MelveTra.GC.SmoothingModule
{
    using System;
    using System.Linq;
    using Siemens.MelveTra.GC.GcModel;
    using Siemens.MelveTra.GC.CommonUtilities;
    using Siemens.MelveTra.GC.PresentationLogic.UiBase;
    
    public class SmoothParameterDlgViewModel : INPC
    {
        #region CloseEvent

        public event EventHandler CloseEvent;

        #endregion

        /// <summary>
        /// OkCommand
        /// </summary>
        public DelegateCommand OkCommand { get; private set; }

        public SmoothParameterDlgViewModel()
        {
            // Create commands...
            OkCommand = new DelegateCommand(
                    x => 
                    {
                        // With no subscriber the command does nothing; the dialog window
                        // subscribes and closes itself in response.
                        if (CloseEvent != null)
                            CloseEvent(this, new EventArgs());                        
                    },
                    x => IsValid
            );
        }

        public GcModel.Chromatogram _chrom;
        public GcModel.Chromatogram Chrom
        {
            get { return _chrom; }
            set
            {
                this.SetField(ref _chrom, value, "Chrom");
            }
        }

        private SmoothItem _smoothItem;
        public SmoothItem SmoothItem
        {
            get { return _smoothItem; }
            set
            {
                // Detaches from the previous item first, so that item's later changes no longer
                // reach this view model.
                if (_smoothItem != null)
                    _smoothItem.PropertyChanged -= _smoothItem_PropertyChanged;
                this.SetField(ref _smoothItem, value, "SmoothItem");                
                // The value must be non-null, since the handler is attached to it without a check.
                _smoothItem.PropertyChanged += _smoothItem_PropertyChanged;
            }
        }

        /// <summary>
        /// Any item property change re-evaluates OK enablement, because IsValid depends on both
        /// Parameter and the item's own IsValid; only time changes alter the noise-point count.
        /// </summary>
        void _smoothItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "FromTime" || e.PropertyName == "ToTime")
                UpdateUnitText();

            // Force the evaluation of the CanExecute related commands...
            OkCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Placeholder shown until the first FromTime or ToTime change replaces it.
        /// </summary>
        private string _unitText = "Sec (= xx noise points)";
        public string UnitText
        {
            get { return _unitText; }
            set
            {
                this.SetField(ref _unitText, value, "UnitText");
            }
        }
        private void UpdateUnitText()
        {            
            // Fills the pattern with the unit "Sec" and the computed count, e.g. "Sec (= 50 noise
            // points)".
            UnitText = MessageBuilder.BuildMessage("steCaption_ChromPreprocessingParameter_NoiseCount",
                "{0} (= {1} noise points)", "Sec", CalcNoisePoints());
        }


        /// <summary>
        /// Defaults give an allowed range of 3 to 999; the dialog overwrites the bounds per
        /// smoothing type before calling UpdateText.
        /// </summary>
        private Int32 _minNum = 3;
        public Int32 MinNum
        {
            get { return _minNum; }
            set { _minNum = value; }
        }
        private Int32 _maxNum = 999;
        public Int32 MaxNum
        {
            get { return _maxNum; }
            set { _maxNum = value; }
        }
        public String AllowedRangeText
        {
            get
            {
                // Convolution states the range in points and wavelet in percent; any other kind
                // shows "...".
                if (_smoothItem.IsConvolution)
                {
                    return MessageBuilder.BuildMessage("steCaption_ChromPreprocessingParameter_AllowedRangeText",
                    "{0} to {1} points", _minNum, _maxNum);
                }
                else if (_smoothItem.IsWavelet)
                {
                    return MessageBuilder.BuildMessage("steCaption_ChromPreprocessingParameter_AllowedPercentageText",
                    "{0} to {1} %", _minNum, _maxNum);
                }

                return "...";
            }
        }

        private Int32 _minRec = 7;
        public Int32 MinRec
        {
            get { return _minRec; }
            set { _minRec = value; }
        }
        private Int32 _maxRec = 51;
        public Int32 MaxRec
        {
            get { return _maxRec; }
            set { _maxRec = value; }
        }
        public String RecommendedRangeText
        {
            get
            {
                if (_smoothItem.IsConvolution)
                {
                    return MessageBuilder.BuildMessage("steCaption_ChromPreprocessingParameter_RecommendedRangeText",
                    "{0} to {1} points", _minRec, _maxRec);
                }
                else if (_smoothItem.IsWavelet)
                {
                    // Wavelet shows only MinRec as a single percentage.
                    return MessageBuilder.BuildMessage("steCaption_ChromPreprocessingParameter_RecommendedPercentageText",
                    "{0} %", _minRec);
                }

                return "...";
            }
        }

        /// <summary>
        /// The range texts are computed properties, so they are refreshed only by these explicit
        /// notifications.
        /// </summary>
        public void UpdateText()
        {
            OnPropertyChanged("AllowedRangeText");
            OnPropertyChanged("RecommendedRangeText");
        }

        /// <summary>
        /// Returns 0 without an item or chromatogram, when both times are zero or when ToTime
        /// precedes FromTime; otherwise the span divided by the sample period, rounded. For
        /// example, 1.0 to 6.0 sec at 0.1 sec per sample gives 50.
        /// </summary>
        private Int32 CalcNoisePoints()
        {
            // Calculate Sample Points from Smoothing Rate...
            if (SmoothItem == null || Chrom == null ||
                (SmoothItem.FromTime == 0 && SmoothItem.ToTime == 0) || SmoothItem.ToTime < SmoothItem.FromTime)
                return 0;

            float samplePeriod = Chrom.DetTraceInfo.TraceInfo.SamplePeriod;
            // Math.Round defaults to rounding halves to even, so 2.5 becomes 2.
            return Convert.ToInt32(Math.Round((SmoothItem.ToTime - SmoothItem.FromTime) / samplePeriod));
        }

        public bool IsValid
        {
            get
            {
                bool isValid = true;

                // The bounds are inclusive: with 3 and 999, both 3 and 999 pass and 2 fails.
                if (_smoothItem.Parameter < MinNum ||
                    _smoothItem.Parameter > MaxNum)
                    isValid = false;

                // Both the range check and the item's own validation must pass.
                if (!_smoothItem.IsValid)
                    isValid = false;

                return isValid;
            }
        }
    }
}
