namespace Siemens.Analyzer.GC.HMI
{
    // Text numbers of the screen-text resource (HMIResx\HMIScreenText.resx, keys
    // "<ScreenID>_<number>"), under the names the screens use them by.

    /// <summary>Texts shared by all screens (ScreenID.Common).</summary>
    public enum Common
    {
        Edit = 22,
        No = 103,
        Value = 500,
        Name = 501,
        On = 502,
        Off = 503,
        Enable = 504,
        Disable = 505
    }

    /// <summary>Button and action texts shared by all screens (ScreenID.Common).</summary>
    public enum CommonText
    {
        OK_button_text = 510,
        Cancel_button_text = 511,
        Refresh_button_text = 512,
        Run = 513,
        Hold = 514,
        Stop = 515
    }

    /// <summary>Peak screen switch texts (ScreenID.Common).</summary>
    public enum CommonTextField
    {
        SORT = 520,
        TIMES = 521,
        BLENDS = 522,
        FACTORS = 523
    }

    /// <summary>Channel enable texts (ScreenID.Common).</summary>
    public enum CommonTextID
    {
        F_Enable_Channel = 530,
        F_Disable_Channel = 531
    }

    /// <summary>ChannelTableScreen texts.</summary>
    public enum ChannelScreenTextID
    {
        F_Baseline_Edit = 80,
        F_Baseline_Edit_No = 81
    }

    /// <summary>CalibrationSequenceScreen texts.</summary>
    public enum CalibrationValidationText
    {
        NoCalibrationOrValidationSequencesConfigured = 60,
        NextSequence = 61,
        StartAutoSeqText = 62,
        StartManualSeqText = 63,
        RunStream = 64,
        ResponseFactorsText = 65,
        ViewValResults = 66,
        CheckValResults = 67,
        EnableText = 68,
        DisableText = 69
    }

    /// <summary>Titles of the sequence table screens (CalibrationSequenceScreen).</summary>
    public enum TableScreenText
    {
        CalibrationSequence = 70,
        ValidationSequence = 71
    }

    /// <summary>PeaksGroupsTableScreen texts: column headers and function keys of the factors.</summary>
    public enum PeaksGroupsTableScreenText
    {
        COL_NAME = 60,
        COL_LEVEL = 61,
        COL_RF = 62,
        COL_NEWRF = 63,
        COL_MEAS = 64,
        COL_CHANGE = 65,
        FUNC_RF = 66,
        FUNC_ACCEPT = 67,
        FUNC_CLEAR = 68,
        FUNC_REP = 69
    }

    /// <summary>
    /// CalibrationDetailScreen texts. LEVELS titles the factors screen, read under
    /// PeaksGroupsTableScreen, where text 10 heads the peak name columns.
    /// </summary>
    public enum CalibrationDetailScreenText
    {
        LEVELS = 37,
        ACCEPTCALIB = 11
    }

    /// <summary>Edit box label of the manual response factor (PeaksGroupsTableScreen).</summary>
    public enum EditBoxScreenText
    {
        MANUAL_RF = 70
    }

    /// <summary>CycleEventTableScreen column texts.</summary>
    public enum CycleEvents
    {
        Name = 60,
        StartTime = 61,
        Duration = 62
    }

    /// <summary>IntegrationEventTableScreen column texts.</summary>
    public enum IntegrationEvents
    {
        Event = 60,
        StartTime = 61,
        StopTime = 62
    }

    /// <summary>
    /// Tags put on the function keys of the calibration/validation sequence screen, telling
    /// which action a key stands for at the moment.
    /// </summary>
    public static class FunctionKeyTags
    {
        public const string Run = "Run";
        public const string Hold = "Hold";
        public const string Stop = "Stop";
        public const string RunStream = "RunStream";
        public const string StartAuto = "StartAuto";
        public const string StartManual = "StartManual";
        public const string ReponseFactors = "ReponseFactors";
        public const string ViewResults = "ViewResults";
        public const string CheckResults = "CheckResults";
        public const string Enable = "Enable";
    }

