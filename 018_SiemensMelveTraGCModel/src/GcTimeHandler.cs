/*
 * Converts DateTime values between the analyzer's internal time and the time shown to the user, in
 * one of two modes. One mode uses the analyzer's own time zone offset and daylight saving rule
 * strings; the other uses the Windows local zone through ToLocalTime and ToUniversalTime. The
 * static BuildTimeHandler overloads read the offset in minutes west and the on and off rule
 * strings, each of the form month.week.weekday.minutes with an optional fifth bias field. They set
 * the mode either from a settings service or from a fixed LocalTimeMode. A handler built with a
 * settings service subscribes to its PropertyChanged and follows later LocalTimeMode changes until
 * Dispose detaches it, and UpdateTimeHandler replaces the offset and rule strings while keeping
 * the mode.
 */
using System;
using Csla;
using Siemens.MelveTra.GC.CommonUtilities;
using System.ComponentModel;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using System.Globalization;
using System.Diagnostics.Contracts;

namespace Siemens.MelveTra.GC.Model
{
    [Serializable]
    public class GcTimeHandler : INPC, ITimeHandler, IDisposable
    {
        /// <summary>
        /// Minus this hour is the default daylight bias, used when bias values are not supported or
        /// the on string has no numeric fifth field; zeroTimeSpan is the standard-time default.
        /// </summary>
        readonly TimeSpan oneHour = new TimeSpan(1, 0, 0);
        readonly TimeSpan zeroTimeSpan = new TimeSpan(0);

        /// <summary>
        /// Leaves supportsBias false, no settings subscription and CurrentMode at Windows, the
        /// enum's zero value.
        /// </summary>
        private GcTimeHandler()
        {
            //nothing really to do
        }

        /// <summary>
        /// Sets only supportsBias. No settings service is stored, so Dispose has nothing to detach
        /// and the mode never follows settings changes.
        /// </summary>
        private GcTimeHandler(bool supportsBias)
        {
            _supportsBias = supportsBias;
        }

        /// <summary>
        /// Subscribes to the settings' PropertyChanged. Dispose must be called to remove the
        /// handler, since until then the settings object holds a reference to this instance through
        /// the event.
        /// </summary>
        public GcTimeHandler(IBaseApplicationSettingsService settings, bool supportsBias)
        {
            _supportsBias = supportsBias;
            _settings = settings;
            _settings.PropertyChanged += new PropertyChangedEventHandler(settings_PropertyChanged);
        }

        public void Dispose()
        {
            if (_settings != null)
            {
                // A new delegate over the same target and method compares equal, so this removes
                // the one added in the constructor. Setting _settings to null makes later Dispose
                // calls do nothing.
                _settings.PropertyChanged -= new PropertyChangedEventHandler(settings_PropertyChanged);
                _settings = null;
            }
        }

        private static GcTimeHandler BuildTimeHandler(int? timeZoneMinutesWest, string daylighton, string daylightoff, bool supportsBias, IBaseApplicationSettingsService settings)
        {
            GcTimeHandler handler = new GcTimeHandler(settings, supportsBias);

            handler.TimeOffset = OffsetToTimeSpan(timeZoneMinutesWest);
            handler.DayLightOn = daylighton;
            handler.DayLightOff = daylightoff;

            // Only the two known LocalTimeMode values are accepted; any other value throws
            // NotSupportedException instead of returning a handler.
            if (settings.LocalTimeMode == CommonUtilities.LocalTimeMode.UseSettingsFromAnalyzer)
                handler.CurrentMode = Mode.Analyzer;
            else if (settings.LocalTimeMode == CommonUtilities.LocalTimeMode.UseSettingsFromWindows)
                handler.CurrentMode = Mode.Windows;
            else
                throw new NotSupportedException(MessageBuilder.BuildMessage("steMessage_Error_InvalidLocalTimeMode", "Invalid LocalTimeMode."));

            return handler;
        }

