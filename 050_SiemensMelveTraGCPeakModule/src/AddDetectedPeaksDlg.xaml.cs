/*
 * Lets the user pick detected peaks from one detector's chromatogram inside a display-time range,
 * then filter them by a minimum size. Changing StartTime or StopTime rebuilds the peak query and
 * the ascending list of candidate sizes, then raises change notifications so the count texts and
 * the OK button refresh. Changing MinPeakSize only recounts. A peak's size is its area or its
 * height, depending on that peak's own Quantize value. The window binds to itself, and the caller
 * reads the chosen settings from its properties after OK sets DialogResult.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using Common;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel;

namespace Siemens.MelveTra.GC.PeakModule
{
    /// <summary>
    /// Interaction logic for AddDetectedPeaksDlg.xaml
    /// </summary>
    public partial class AddDetectedPeaksDlg : Window, INotifyPropertyChanged, IComponentConnector
    {
        private float _startTime;

        private float _stopTime;

        private readonly List<double> _minPeakSizeList = new List<double>();

        private PeakRetentionWindowOption _peakRetentionWindowOption;
        private double _minPeakSize;
        private readonly int _appId = -1;
        private readonly int _metId = -1;
        private readonly int _detId = -1;

        public AddDetectedPeaksDlg(int appId, int metId, int detId, float startTimeS, float stopTimeS)
        {
            InitializeComponent();
            StartTime = (float)DisplayValueConversion.SecondsToDisplayTime(startTimeS);
            StopTime = (float)DisplayValueConversion.SecondsToDisplayTime(stopTimeS);

            _appId = appId;
            _metId = metId;
            _detId = detId;

            // The absolute window defaults to RelativeWindow percent of the start time: for
            // startTimeS 120 that is 120 * 2.5 / 100 = 3 seconds, which is then converted to
            // display units.
            RelativeWindow = 2.5f;
            AbsoluteWindow = (float)DisplayValueConversion.SecondsToDisplayTime(startTimeS * RelativeWindow / 100);
            Units = "%";
            Quantize = QuantizeType.Area;

            // The lists are built here, after the ids are stored, because the StartTime and
            // StopTime setters above ran while the ids still held -1.
            UpdateChromPeakList();
            UpdateMinPeakSizeList();

            // Bindings resolve against the dialog itself, so the names passed to OnPropertyChanged
            // must match the bound property names.
            DataContext = this;
        }

        public float StartTime
        {
            get { return _startTime; }
            set
            {
                if (_startTime != value)
                {
                    _startTime = value;
                    UpdateChromPeakList();
                    UpdateMinPeakSizeList();
                    // The list is cleared and refilled in place, so its default view is refreshed
                    // when it is rebuilt. MinPeakSize keeps its old value, which may now
                    // exclude every peak.
                    OnPropertyChanged("MinPeakSizeList");
                    OnPropertyChanged("PeaksDetectedText");
                    OnPropertyChanged("PeaksIncludedText");
                    OnPropertyChanged("EnableOkButton");
                }
            }
        }

        public float StopTime
        {
            get { return _stopTime; }
            set
            {
                if (_stopTime != value)
                {
                    _stopTime = value;
                    UpdateChromPeakList();
                    UpdateMinPeakSizeList();
                    OnPropertyChanged("MinPeakSizeList");
                    OnPropertyChanged("PeaksDetectedText");
                    OnPropertyChanged("PeaksIncludedText");
                    OnPropertyChanged("EnableOkButton");
                }
            }
        }

        public string TimeUnitText
        {
            get
            {
                // Minutes is used when no application settings service is available.
                var timeUnit = TimeUnits.Minutes;
                var appSettingsService = ServiceManager.GetApplicationSettingsService();
                if (appSettingsService != null)
                {
                    timeUnit = appSettingsService.TimeUnit;
                }

                return EnumValueStringConversion.EnumValueToString(timeUnit);
            }
        }

        public string PeaksDetectedText
        {
            get
            {
                return string.Format("{0} peaks detected in the range",
                    ChromPeakList == null ? 0 : ChromPeakList.Count());
            }
        }

        public float RelativeWindow { get; set; }

        public float AbsoluteWindow { get; set; }

        public string Units { get; set; }

        public QuantizeType Quantize { get; set; }

        public PeakRetentionWindowOption PeakRetentionWindowOption
        {
            get { return _peakRetentionWindowOption; }
            set
            {
                if (_peakRetentionWindowOption != value)
                {
                    _peakRetentionWindowOption = value;
                    // Only the absolute-window enabling depends on this option, so no other
                    // notification is raised.
                    OnPropertyChanged("EnableAbsolute");
                }
            }
        }

        public IQueryable<ChromPeak> ChromPeakList { get; private set; }

        public List<double> MinPeakSizeList
        {
            get { return _minPeakSizeList; }
        }

        public double MinPeakSize
        {
            get { return _minPeakSize; }
            set
            {
                if (_minPeakSize != value)
                {
                    _minPeakSize = value;
                    OnPropertyChanged("PeaksIncludedText");
                    OnPropertyChanged("EnableOkButton");
                }
            }
        }

        public string PeaksIncludedText
        {
            get
            {
                return string.Format("{0} of {1} peaks are selected", PeakSIncluded,
                    ChromPeakList == null ? 0 : ChromPeakList.Count());
            }
        }

        public bool EnableOkButton
        {
            get { return PeakSIncluded > 0; }
        }

        public bool EnableAbsolute
        {
            get
            {
                if (PeakRetentionWindowOption == PeakRetentionWindowOption.Absolute)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool ReplaceExistingPeaksOfSameRetentionTimes { get; set; }

        private void _btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window shown with ShowDialog closes it, and the caller
            // then reads the chosen settings from this dialog's properties.
            DialogResult = true;
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local keeps it from turning null between the check and the
            // call if a handler is removed meanwhile.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        private void UpdateChromPeakList()
        {
            var application = AnalyzerContext.GetApplication(_appId);

            // When the application, or a chromatogram for the detector, is missing, ChromPeakList
            // keeps whatever it held before.
            if (application != null)
            {
                var chromatogram = application.ChromatogramArray.ChromatogramList.FirstOrDefault(p=>p.DetectorId==_detId);

                if (chromatogram != null)
                {
                    // The query is deferred, so each Count re-runs it and reads StartTime and
                    // StopTime at that moment. Both bounds are exclusive: with StartTime 1.0 and
                    // StopTime 2.0, a peak whose apex converts to exactly 1.0 is left out.
                    ChromPeakList = chromatogram.ChromPeakArray == null ? null :
                        chromatogram.ChromPeakArray.ChromPeakList.Where(p => DisplayValueConversion.SecondsToDisplayTime(p.Peak.Apex,false) > StartTime
                        && DisplayValueConversion.SecondsToDisplayTime(p.Peak.Apex, false) < StopTime);
                }
            }
        }

        private void UpdateMinPeakSizeList()
        {
            MinPeakSizeList.Clear();
            // The leading 0 lets the user choose a threshold that includes every peak in the
            // range.
            MinPeakSizeList.Add(0);
            // Sizes are sorted ascending, so for peaks measuring 5 and 2 the list becomes 0, 2, 5.
            if (ChromPeakList != null) MinPeakSizeList.AddRange(ChromPeakList.Select(p => p.Quantize == QuantizeType.Area ? p.Peak.Area : p.Peak.Height).OrderBy(p => p));
            CollectionViewSource.GetDefaultView(MinPeakSizeList).Refresh();
        }

        private int PeakSIncluded
        {
            get
            {
                if (ChromPeakList != null)
                {
                    // A peak counts when its size is at least MinPeakSize, so choosing 2 from the
                    // list 0, 2, 5 includes two peaks and choosing 0 includes all of them.
                    // EnableOkButton is false when the count is zero.
                    return ChromPeakList.Count(
                        p => (p.Quantize == QuantizeType.Area ? (double)p.Peak.Area : p.Peak.Height) >= MinPeakSize);

                }

                return 0;
            }
        }
    }
}