    /// <summary>Table and column names of the temperature controller screen.</summary>
    public static class HMIConst
    {
        public const string APP_TEMPCTL = "app_tempctl";
        public const string SYS_HARDWARE = "sys_hardware";
        public const string APPLICATION_ID = "application_id";
        public const string ID = "id";
        public const string NAME = "name";
        public const string TYPE = "type";
        public const string STATUS = "status";
        public const string ENABLE = "enable";
        public const string HRDWR_ID = "hrdwr_id";
        public const string MEAS = "meas";
        public const string MEASREF = "measref";
        public const string UNITSTYPE = "unitstype";
        public const string TEMPTYPE = "temptype";
        public const string SETWRITE = "setwrite";
        public const string SETREAD = "setread";
        public const string SETAOREF = "setaoref";
        public const string TARGETAI = "targetai";
        public const string TARGETAIREF = "targetairef";
        public const string PWM = "pwm";
        public const string PWMAIREF = "pwmairef";
        public const string RAMPWRITE = "rampwrite";
        public const string RAMPREAD = "rampread";
        public const string RAMPAOREF = "rampaoref";
        public const string DEV = "dev";
        public const string DEVWRITE = "devwrite";
        public const string DEVREAD = "devread";
        public const string DEVAIREF = "devairef";
        public const string DEVAOREF = "devaoref";
        public const string GAINWRITE = "gainwrite";
        public const string GAINREAD = "gainread";
        public const string GAINAOREF = "gainaoref";
        public const string MAXWRITE = "maxwrite";
        public const string MAXREAD = "maxread";
        public const string MAXAOREF = "maxaoref";
        public const string MAXWAIT = "maxwait";
        public const string WAITDELTA = "waitdelta";
        public const string EQUILIBRATE = "equilibrate";
        public const string RAMPABLE = "rampable";
        public const string RUNREAD = "runread";
    }
}

namespace Siemens.Analyzer.GC.DAL
{
    public static class Schema
    {
        /// <summary>Text numbers of the configure menu items (MainMenuScreen).</summary>
        public static class HMIText
        {
            public static class Id
            {
            public const int SYSTEM_SETUP = 10;
            public const int ALARMS = 11;
            public const int PRINTERS = 12;
            public const int COMM_HOSTS = 13;
            public const int PROGRAMS = 14;
            public const int PARAM = 15;
            public const int SYSIO = 16;
            public const int USERS = 17;
            public const int WRITE_TO_FLASH = 18;
            }
        }
    }
}

namespace Siemens.Analyzer.GC.HMI
{
    /// <summary>ChannelTableScreen column text of the detector.</summary>
    public enum Channels
    {
        Detector = 90
    }

    /// <summary>stream_state of a stream in a sequence.</summary>
    public enum StreamStates
    {
        NOT_ACTIVE = 0,
        RUN = 1
    }

    /// <summary>
    /// Mask of a sequence entry's run_type: a reprocess entry runs the saved chromatogram, bit
    /// RunTypeBits.SAVED_CHROM (28).
    /// </summary>
    public enum SeqLineRunType
    {
        ReprocessSequence = 1 << 28
    }

    /// <summary>interrupt of a sequence entry; above NONE the entry was interrupted.</summary>
    public enum InterruptValues
    {
        NONE = 0
    }

    /// <summary>status of an analyzer in the analyzer table.</summary>
    public enum AnalyzerStatus
    {
        Up = 0,
        Down = 1
    }

    /// <summary>sne_type of an SNE controller.</summary>
    public enum SNEType
    {
        Standard = 0,
        SSSIConnectionServer = 1
    }

    /// <summary>Method service states of the OPC table's runstatus.</summary>
    public static class MethodData
    {
        public static class ServiceState
        {
            public const int IDLE = 0;
            public const int LOADED = 1;
            public const int EXECUTING = 2;
            public const int PAUSED = 3;
            public const int CYCLE_NEXT = 4;
        }
    }
}