        void settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a LocalTimeMode change is handled, and the new mode is read from the sender
            // rather than from _settings.
            if (e.PropertyName == "LocalTimeMode")
            {
                IBaseApplicationSettingsService settings = sender as IBaseApplicationSettingsService;

                if (settings.LocalTimeMode == CommonUtilities.LocalTimeMode.UseSettingsFromAnalyzer)
                    CurrentMode = Mode.Analyzer;
                else if (settings.LocalTimeMode == CommonUtilities.LocalTimeMode.UseSettingsFromWindows)
                    CurrentMode = Mode.Windows;
                else
                    throw new NotSupportedException(MessageBuilder.BuildMessage("steMessage_Error_InvalidLocalTimeMode", "Invalid LocalTimeMode."));
            }
        }

        public void UpdateTimeHandler(object settingsAsObject)
        {
            // Anything other than a GcSystemInfoSettings is ignored, and the mode and supportsBias
            // stay as they were in every case.
            GcSystemInfoSettings settings = settingsAsObject as GcSystemInfoSettings;

            if (settings != null)
            {
                TimeOffset = GcTimeHandler.OffsetToTimeSpan(settings.TimeZoneMinutesWest);
                DayLightOn = settings.DaylightOn;
                DayLightOff = settings.DaylightOff;
            }
        }
        
        public static GcTimeHandler BuildTimeHandler(GcAnalyzer analyzer, IBaseApplicationSettingsService settings)
        {
            int? timeZoneMinutesWest = analyzer.SystemSettings.SystemInfoSettings.TimeZoneMinutesWest;
            String daylighton = analyzer.SystemSettings.SystemInfoSettings.DaylightOn;
            String daylightoff = analyzer.SystemSettings.SystemInfoSettings.DaylightOff;

            // supportsBias comes from the analyzer's capabilities. The settings service both picks
            // the initial mode and is subscribed to, so the result needs disposing.
            return BuildTimeHandler(timeZoneMinutesWest, daylighton, daylightoff, analyzer.Capabilities.Capabilities.SupportsDateTimeBias, settings);
        }

        public static GcTimeHandler BuildTimeHandler(GcAnalyzer analyzer, LocalTimeMode localTimeMode)
        {
            int? timeZoneMinutesWest = analyzer.SystemSettings.SystemInfoSettings.TimeZoneMinutesWest;
            String daylighton = analyzer.SystemSettings.SystemInfoSettings.DaylightOn;
            String daylightoff = analyzer.SystemSettings.SystemInfoSettings.DaylightOff;

            // Reads the same analyzer data as the overload above but fixes the mode and makes no
            // subscription, so nothing needs disposing.
            return BuildTimeHandler(timeZoneMinutesWest, daylighton, daylightoff, analyzer.Capabilities.Capabilities.SupportsDateTimeBias, localTimeMode);
        }

        /// <summary>
        /// Builds a handler with a fixed mode and no settings subscription; supportsBias is
        /// stored for GetBias.
        /// </summary>
        public static GcTimeHandler BuildTimeHandler(int? timeZoneMinutesWest, string daylighton, string daylightoff, bool supportsBias, LocalTimeMode mode)
        {
            GcTimeHandler handler = new GcTimeHandler(supportsBias);

            handler.TimeOffset = OffsetToTimeSpan(timeZoneMinutesWest);
            handler.DayLightOn = daylighton;
            handler.DayLightOff = daylightoff;

            if (mode == CommonUtilities.LocalTimeMode.UseSettingsFromAnalyzer)
                handler.CurrentMode = Mode.Analyzer;
            else if (mode == CommonUtilities.LocalTimeMode.UseSettingsFromWindows)
                handler.CurrentMode = Mode.Windows;
            else
                throw new NotSupportedException(MessageBuilder.BuildMessage("steMessage_Error_InvalidLocalTimeMode", "Invalid LocalTimeMode."));

            return handler;
        }

