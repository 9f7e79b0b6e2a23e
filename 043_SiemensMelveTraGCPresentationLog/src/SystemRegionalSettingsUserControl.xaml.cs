/*
 * Code-behind for a panel that shows and sets the current analyzer's date and time and lists the
 * selectable languages. One routed command joins the day from the date picker, or the analyzer's
 * DownDate day when none is picked, with the time picker's time. A second command sends the
 * current UTC time. A one-second DispatcherTimer refreshes DateTimeNow and re-notifies
 * UserDefinedDateTime while the control is visible. SupportedLanguageCodes is rebuilt on each read
 * and re-announced on AnalyzerChanged, because whether Chinese is offered depends on the current
 * analyzer's capabilities.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.ComponentModel;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using System.Windows.Threading;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Xceed.Wpf.Controls;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaktionslogik für SystemRegionalSettingsUserControl.xaml
    /// </summary>
    public partial class SystemRegionalSettingsUserControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Created and started in the constructor on the UI thread, so its ticks run on the
        /// dispatcher and may touch controls directly.
        /// </summary>
        private DispatcherTimer _timer;

        #region CommandHandling

        /// <summary>
        /// It is registered without default metadata, so it holds default(DateTime) until the
        /// constructor assigns the current UTC time.
        /// </summary>
        public static readonly DependencyProperty UserDefinedDateTimeProperty =
            DependencyProperty.Register("UserDefinedDateTime", typeof(DateTime), typeof(SystemRegionalSettingsUserControl));

        public DateTime UserDefinedDateTime
        {
            get { return (DateTime)GetValue(UserDefinedDateTimeProperty); }
            set { SetValue(UserDefinedDateTimeProperty, value); }
        }

        /// <summary>
        /// The default DateTime.Now is evaluated once, when the type's static fields are
        /// initialized; after that the timer overwrites it each second.
        /// </summary>
        public static readonly DependencyProperty DateTimeNowProperty =
            DependencyProperty.Register("DateTimeNow", typeof(DateTime), typeof(SystemRegionalSettingsUserControl), new UIPropertyMetadata(DateTime.Now));

        public DateTime DateTimeNow
        {
            get { return (DateTime)GetValue(DateTimeNowProperty); }
            set { SetValue(DateTimeNowProperty, value); }
        }

        public static RoutedUICommand SetNewDateTimeCommand
        {
            get { return setNewDateTimeCommand; }
        }
        private static RoutedUICommand setNewDateTimeCommand = new RoutedUICommand("Modify Date / Time", "Modify Date / Time", typeof(SystemInfoUserControl));


        public static RoutedUICommand SetLocalDateTimeCommand
        {
            get { return setLocalDateTimeCommand; }
        }
        private static RoutedUICommand setLocalDateTimeCommand = new RoutedUICommand("Set local Date / Time", "Set local Date / Time", typeof(SystemInfoUserControl));

        public SystemRegionalSettingsUserControl()
        {
            InitializeComponent();
            //Initialize defalt datetimevalue
            UserDefinedDateTime = DateTime.UtcNow;
            //Initialize timer
            _timer = new DispatcherTimer();
            // The handler does its work only while the control is visible, so the timer can keep
            // running when the panel is hidden.
            _timer.Tick += new EventHandler(dispatcherTimer_Tick);
            // Ticks once a second, matching the seconds resolution shown by the clock.
            _timer.Interval = new TimeSpan(0, 0, 1);
            _timer.Start();
            //Update LanguageCode
            Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.WindowContext.Instance.AnalyzerChanged += new EventHandler(Instance_AnalyzerChanged);

            // Register ChangeDateTime command
            this.CommandBindings.Add(new CommandBinding(SetNewDateTimeCommand, (sender, e) =>
            {
                var p = this.CS3Trace();
                WindowContext wc = Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.WindowContext.Instance;
                // Both the context and an analyzer are needed, since the settings object is
                // reached through CurrentAnalyzer.
                if (wc != null && wc.CurrentAnalyzer != null)
                {
                    GcSystemSettings settings = wc.CurrentAnalyzer.SystemSettings;
                    if (settings != null)
                    {
                        p.InfoHigh(buttonPressed => "[ModifyDateTimeCommand] in UI");
                        try
                        {
                            DateTime newDateTime = default(DateTime);
                            // Only hour, minute and second are taken from the time picker;
                            // milliseconds are dropped.
                            DateTime timeValue = (DateTime)TimePickerControl.Value;
                            if (DatePickerControl.SelectedDate.HasValue)
                            {
                                // For example, a picked day together with a picker time of
                                // 14:30:05 gives that day at 14:30:05, with DateTimeKind
                                // Unspecified.
                                newDateTime = new DateTime(DatePickerControl.SelectedDate.Value.Year,
                                    DatePickerControl.SelectedDate.Value.Month, DatePickerControl.SelectedDate.Value.Day,
                                    timeValue.Hour, timeValue.Minute, timeValue.Second);
                            }
                            else
                            {
                                // With no date picked, the day comes from the analyzer's DownDate.
                                // If DownDate has no value, reading it throws, and the catch below
                                // reports the error.
                                DateTime now = wc.CurrentAnalyzer.SystemSettings.SystemControlState.DownDate.Value;
                                newDateTime = new DateTime(now.Year, now.Month, now.Day, timeValue.Hour, timeValue.Minute, timeValue.Second);
                            }

                            //
                            // Modify DateTime on analyzer
                            //
                            settings.SetAnaylzersDateTime(newDateTime);
                        }
                        catch (Exception ex)
                        {
                            // Any exception raised while building the value or sending it ends in
                            // an error dialog showing the exception type name and message.
                            MessageDialog.Show(MessageDialog.MessageDialogType.Error, ex.GetType().ToString(), ex.Message);
                        }}
                }
            }));
            // Register SetDateTimeNow command
            this.CommandBindings.Add(new CommandBinding(SetLocalDateTimeCommand, (sender, e) =>
            {
                var p = this.CS3Trace();
                WindowContext wc = Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.WindowContext.Instance;
                if (wc != null && wc.CurrentAnalyzer != null)
                {
                    GcSystemSettings settings = wc.CurrentAnalyzer.SystemSettings;
                    if (settings != null)
                    {
                        p.InfoHigh(buttonPressed => "[SetLocalDateTimeCommand] in UI");
                        try
                        {
                            // Updates the bound UserDefinedDateTime before sending, so the panel
                            // reflects the UTC time that is sent to the analyzer.
                            UserDefinedDateTime = DateTime.UtcNow;
                            DateTime newDateTime = DateTime.UtcNow;
                            //
                            // Modify DateTime on analyzer
                            //
                            settings.SetAnaylzersDateTime(newDateTime);
                        }
                        catch (Exception ex)
                        {
                            MessageDialog.Show(MessageDialog.MessageDialogType.Error, ex.GetType().ToString(), ex.Message);
                        }
                    }
                }
            }));
        }

        void Instance_AnalyzerChanged(object sender, EventArgs e)
        {
            // SupportedLanguageCodes has no backing field, so raising this notification makes
            // bindings call the getter again against the new analyzer.
            OnPropertyChanged("SupportedLanguageCodes");
        }

        #endregion

        #region DateTime Timer

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }


        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // A hidden control skips both updates.
            if (this.IsVisible)
            {
                // Re-raising UserDefinedDateTime makes its bindings read it again each second.
                // This is held back while the time picker has keyboard focus, so a value being
                // typed is not replaced.
                if (!TimePickerControl.IsKeyboardFocused)
                {
                    OnPropertyChanged("UserDefinedDateTime");
                }
                // The clock shows local time, unlike the UTC values that the commands send.
                DateTimeNow = DateTime.Now;
            }
        }

        #endregion

        #region LanguageCode

        /// <summary>
        /// Builds a new list on each read: German, English, French and Spanish in that order, then
        /// Chinese last when the analyzer supports it. An analyzer without that capability gets
        /// four entries, and one that has it gets five.
        /// </summary>
        public List<Object> SupportedLanguageCodes
        {
            get
            {
                List<Object> languageCodes = new List<object>();
                languageCodes.Add(LanguageCountryCodeType.German);
                languageCodes.Add(LanguageCountryCodeType.English);
                languageCodes.Add(LanguageCountryCodeType.French);
                languageCodes.Add(LanguageCountryCodeType.Spanish);
                if (SupportsChinese())
                {
                    languageCodes.Add(LanguageCountryCodeType.Chinese);
                }
                return languageCodes;
            }
        }

        private bool SupportsChinese()
        {
            var analyzer = Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.WindowContext.Instance.CurrentAnalyzer;
            // Returns false when no analyzer is selected, so Chinese is then left out.
            return (analyzer != null && analyzer.Capabilities.Capabilities.SupportsChinese);
        }
        #endregion
    }
}
