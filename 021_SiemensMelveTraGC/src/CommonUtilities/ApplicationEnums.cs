/*
 * Declares the shared enumerations for date-time format depth, local-time and conversion modes,
 * log severity, display units for time, temperature, pressure and voltage, fitting order, and the
 * programs that can be launched. Unit members carry a Description attribute holding their display
 * label. Several enums set explicit numbers, so a member's value need not match its position.
 */
using System;
using System.ComponentModel;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    /// <summary>
    /// Used to build an API for the Date and Time Handling
    /// which avoids problems in the Analyzer - UI Communication
    /// </summary>
    public enum IsoDateTimeFormatType
    {
        InclusiveMiliSeconds, InclusiveSeconds, InclusiveMinutes, OnlyDate, OnlyTime
    }

    public enum LocalTimeMode
    {
        UseSettingsFromAnalyzer, UseSettingsFromWindows
    }

    public enum TimeHandlerConversionMode
    {
        UseCurrentSettings, ForceWindowsSettings, ForceAnalyzerSettings
    }

    public enum LoggingSeverity
    {
        Verbose, Information, Warning, Error
    }
    

    public enum TimeUnits
    {
        [Description("sec")]
        Seconds,

        [Description("min")]
        Minutes
    }

    public enum TemperatureUnits
    {
        [Description("°C")]
        Celsius = 1,

        [Description("°F")]
        Fahrenheit = 2
    }

    public enum PressureUnits
    {
        /// <summary>
        /// Values are explicit and out of declaration order: eKPa is 4, while eKgsPerSq_cm,
        /// declared last, is 1. Casting by position gives the wrong unit.
        /// </summary>
        [Description("kPa")]
        eKPa = 4,

        [Description("psig")]
        ePsig = 2,

        [Description("bar")]
        eBar = 5,

        [Description("kg/cm²")]
        eKgsPerSq_cm = 1
    }

    public enum VoltageUnits
    {
        [Description("V")]
        eVolt, 

        [Description("mV")]
        eMilliVolt,

        [Description("µV")]
        uV
    }

    public enum LeastSquareApproximationOrder
    {
        /// <summary>
        /// No member is 0, so default(LeastSquareApproximationOrder) is not a named order.
        /// </summary>
        Invalid = 99,
        Linear = 1,
        Quadratic = 2,
        Cubic = 3
    }

    public enum LaunchProgramType
    {
        DataLogger, Apc, Hmi, MaxBasicEditor, MaxumUtilities, StatMon, SystemManager, EZChrom, DbBrowser, DBConverter, PrintClient, 
        NotePad, ExecutableSettings, Formula, PiaUiApp, ExplorerSelectFile
    }
}