        /// <summary>
        /// Negates minutes west of UTC into an offset that is added to internal time, so 60 gives
        /// minus one hour and -330 gives plus 5 hours 30 minutes. Null, or anything beyond 720
        /// minutes (12 hours) either way, yields zero.
        /// </summary>
        private static TimeSpan OffsetToTimeSpan(int? timeZoneMinutesWest)
        {
            if (timeZoneMinutesWest == null)
                return new TimeSpan();

            int tzm = (int)timeZoneMinutesWest;
            if (tzm < -720 || tzm > 720)
            {
                return new TimeSpan();
            }

            return new TimeSpan(0, -tzm, 0);
        }

        /// <summary>
        /// Returns the daylight bias from DayLightOn or the standard bias from DayLightOff, as a
        /// span that is subtracted for display and added back for internal time. Without bias
        /// support the fixed defaults apply. A null, empty or invalid string gives zero, and any
        /// other string without a numeric fifth field gives the default. Otherwise the fifth field
        /// counts as minutes, so 3.5.0.120.-60 yields minus 60 minutes.
        /// </summary>
        private TimeSpan GetBias(BiasMode mode)
        {
            TimeSpan defaultBias = -oneHour;
            String strBias = DayLightOn;

            if (mode == BiasMode.StandardBias)
            {
                defaultBias = zeroTimeSpan;
                strBias = DayLightOff;
            }

            if (!_supportsBias)
            {
                return defaultBias; // hardwired backward compatibility with regard to old Platform Numbers 
            }

            if (!DstStringIsValid(strBias) || string.IsNullOrEmpty(strBias))
            {
                return zeroTimeSpan;
            }

            var ary = strBias.Split('.');

            int bias;
            if (ary.Length == 5 && Int32.TryParse(ary[4], out bias))
            {
                return TimeSpan.FromMinutes(bias);
            }

            return defaultBias;
        }

        public TimeSpan TimeOffset { get; private set; }

        public String DayLightOn { get; private set; }

        public String DayLightOff { get; private set; }

        private Mode CurrentMode { get; set; }

        /// <summary>
        /// Gives display text describing the active mode. In analyzer mode it also flags rule
        /// strings that fail validation, which IsInDayLightInterval then treats as no daylight
        /// saving.
        /// </summary>
        public String LocalTimeMode
        {
            get
            {
                if (CurrentMode == Mode.Windows)
                    return "(using Windows settings)";

                if (!DstStringIsValid(DayLightOn) ||
                    !DstStringIsValid(DayLightOff))
                    return "(using Analyzer settings - invalid daylight saving time settings ignored)";

                return "(using Analyzer settings)";
            }
        }

        /// <summary>
        /// Windows is zero, so a handler whose mode was never set converts with Windows settings.
        /// </summary>
        private enum Mode
        {
            Windows = 0,
            Analyzer = 1
        }

        private enum BiasMode
        {
            StandardBias = 0,
            DstBias = 1
        }

        private bool SupportsBias => _supportsBias;

        /// <summary>
        /// Callers that need a real rule must test this separately, because DstStringIsValid also
        /// returns true for every string accepted here.
        /// </summary>
        private static bool DstStringIsNull(string dstString)
        {
            // workaround for consistency with EDC protocol for PDA
            if (dstString == null || String.Empty.Equals(dstString) || dstString.Equals("0") || dstString.Equals("0.0.0.0") || dstString.Equals("0.0.0.0.0"))
                return true;

            return false;
        }

        public static bool DstStringIsValid(string dstString)
        {
            // workaround for consistency with EDC protocol for PDA
            if (DstStringIsNull(dstString))
                return true;   // no daylightsaving

            var ary = dstString.Split('.');
            if (ary.Length < 4 || ary.Length > 5)
                return false;

            bool continueTest = false;
            int month, week, wday, mins, bias;   // final nuance value is optional
            var ok1 = Int32.TryParse(ary[0], out month);
            var ok2 = Int32.TryParse(ary[1], out week);
            var ok3 = Int32.TryParse(ary[2], out wday);
            var ok4 = Int32.TryParse(ary[3], out mins);
            if (ary.Length == 5)
                Int32.TryParse(ary[4], out bias);   // nuance value is optional

            if (ok1 && ok2 && ok3 && ok4 &&
                month >= 1 && month <= 12 &&
                week >= 1 && week <= 5 &&
                wday >= 0 && wday <= 6 &&
                mins >= 0 && mins <= 1440)
            {
                continueTest = true;
            }
            return continueTest;
        }

