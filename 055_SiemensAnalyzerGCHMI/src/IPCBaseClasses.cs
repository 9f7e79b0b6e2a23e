/*
 * Declares the shared enumerations the HMI uses for edit types, access levels, key modes, analyzer
 * and hardware identifiers, program and result kinds, application modes, alarms, languages and
 * run-type bits. Most members carry explicit numbers, and many enums start at 1 or skip numbers. A
 * cast from a stored integer can therefore give a value that has no named member.
 */
using System;
using System.Collections.Generic;

namespace Siemens.Analyzer.GC.HMI
{
    public enum HMIEditType
    {
        Boolean,
        Integer,
        PositiveInteger,
        PositiveInt8,
        PositiveIntLoop,
        PositiveIntUnit,
        PositiveInt16,
        Float,
        PositiveFloat,
        IPAddress,
        String,
        List,
        NotEditable,
        Password
    };

    /// <summary>
    /// Levels rise from Public at 0 to Configure at 4, and Super is set apart at 99 so it compares
    /// above every other level.
    /// </summary>
    public enum HMIAccessLevel
    {
        Public,
        Operate,
        Calibrate,
        Maintain,
        Configure,
        Super = 99
    };

    public enum CalibrationRefType
    {
        Peak,
        Group
    }


    #region HMKeyMode
    public enum HMIKeyMode
    {
        Numeric,
        Valve,
        softkey1,
        softkey2,
        SystemSetupVersionInfo,
        SystemSetupTimeInfo,
        SystemSetupIPInfo,
        PeakTimes,
        PeakFactors,
        PeakBlends
    }
    #endregion

    #region OptichromPanelTypeMsg
    //Description of the different message types that are availabe
    // from the hmipanel dll at the bottom of every panel
    public enum OptichromPanelTypeMsg
    {
        Send,    // a send message for return
        Done,    // a panel change
        Pending, // a pending msg that just gets ignored
        Repeat,  // a repeat previous message
        Pankey,  // special key value from the bottom of the panel
        Unknown
    }
    #endregion

    public enum DateFormat
    {
        /// <summary>
        /// Numbering starts at 1, so this enum's default value 0 names no member. The same holds
        /// for CycleFormat, DMParamID and PrinterType.
        /// </summary>
        MonthDay = 1,
        DayMonth
    };

    public enum CycleFormat
    {
        Seconds = 1,
        Minutes
    };

    public enum DMParamID
    {
        Language = 1,
        ValveDisplay,
        CycleFormat,
        DateFormat,
        Favorite1,
        Favorite2,
        Icon,
        Home,
        Favorite3
    }

    internal enum AnalyzerType
    {
        Maxum = 16,
        AdvanceOptichrom = 32,
        NAU = 64,
        MicroSAM = 96,
        Unknown = 97
    };

    public enum FlashStatus
    {
        /// <summary>
        /// No member uses 2; Complete is 1 and InProgress is 3.
        /// </summary>
        Unknown = 0,
        Complete = 1,
        InProgress = 3
    }

    public enum PrinterType
    {
        ADHStandard = 1,
        ADHCSV,
        NetworkorSerial,
        Email,
        PrintClient
    };
    public enum FunctionKeyText
    {
        UP,
        DOWN,
        RUN,
        HOLD,
        SELECT_MENU,
        SELECT,
        ACKN,
        CLEAR,
        CLEAR_ALL,
        DETAILS,
        LEFT,
        RIGHT
    };

    public enum PressureUnits
    {
        PSIG,
        KPA,
        BAR,
        KG
    };

    public enum CalValState
    {
        Unknown,
        Pass,
        Fail,
        Accepted,
        UpdMan,
        UpdAuto,
        UpdManWait,
        Reset,
        Wait,
        Stop
    };

    internal enum CANStatus : int
    {
        /// <summary>
        /// Both error values are negative while OK is 0.
        /// </summary>
        NotUsed = -1,
        CommError = -2,
        OK = 0
    }

