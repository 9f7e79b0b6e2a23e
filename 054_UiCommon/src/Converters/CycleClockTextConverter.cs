/*
 * Turns a GcApplication into clock text for a WPF binding. Convert accepts only an object whose
 * runtime type is exactly GcApplication. GetCycleClockText chooses the clock by the application's
 * mode, and UseMinuteAsCycleTimeUnit reads a parameter row from the analyzer database to decide
 * between minutes and seconds. The conversion is one-way, because ConvertBack throws.
 */
using System;
using System.Windows.Data;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.CommonUtilities;
using Common;

namespace UiCommon.Converters
{
    /// <summary>
    /// Convert GC Application to CycleClock text based on application mode.
    /// </summary>
    public class CycleClockTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string result = string.Empty;

            // An exact type match is required, so null or a subclass of GcApplication yields the
            // empty string.
            if (value != null && value.GetType() == typeof(GcApplication))
            {
                GcApplication app = value as GcApplication;
                result = GetCycleClockText(app);

            }

            return result;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            //	IValueConverter doesn't support twoway convert. 
            throw new NotSupportedException();
        }

        private string GetCycleClockText(GcApplication app)
        {
            string resultText = string.Empty;
            float clock = 0;
            float cycleTime = 0;

            // Flow and Wait show only their wait clock because cycleTime stays 0. Run and any
            // other mode show the cycle clock together with the cycle time.
            switch (app.Mode)
            {
                case OperationMode.Flow:
                    clock = app.PurgeWaitClock;
                    break;
                case OperationMode.Wait:
                    clock = app.TPWaitClock;
                    break;
                case OperationMode.Run:
                default:
                    clock = app.CycleClock;
                    cycleTime = app.CycleTime;
                    break;
            }

            // In minutes, clock 90 and cycleTime 180 give "1.5 -> 3 min", and a zero cycle time
            // gives only "1.5 min".
            if (this.UseMinuteAsCycleTimeUnit)
            {
                if (MathEx.FloatCompare(cycleTime, 0) == 0)
                    resultText = string.Format("{0:#.##} min", clock / 60f);
                else
                    resultText = string.Format("{0:#.##} -> {1:#.##} min", clock / 60f, cycleTime / 60f);
            }
            else
            {
                if (MathEx.FloatCompare(cycleTime, 0) == 0)
                    resultText = string.Format("{0:#} sec", clock);
                else
                    resultText = string.Format("{0:#} -> {1:#} sec", clock, cycleTime);
            }

            return resultText;
        }

        private bool UseMinuteAsCycleTimeUnit
        {
            get
            {
                bool result = false;

                // Reads dm_parameter row 3 through AnalyzerContext on every call, so
                // AnalyzerContext.Analyzer must already be set. Any value other than 1 selects
                // minutes.
                System.Data.DataRow row = AnalyzerContext.Analyzer.Connection.dm_parameter.Rows.Find(3);
                if ((int)row["value"] != 1)
                {
                    result = true;
                }

                return result;
            }
        }
    }
}
