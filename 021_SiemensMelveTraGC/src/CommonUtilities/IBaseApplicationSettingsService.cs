/*
 * Read-only application settings: the local-time mode, the unit and decimal-place count for time,
 * temperature, pressure, voltage and concentration, export and refresh flags, feature visibility
 * and a connection timeout. It extends INotifyPropertyChanged so that bound views can react when a
 * value changes.
 */
using System.ComponentModel;

namespace Siemens.MelveTra.GC.CommonUtilities
{
    public interface IBaseApplicationSettingsService : INotifyPropertyChanged
    {
        LocalTimeMode LocalTimeMode { get; }
        TimeUnits TimeUnit { get; }
        int TimeDisplayDecimalPlace { get; }
        TemperatureUnits TemperatureUnit { get; }
        int TemperatureDisplayDecimalPlace { get; }
        PressureUnits PressureUnit { get; }
        int PressureDisplayDecimalPlace { get; }
        VoltageUnits VoltageUnit { get; }
        int VoltageDisplayDecimalPlace { get; }
        int ConcentrationDisplayDecimalPlace { get; }
        bool ExportAnalysisSourceBinaries { get; }
        bool ExportAnalysisResultBinaries { get; }
        bool AutoRefreshOnSave { get; }
        bool TrainFeatureVisible { get; }
        int CheckConnectionTimeout { get; }
    }
}