        private DateTime DayLightOnForYear(int year)
        {
            String dst = DayLightOn;
            DateTime res = DstStringToDateTime(year, dst);
            return res;
        }

        private DateTime DayLightOffForYear(int year)
        {
            String dst = DayLightOff;
            DateTime res = DstStringToDateTime(year, dst);
            return res;
        }

        /// <summary>
        /// Turns a rule into the moment it applies in the given year. The caller must pass a string
        /// that is valid and is not one of the null forms, and a string failing validation throws
        /// InvalidOperationException.
        /// </summary>
        private static DateTime DstStringToDateTime(int year, string dstString)
        {
            var ary = dstString.Split('.');

            if (!DstStringIsValid(dstString))
                throw new InvalidOperationException(MessageBuilder.BuildMessage("steMessage_Error_InvalidDaylightString", "Invalid daylight string"));

            System.Globalization.Calendar cal =
                System.Globalization.CultureInfo.InvariantCulture.Calendar;
            int month = Int32.Parse(ary[0]);
            int week = Int32.Parse(ary[1]);
            DayOfWeek wday = (DayOfWeek)Int32.Parse(ary[2]);
            int daytimeMinutes = Int32.Parse(ary[3]);

            // 1440 minutes gives hour 24, so the time of day is added after the date is
            // aligned.
            int hour = daytimeMinutes / 60;
            // Keeps the remaining minutes, so 150 becomes 2 hours and 30 minutes.
            daytimeMinutes -= hour * 60;

            DateTime result = new DateTime(year, month, 1);

            // 1. align the weekday
            var wday_act = cal.GetDayOfWeek(result);
            // Moves at most six days, from the first of the month to the first occurrence of the
            // weekday.
            while (wday_act != wday)
            {
                result = cal.AddDays(result, 1);
                wday_act = cal.GetDayOfWeek(result);
            }

            // 2. align the week (week 5 is not always the last week of month)
            for (int i = 1; i < week; i++)
                result = cal.AddDays(result, 7);

            if (cal.GetMonth(result) > month)
                result = cal.AddDays(result, -7);

            result = result.AddHours(hour).AddMinutes(daytimeMinutes);

            return result;
        }

