namespace Siemens.MelveTra.GC.CalibrationModule
{
    /// <summary>
    /// The property names the calibration view raises and reads in change notifications: its own
    /// properties and those of the calibration object, curve fit, calibration data and Prism's
    /// region context.
    /// </summary>
    internal static class PropertyNames
    {
        public const string AveragingWeightVisibility = "AveragingWeightVisibility";
        public const string AvgWeight = "AvgWeight";
        public const string CanUpdateFpdExponent = "CanUpdateFpdExponent";
        public const string EnableCalibration = "EnableCalibration";
        public const string ForceThruZero = "ForceThruZero";
        public const string ForceThruZeroVisibility = "ForceThruZeroVisibility";
        public const string Id = "Id";
        public const string Name = "Name";
        public const string RegionManager = "RegionManager";
        public const string RepUse = "RepUse";
        public const string Type = "Type";
        public const string UpdateFpdExponentOnCalibration = "UpdateFpdExponentOnCalibration";
        public const string UseAnotherPeakCalibration = "UseAnotherPeakCalibration";
        public const string UseManualRf = "UseManualRf";
        public const string Value = "Value";
        public const string ViewTitle = "ViewTitle";
    }
}
