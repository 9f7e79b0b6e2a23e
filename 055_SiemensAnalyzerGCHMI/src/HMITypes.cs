/*
 * Declares the value sets that the HMI code shares: vertical alignment, statistical-monitor rules,
 * sequence kinds, validation outcomes, screen and screen-text identifiers, temperature/pressure
 * program step modes, temperature units and internal UI states. Most members carry explicit
 * integers, so any cast between an integer and one of these types depends on those exact numbers.
 * The types hold no state and call nothing.
 */
using System;

namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>
    /// Members take the implicit values 0, 1 and 2, so an unset VAlignment is Top.
    /// </summary>
    public enum VAlignment
    {
        Top,
        Center,
        Bottom
    }

    /// <summary>
    /// Members are declared out of numeric order, and Enum.GetValues lists them by value as MeanHI,
    /// MeanLO, StDev, Limit. No member has the value 3, so casting 3 to this type gives an unnamed
    /// value.
    /// </summary>
    public enum StatmonRule
    {
        /// <summary>
        /// The standard deviation for this peak group has been exceeded
        /// </summary>
        StDev = 2,
        /// <summary>
        /// The average area for this peak group has exceeded the high mean allowable limit.
        /// </summary>
        MeanHI = 0,
        /// <summary>
        /// The average area for this peak group has exceeded the low mean allowable limit.
        /// </summary>
        MeanLO = 1,
        /// <summary>
        /// The sample for this peak group has exceeded the percent RSD limit.
        /// </summary>
        Limit = 4
    }
    /// <summary>
    /// Normal (1) and Calibrate (2) combine bitwise to 3, which is Mixed. The type has no Flags
    /// attribute, so 3 prints as "Mixed". No member is 0, so an unset SequenceType matches no name.
    /// </summary>
    public enum SequenceType
    {
        Normal = 1,
        Calibrate = 2,
        Mixed = 3,  // both Normal and Calibrate
        Validate = 4
    }
    /// <summary>
    /// Unknown is 0, so it is also the value of any unset field of this type. Wait is 8, which
    /// leaves 3 to 7 unnamed.
    /// </summary>
    public enum ValidationResultState
    {
        Unknown = 0,
        Pass = 1,
        Fail = 2,
        Wait = 8
    }
    /// <summary>
    /// Screens and Common take the implicit values 0 and 1, so default(ScreenID) is Screens, not
    /// Uninitialized. All values are distinct but not sorted: AlarmDetailScreen (12) follows 13,
    /// and PeaksGroupsTableScreen (332) comes before 300 to 304, so Uninitialized (304) is not the
    /// highest value.
    /// </summary>
    public enum ScreenID
    {
        Screens,
        Common,
        ResultsScreen = 6,
        AlarmTableScreen = 7,
        ChromatogramScreen = 8,
        OptichromPanelScreen = 10,
        ApplicationTableSreeen = 13,
        AlarmDetailScreen = 12,
        ArchiveTableScreen = 14,
        StreamResultsTableScreen = 16,
        CalibrationSequenceScreen = 21,
        CalibrationDetailScreen = 23,
        EventSummaryScreen = 24,
        MainMenuScreen = 25,
        IOMenuScreen = 30,
        AppAITableScreen = 31,
        AppAOTableScreen = 32,
        AppDITableScreen = 33,
        AppDOTableScreen = 34,
        TemperatureCtlTableScreen = 35,
        PressureCtlTableScreen = 36,
        ParameterTableScreen = 43,
        ProgramTableScreen = 44,
        IntegrationEventTableScreen = 47,
        RealtimeChromatogramScreen = 48,
        LoginScreen = 49,
        IntegrationEventTypes = 50,
        SystemSetupTableScreen = 51,
        ModbusTableScreen = 52,
        PrinterTableScreen = 53,
        HostTableScreen = 54,
        AnalyzerTableScreen = 55,
        ExtresultTableScreen = 56,
        ChannelTableScreen = 57,
        ProgramDetailScreen = 59,
        ProgramScheduleScreen = 60,
        UsersTableScreen = 61,
        TempPressProgramScreen = 62,
        LimitTableScreen = 65,
        AlarmhandlerTableScreen = 66,
        MethodArgsTableScreen = 67,
        MethodArgsDetailScreen = 68,
        OPCTableScreen = 69,
        CANModule = 75,
        HiddenMenuScreen = 80,
        AlarmGeneratorScreen = 83,
        DebugScreen = 100,
        SNECtlTableScreen = 111,
        SNEModuleTableScreen = 112,
        SNEAITableScreen = 113,
        SNEAOTableScreen = 114,
        SNEDITableScreen = 115,
        SNEDOTableScreen = 116,
        SNEHardwareTableScreen = 117,
        SerialSettingsTableScreen = 118,
        CalibrateMenuScreen = 134,
        ValidationResultsScreen = 135,
        SystemIOMenuScreen = 140,
        ApplicationDetailScreen = 213,
        DetectorTableScreen = 237,
        StreamSequenceTableScreen = 242,
        CycleEventTableScreen = 245,
        StatmonTableScreen = 250,
        PeaksGroupsTableScreen = 332,
        DataConnectionTableScreen = 300,
        RemoteServiceTableScreen = 301,
        SyslogTableScreen = 302,
        PropertyGridScreen = 303,
        Uninitialized = 304
    }

    /* Screen text sections */
    public enum TextIOIndex
    {
        /// <summary>
        /// Values are not consecutive and are mostly four apart (310, 314, 318 and so on). The
        /// exceptions are a step of 3 before FIL, 7 after Shared and 28 before AdvanceAdapter. No
        /// member is 0, so the default value has no name.
        /// </summary>
        Shared = 303,
        Generic = 310,
        SVCM = 314,
        EPC = 318,
        PECM = 322,
        TC = 326,
        FID = 330,
        TCD = 334,
        Onboard = 338,
        Monitor = 342,
        FIL = 345,
        FPD = 349,
        Universal = 353,
        AdvanceTC = 357,
        AdvanceAdapter = 385,
        AdvanceTC3 = 389,
        AdvanceTC4 = 393
    }

    /// <summary>
    /// Numbering starts at 1, so an unset TempPressMode (0) matches no member.
    /// </summary>
    public enum TempPressMode
    {
        Hold = 1,
        Ramp = 2,
        Wait = 3
    }

    /// <summary>
    /// Centigrade is 0 and therefore the default value.
    /// </summary>
    public enum TemperatureUnits
    {
        Centigrade = 0,
        Fahrenheit = 1
    }

    /// <summary>
    /// Members are internal and numbered consecutively from 0 to 73, with SelectMenu as the default
    /// and Uninitialized last. The numbers do not match ScreenID even where names repeat: CANModule
    /// is 65 here and 75 in ScreenID.
    /// </summary>
    internal enum UIState
    {
        SelectMenu = 0,
        MonitorMenu = 1,
        MaintenanceMenu = 2,
        ConfigureMenu = 3,
        Logout = 4,
        Login = 5,
        SelectAnalyzer = 6,
        DataConnection = 7,
        RemoteService = 8,
        Advance = 9,
        Alarms = 10,
        Applications = 11,
        StreamSequences = 12,
        DetectorsRealtimeChroms = 13,
        RealtimeBuffer = 14,
        RealtimeChrom = 15,
        StreamResults = 16,
        Results = 17,
        Archive = 18,
        ResultStorage = 19,
        ChromatogramStorage = 20,
        Chromatogram = 21,
        CalibrationMenu = 22,
        AppIOMenu = 23,
        SaveToFlash = 24,
        SystemSetup = 25,
        Hosts = 26,
        Printers = 27,
        Prinjobs = 28,
        Programs = 29,
        ProgramSchedule = 30,
        Parameters = 31,
        SysIOMenu = 32,
        Users = 33,
        Hidden = 34,
        PeaksMenu = 35,
        PeaksTimes = 36,
        PeaksBlends = 37,
        PeaksFactors = 38,
        CycleEvents = 39,
        CalibrationSequences = 40,
        CalibrationValidation = 41,
        ValidationSequences = 42,
        ValidationResults = 43,
        TemperatureProgram = 44,
        PressureProgram = 45,
        IntegrationEvents = 46,
        EventSummary = 47,
        Channels = 48,
        AppAIs = 49,
        AppAOs = 50,
        AppDIs = 51,
        AppDOs = 52,
        TemperatureCtls = 53,
        PressureCtls = 54,
        Limits = 55,
        Statmon = 56,
        Statmon_rule = 57,
        Extresults = 58,
        SysAIs = 59,
        SysAOs = 60,
        SysDIs = 61,
        SysDOs = 62,
        SNECtls = 63,
        SNEHardware = 64,
        CANModule = 65,
        SerialSettings = 66,
        Opc = 67,
        Modbus = 68,
        AlarmGenerator = 69,
        Debug = 70,
        StatmonChart = 71,
        Syslog = 72,
        Uninitialized = 73
    }   
}