    internal enum MenuKey
    {
        /// <summary>
        /// MenuKey and MenuIndex both number One to Nine starting at 1, so the same integer
        /// converts between them by a cast.
        /// </summary>
        One = 1,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
        Nine
    };

    internal enum MenuIndex
    {
        One = 1,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
        Nine
    };

    public enum HAlignment
    {
        Left,
        Center,
        Right
    };

    public enum HostType
    {
        HCIC01 = 1,
        HCIC04,
        HCIH,
        HCIA,
        ResultsOnly,
        MaxumModbus,
        MaxumModbusFreeForm,
        HCIAwithCycle,
        Extresult
    };

    public enum HardwareModule
    {
        /// <summary>
        /// Host through SNE take 0 to 5 implicitly, while SAM and AdvancePlus are set apart at 0x40
        /// and 0x80.
        /// </summary>
        Host,
        SVCM,
        EPC,
        PECM,
        DPM,
        SNE,
        SAM = 0x40,
        AdvancePlus = 0x80
    };

    public enum HardwareSubModule
    {
        Generic = 0,
        SolenoidController = 1,
        PC = 2,
        PECM = 3,
        TC = 4,
        FID = 5,
        TCD = 6,
        OnboardIO = 7,
        MonitorIO = 8,
        FIL = 9,
        FPD = 0x0A,
        Universal = 0x0B,// used for removing analyzers, not a real sub module, removing an analyzer removes all of its boards
        //	Array type modules (4)
        AdvancePlusTC = 0x0021,	//	33
        //	range size 16 for all others
        //
        SAMTC = 0x0040,	//	64
        /// <summary>
        /// SAM sub modules continue from SAMTC at 0x40, the same value as HardwareModule.SAM, and
        /// go up by one to SAMDIO at 0x44.
        /// </summary>
        SAMTCD = 0x0041,
        SAMPC = 0x0042,
        SAMValve = 0x0043,
        SAMDIO = 0x0044,
        //
        AdvancePlusAO = 0x81,
        AdvancePlusDO = 0x92,
        AdvancePlusFID = 0x93,
        AdvancePlusIAO = 0x94,
        AdvancePlusDI = 0x95,
        AdvancePlusDet = 0x96,
        AdvancePlusAI = 0x97,
        AdvancePlusTC3 = 0x9B,
        AdvancePlusTC4 = 0x9C,
        AdvancePlusAdapter = 0xA0,
        AdvancePlusConfigDet = 0xFF
    };

    public enum SNEIOType
    {
        AI = 1,
        AO = 2,
        DI = 3,
        DO = 4,
        EEProm = 5,
        Temperature = 6,
        Detector = 7,
        Pressure = 8,
        /// <summary>
        /// Each virtual type is its physical type plus 0x20. For example, VirtualPressure 0x28 is
        /// Pressure 8 plus 0x20.
        /// </summary>
        VirtualAI = 0x21,
        VirtualAO = 0x22,
        VirtualDI = 0x23,
        VirtualDO = 0x24,
        VirtualEE = 0x25,
        VirtualTemperature = 0x26,
        VirtualDetector = 0x27,
        VirtualPressure = 0x28
    };

    public enum CycleEventType
    {
        Valve = 1,
        Old = 2,
        Program = 3,
        Detector = 4,
        Temperature = 5,
        Pressure = 6
    };

    public enum CycleEventProgram
    {
        Balance = -2,
        StreamStep = -1
    };

    public enum ProgramStatus
    {
        /// <summary>
        /// States still in progress are negative, while finished outcomes count up from Success at
        /// 0 to Failed at 1 and Cancelled at 2.
        /// </summary>
        ReadyToRun = -1,
        Running = -2,
        Success = 0,
        Failed,
        Cancelled
    };

    public enum ProgramPgmFunction
    {
        None = 0,
        AutoCal = 1,
        AutoVal = 2,
        ReleaseEOC = 99,
        unknown = 100
    };

