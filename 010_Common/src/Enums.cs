namespace Common
{

  using System;
  using System.ComponentModel;

  // User Interface Status.  These enums used internally by the UI.
  #region Enums
  public enum OperationMode
  {
    [Description ("Hold")]
    Hold,
    [Description("Run")]
    Run,
    [Description("Load")]
    Load,
    [Description("Cal")]
    Cal,
    [Description("Flow")]
    Flow,
    [Description("Error")]
    Error,
    [Description("Wait")]
    Wait,
    // These are additions to base OperationMode that were useful for UI logic
    [Description("Run")]
    DoRun,
    [Description("Pgm")]
    PgmWait,
    [Description("Stop")]
    Halt,
    [Description("Repr")]
    Reprocess,
    [Description("Fin")]
    Finished,
    /// <summary>
    /// ReprocessHold shows the same "Hold" text as Hold; the two differ only by enum value.
    /// </summary>
    [Description("Hold")]
    ReprocessHold
  }
  #endregion

  public enum ParamResultID
  {
    /// <summary>
    /// Values are fixed result parameter codes; gaps between them are intentional and must not be
    /// renumbered.
    /// </summary>
    eAsymmetry = 1009,
    // SSL ~ 1060
    eAsym10 = 1061,
    eDetPeakNum = 1062,
    // SOFTWARE diagnostics ~ 1060
    eUSPTPlates = 1068,
    eUSPTPlatesPerMeter = 1069,
    eUSPResolution = 1070,
    eEMGTPlates = 1071,
    eEMGTPlatesPerMeter = 1072,
    eEMGResolution = 1073,
    eDABTPlates = 1074,
    eDABTPlatesPerMeter = 1075,
    eDABResolution = 1076,
    eAOHTPlates = 1077,
    eAOHTPlatesPerMeter = 1078,
    eAOHResolution = 1079,
    eJPTPlates = 1080,
    eJPTPlatesPerMeter = 1081,
    eJPResolution = 1082,
    // RESULTS Diagnostics ~ 1080
    eCurrentRF = 1083,
    eASTMLOD = 1084,
    eASTMLOQ = 1085,
    // CHROMATOGRAM Diagnostics ~ 1085
    e6SigmaPeakNoise = 1086,
    ePeakToPeakSignalToNoise = 1087,
  }
  #region ParamType
  // Enumerates the possible types for a Result/Sample Parameter
  // result items....order expected in DB, so add only to end!
  public enum ParamType
  {
    /// <summary>
    /// Stored by position, so inserting or reordering members shifts every value after it.
    /// </summary>
    ParamTypeInt32 = 0,
    ParamTypeDouble,
    ParamTypeString,
    // 0 = INT
    // 1 = Double
    // 2 = String
  }
  #endregion

  #region PeakType
  public enum PeakType : byte
  {
    /// <summary>
    /// The space character marks a peak with no type letter; T and S are stored as their character
    /// codes.
    /// </summary>
    eTypeUnknown = (byte)'\u0020',
    eTypeTangent = (byte)'T',
    eTypeSolvent = (byte)'S'
  }
  #endregion

  // Dictates what data will go into the Results grid.
  #region ResultsType
  public enum ResultsType
  {
    [DescriptionAttribute("Concentration results only")]
    ConcentrationResultsOnly = 0,
    [DescriptionAttribute("All results")]
    AllResults,
    [DescriptionAttribute("Compact results")]
    CompactResults,
    [DescriptionAttribute("All results + unknown peaks")]
    AllResultsPlusUnknownPeaks,
  }
  #endregion

  // RunType is a database definition and is used to direct the way the system processes data.
  // The landing location for a RunType is used by the AnalyzerManager per strategy and by
  // the Cal Graph to display points per RunType.
  #region RunType
  [Flags]
  public enum RunType
  {
    /// <summary>
    /// Each kind is its own bit, so one run can combine several kinds with bitwise OR, e.g. Calibration
    /// | eBeginCal = 0x06.
    /// </summary>
    KnownAmtUnkwnComp = 0x01, Calibration = 0x02,
    eBeginCal = 0x04, eEndCal = 0x08,
    eUnSpiked = 0x10, eSpiked = 0x20,
    eSpike1 = 0x40, eSpike2 = 0x80,
    eDup = 0x100, eCheckStd = 0x200,
    eShutDown = 0x400, eBeginLoop = 0x800, eEndLoop = 0x1000,
    eBeginSysSuit = 0x2000, eEndSysSuit = 0x4000, eSysSuitStd = 0x8000,
    eBeginSummary = 0x10000, eSummaryRun = 0x20000, eEndSummary = 0x40000,
    ClearAllCalLevels = 0x80000, ClearThisCalLevel = 0x100000, ePrintRF = 0x200000,
    AverageRepsAmosts = 0x400000, ClearSpecifiedReps = 0x800000,
    /// <summary>
    /// Bits 0x1000000 to 0x10000000 are left unassigned; these two sit higher, and 0x40000000 is
    /// the largest single bit that keeps the value positive in an int.
    /// </summary>
    eAAIBaselineAcq = 0x20000000, eAAIUseSavedChrom = 0x40000000,
  }
  #endregion

  #region RepUseType
  public enum RepUseType
  {
    [DescriptionAttribute("Replacing")]
    eReplace = 0,
    [DescriptionAttribute("Weighted Averaging")]
    eWtAvg,
  }
  #endregion

  // RTUListType is used by the UI to identify which list to edit and view with the Edit RT dialog.
  // These enums are UI display properties, not DB Enums.
  #region RTUpdateType
  [FlagsAttribute]
  public enum RTUpdateType
  {
    [DescriptionAttribute("None")]
    eRTUListNone = 0,
    [DescriptionAttribute("Run")]
    eRTUListRun = 1,
    [DescriptionAttribute("Calib")]
    eRTUListCal = 2,
    [DescriptionAttribute("Run & Calib")]
    eRTUListRunCal = 3
  }
  #endregion

  public enum SmoothFunctionType
  {
    None = 0,
    Boxcar = 1,
    Gaussian = 2,
    SavitzkyGolay = 3,
    /// <summary>
    /// The codes are not contiguous and the wavelet ones are out of order (Haar 102, Daubechies
    /// 100), so never iterate or compare these by range.
    /// </summary>
    RmsNoise = 9,
    PeakPeakNoise = 10,
    Wavelet = 102,
    eWaveDaubechies = 100,
    eWaveCoiflet = 200,
    eWaveSymmlet = 300,
    eWaveOther = 400,
  }

  #region WindowModeType
  public enum WindowModeType
  {
    eWinAbs = 0,
    eWinTol
  } // Absolute Window; Percent Tolerance.
  #endregion

  // Scale Type determines how a calibration levels amount is scaled for a
  // calibration curve.
  // Integer values are used in the database,
  //  if the database changes, then the values would have to be updated to match the DB.
  #region ScaleType
  public enum ScaleType
  {
    /// <summary>
    /// Values are implicit (0 to 5), so adding a member anywhere but the end changes stored
    /// database ids.
    /// </summary>
    eScaleNone = 0,
    eScaleInvX,
    eScaleInvX2,
    eScaleLogX,
    eScaleInvLogX,
    eScaleSqrtX
  }
  #endregion

  // calibration type: regular or crude lab oil.
  // interval values are used in the database,
  //  if the database changes, then the values would have to be updated to match the DB.
  #region SimdisCalibType
  ////// Calibration type.  Integer id must match database.
  public enum SimdisCalibType
  {
    [DescriptionAttribute("Regular Calibration")]
    eCalReg = 0,
    [DescriptionAttribute("Laboratory Calibration")]
    eCalLab = 1
  }
  #endregion

  #region SimDisResultType
  ////// Filter types for summary screens.  Integer id must correspond to UI code.
  public enum SimDisResultType
  {
    [DescriptionAttribute("Boiling Point")]
    BoilingPoint = 0,
    [DescriptionAttribute("Cut Volume")]
    CutVolume = 1,
    [DescriptionAttribute("Summed Volume")]
    SummedVolume = 2
  }
  #endregion

  #region QuantizeType
  public enum QuantizeType
  {
    [DescriptionAttribute("Area")]
    Area = 0,
    [DescriptionAttribute("Height")]
    Height
  }
  #endregion

  //This Enum value is the frequency of the SamplingRate List in the Acquisition Settings.
  //These values are also declared in mem_map.h, if these values change the
  //value should be updated.
  #region SamplingRate
  public enum SamplingFrequencyHz
  {
    /// <summary>
    /// The member value is the rate in hertz itself, so casting to int gives the frequency
    /// directly.
    /// </summary>
    [DescriptionAttribute("10")]
    _10 = 10,
    [DescriptionAttribute("20")]
    _20 = 20,
    [DescriptionAttribute("50")]
    _50 = 50,
    [DescriptionAttribute("100")]
    _100 = 100,
    [DescriptionAttribute("200")]
    _200 = 200,
  }
  #endregion

  //This Enum value is the value used in the db.
  #region SamplingRateUnits
  public enum SamplingRateUnits
  {
    [DescriptionAttribute("Hz")]
    Hertz = 0,
    [DescriptionAttribute("sec")]
    Seconds = 1
  }
  #endregion

  #region TrainElemType
  ///  Training System Element Type.
  public enum TrainElementType
  {
    /// <summary>
    /// Unknown is 0, so a default-initialised field reads as Unknown.
    /// </summary>
    Unknown = 0,
    AnalogInput,
    AnalogOutput,
    DigitalInput,
    DigitalOutput,
    Program,
    TemperatureController,
    Detector,
    PressureController,
    Column,
    Stream,
    Method
  }
  #endregion

  //Enumerates the possible text alignment for my text object
  #region Vertical Align
  public enum VerticalAlign
  {
    Top = 0,
    Center = 1,
    Bottom = 2
  }
  #endregion

  // Weight Type determines how a cal curve handles averaging and errors.  Default is eWtNone
  #region WeigthType
  public enum WeightType
  {
    eWtNone = 0,
    eWtInvX,
    eWtInvX2,
  }
  #endregion
}
