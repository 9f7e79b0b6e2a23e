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
        Analyzer, Windows
    }

    public enum TimeHandlerConversionMode
    {
        Default, Windows, Analyzer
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
        [Description("kPa")]
        kPa = 4,

        [Description("psig")]
        psig = 2,

        [Description("bar")]
        bar = 5,

        [Description("kg/cm²")]
        kg_cm2 = 1
    }

    public enum VoltageUnits
    {
        [Description("V")]
        V, 

        [Description("mV")]
        mV,

        [Description("µV")]
        uV
    }

    public enum LeastSquareApproximationOrder
    {
        Invalid = 99,
        Linear = 1,
        Quadratic = 2,
        Cubic = 3
    }

    public enum LaunchProgramType
    {
        DataLogger, Apc, Hmi, MaxBasicEditor, MaxumUtilities, StatMon, SystemManager, EZChrom, DbBrowser, DBConverter, PrintClient, 
        NotePad, ExecutableSettings, Formula
    }
}