    public enum ProgramDbFunction
    {
        None = 0,
        Normalize = 1,
        EnableDI = 2,
        DisableDI,
        Inservice,
        OutService,
        Shutdown,
        SetAO,
        /// <summary>
        /// Trt and unknown jump to 32 and 33 after SetAO at 7. The members between EnableDI at 2
        /// and SetAO take 3 to 6 implicitly.
        /// </summary>
        Trt = 32,
        unknown = 33
    };

    public enum ProgramDay
    {
        /// <summary>
        /// Each day is a single bit, so any set of days fits in one mask below 0x80. The bits run
        /// from Saturday at 1 up to Sunday at 0x40; for example, Monday plus Friday gives 0x22.
        /// </summary>
        Saturday = 1,
        Friday = 2,
        Thursday = 4,
        Wednesday = 8,
        Tuesday = 0x10,
        Monday = 0x20,
        Sunday = 0x40
    };

    public enum ResultType
    {
        NotSet = 0,
        EZChrom = 1,
        DBFunction = 2,
        Formula = 3,
        Program = 4,
        AIAvg = 5,
        Extresult = 6,
        MSMerge = 7
    };

    public enum ApplicationMode
    {
        Hold = 0,
        Run = 1,
        Load = 2,
        Cal = 3,
        Flow = 4,
        Error = 5,
        Wait = 6,
        DoRun = 7,
        PgmWait = 8,
        Halt = 9,
        Reprocess = 10,
        Finished = 11,
        ReprocessHold = 12
    };

    public enum OPCRunstatus
    {
        Hold = 0,
        Running = 1,
        Calibrate = 2,
        Validate = 3,
        CommTimeout = 4
    };

    public enum LimitAlarms
    {
        /// <summary>
        /// Hihi and Lolo are written in decimal as 673 and 674, while Hi and Lo are written in hex
        /// as 0x2B6 and 0x2B7, which are 694 and 695.
        /// </summary>
        Hihi = 673,
        Hi = 0x2B6,
        Lo = 0x2B7,
        Lolo = 674
    };

    public enum Language
    {
        /// <summary>
        /// Uninitialized is 50, just above German at 0x31, which is 49.
        /// </summary>
        English = 1,
        Russian = 7,
        French = 0x21,
        Spanish = 0x22,
        German = 0x31,
        Uninitialized = 50
    };

    public enum RealtimeChromID
    {
        LocalHMI = 10,
        RemoteHMI,
        LocalChart,
        RemoteChart
    };
    #region RunTypeBits
    /// <summary>
    /// Describes the meanings of the bits in the runtype field
    /// </summary>
    public enum RunTypeBits
    {
        /// <summary>used to check if a method is to be RUN</summary>
        RUN = 2,
        /// <summary>used to check if a method is to be CALIBRATED</summary>
        CAL = 3,
        /// <summary>
        /// Across all names the values cover 0 to 31 exactly once each. Each of the 32 positions
        /// therefore has exactly one name, and no two names share a value.
        /// </summary>
        Begin_Cal = 0,
        End_CaL = 1,
        UnSpiked = 6,
        Spiked = 7,
        Spike1 = 4,
        Spike2 = 5,
        Dup = 10,
        CheckStd = 11,
        ShutDown = 8,
        BeginLoop = 9,
        EndLoop = 14,
        BeginSysSuit = 15,
        EndSysSuit = 12,
        SysSuitStd = 13,
        BeginSummary = 18,
        SummaryRun = 19,
        EndSummary = 16,
        CLEAR_ALL = 17,
        CLEAR_LEVEL = 22,
        PrintRF = 23,
        AVG_REPS = 20,
        CLEAR_REPS = 21,
        reserved_ssi1 = 26,
        reserved_ssi2 = 27,
        reserved_ssi3 = 24,
        reserved_ssi4 = 25,
        reserved_ssi5 = 30,
        BASE = 31,
        SAVED_CHROM = 28,
        reserved_ssi6 = 29
    };
    #endregion
}