        /// <summary>
        /// Only works when both DST strings are set and valid; otherwise it always reports standard
        /// time. When the on date comes after the off date within a year, the interval wraps
        /// across the year end.
        /// </summary>
        private bool IsInDayLightInterval(DateTime input)
        {
            if (DstStringIsValid(DayLightOn) &&
                DstStringIsValid(DayLightOff) &&
                !DstStringIsNull(DayLightOn) &&
                !DstStringIsNull(DayLightOff))
            {

                // Both dates are computed for the input's own year, so an interval that spans the
                // year end is handled by the either-or test below rather than by crossing years.
                DateTime dateDaylighton = DayLightOnForYear(input.Year);
                DateTime dateDaylightoff = DayLightOffForYear(input.Year);
                // The off time is moved by the daylight bias; with the default of minus one hour,
                // an off rule at 03:00 ends the interval at 02:00.
                dateDaylightoff += GetBias(BiasMode.DstBias);

                // With on in October and off in March, on comes after off, so any moment from the
                // October date onward or before the March date counts as daylight time.
                bool inInterval = dateDaylighton.CompareTo(dateDaylightoff) <= 0
                    ? dateDaylighton.CompareTo(input) <= 0 && dateDaylightoff.CompareTo(input) > 0
                    : dateDaylighton.CompareTo(input) <= 0 || dateDaylightoff.CompareTo(input) > 0;
                if (inInterval)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Analyzer mode adds TimeOffset first, decides daylight time on that shifted value and
        /// then subtracts the matching bias. With minutes west of -60 and a daylight bias of -60,
        /// 12:00 in July becomes 13:00 and then 14:00. Windows mode relies on DateTime.ToLocalTime,
        /// which converts according to input.Kind. Any other mode combination logs an error and
        /// returns input unchanged.
        /// </summary>
        public DateTime ConvertToDisplayTime(DateTime input, TimeHandlerConversionMode mode = TimeHandlerConversionMode.UseCurrentSettings)
        {
            var logger = this.CS3Trace();

            // A year-1 value is returned as is, because subtracting an offset from it could fall
            // below DateTime.MinValue and throw.
            if (input.Year == 1)  // best effort to prevent invalid graphics
            {
                return input;
            }

            //if analyzer settings shall be used anyway
            if ((mode == TimeHandlerConversionMode.ForceAnalyzerSettings) ||
                (mode == TimeHandlerConversionMode.UseCurrentSettings && CurrentMode == Mode.Analyzer))
            {
                TimeSpan sp = this.TimeOffset;

                DateTime res = input.Add(sp);

                if (this.IsInDayLightInterval(res))
                {
                    // adapt by simple time shift. Expand the Interface Protocol by DST string usage

                    TimeSpan spDs = GetBias(BiasMode.DstBias);

                    res -= spDs;

                }
                else
                {
                    TimeSpan spDs = GetBias(BiasMode.StandardBias);

                    res -= spDs;
                }
                logger.Debug(msg => $"{input} -> {res} converted by analyzer settings");
                
                return res;
            }
            else if ((mode == TimeHandlerConversionMode.ForceWindowsSettings) ||//  if the local time mode usage is wished or                          
                (mode == TimeHandlerConversionMode.UseCurrentSettings && CurrentMode == Mode.Windows))// if the analyzer daylight saving string usage fails
            {
                DateTime res= input.ToLocalTime();

                logger.Debug(msg => $"{input} -> {res} converted by windows settings");

                return res;
            }
            else
            {
                logger.Error(msg => $"{input} not converted!");
            }

         

            return input;
        }

        /// <summary>
        /// Reverses ConvertToDisplayTime in the opposite order: daylight time is judged on the
        /// display value, the bias is added back, and the offset is subtracted last. With the
        /// numbers above, 14:00 in July goes to 13:00 and then back to 12:00.
        /// </summary>
        public DateTime ConvertToInternalTime(DateTime input, TimeHandlerConversionMode mode = TimeHandlerConversionMode.UseCurrentSettings)
        {
            var logger = this.CS3Trace();

            if ((mode == TimeHandlerConversionMode.ForceAnalyzerSettings) ||
                (mode == TimeHandlerConversionMode.UseCurrentSettings && CurrentMode == Mode.Analyzer))
            {
                //analyzer settings shall be used anyway
                DateTime res = input;
                if (this.IsInDayLightInterval(res))
                {
                    // adapt by simple time shift. Expand the Interface Protocol by DST string usage

                    TimeSpan spDs = GetBias(BiasMode.DstBias);

                    res += spDs; ;
                }
                else
                {
                    TimeSpan spDs = GetBias(BiasMode.StandardBias);

                    res += spDs; ;
                }

                TimeSpan sp = this.TimeOffset;

                res -= sp;

                logger.Debug(msg => $"{input} -> {res} converted by analyzer settings");

                return res;
            }
            else if ((mode == TimeHandlerConversionMode.ForceWindowsSettings) ||//  if the local time mode usage is wished or                          
                (mode == TimeHandlerConversionMode.UseCurrentSettings && CurrentMode == Mode.Windows))// if the analyzer daylight saving string usage fails
            {
                // ToUniversalTime treats an Unspecified-kind value as local time and returns a
                // Utc-kind value.
                DateTime res = input.ToUniversalTime();

                logger.Debug(msg => $"{input} -> {res} converted by windows settings");

                return res;
            }
            else
            {
                logger.Error(msg => $"{input} not converted!");
            }

            
            return input;
        }

        readonly bool _supportsBias;

        /// <summary>
        /// Null for handlers built without a settings service, and after Dispose.
        /// </summary>
        IBaseApplicationSettingsService _settings;
    }
}
