using System;

using Csla;

using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.Model
{
    /// <summary>
    /// The data portal serializes this object when it moves between application layers, so every
    /// field it holds must be serializable.
    /// </summary>
    [Serializable]
    public class GcDetectorState : GcBindableReadOnlyBase<GcDetectorState>
    {
        #region Private Fields

        /// <summary>
        /// CSLA takes each property name from its lambda. Each lambda must name the public property
        /// that reads the field, or GetProperty and the change notifications will use the wrong
        /// key.
        /// </summary>
        private static PropertyInfo<int> applicationIdProperty = RegisterProperty<int>(p => p.ApplicationId);
        private static PropertyInfo<int> idProperty = RegisterProperty<int>(p => p.Id);
        private static PropertyInfo<string> nameProperty = RegisterProperty<string>(p => p.Name);
        /// <summary>
        /// Each Supports flag tells whether the controller provides the value that goes with it.
        /// The value field is loaded regardless, so a false flag means its value should not be read
        /// as a live reading.
        /// </summary>
        private static PropertyInfo<bool> supportsSignalValueProperty = RegisterProperty<bool>(p => p.SupportsSignalValue);
        private static PropertyInfo<double> signalValueProperty = RegisterProperty<double>(p => p.SignalValue);
        private static PropertyInfo<ControllerStatus> statusProperty = RegisterProperty<ControllerStatus>(p => p.Status);
        /// <summary>
        /// The nullable fields hold null when the dto has no value for them, which is the case on
        /// controllers that do not report that reading.
        /// </summary>
        private static PropertyInfo<double?> minSamplePeriodProperty = RegisterProperty<double?>(p => p.MinSamplePeriod);
        private static PropertyInfo<double?> maxSamplePeriodProperty = RegisterProperty<double?>(p => p.MaxSamplePeriod);
        private static PropertyInfo<bool> rtChromOnLocalProperty = RegisterProperty<bool>(p => p.RtChromOnLocal);
        private static PropertyInfo<bool> rtChromOnRemoteProperty = RegisterProperty<bool>(p => p.RtChromOnRemote);
        private static PropertyInfo<bool> localChartRecorderProperty = RegisterProperty<bool>(p => p.LocalChartRecorder);
        private static PropertyInfo<bool> remoteChartRecorderProperty = RegisterProperty<bool>(p => p.RemoteChartRecorder);
        private static PropertyInfo<string> yUnitsProperty = RegisterProperty<string>(p => p.YUnits);
        private static PropertyInfo<double?> yMultProperty = RegisterProperty<double?>(p => p.YMult);
        private static PropertyInfo<double?> balanceLimitProperty = RegisterProperty<double?>(p => p.BalanceLimit);
        private static PropertyInfo<bool> supportsFlameProperty = RegisterProperty<bool>(p => p.SupportsFlame);
        private static PropertyInfo<bool> flameProperty = RegisterProperty<bool>(p => p.Flame);
        private static PropertyInfo<bool> disableBiasProperty = RegisterProperty<bool>(p => p.DisableBias);
        private static PropertyInfo<double> balanceSignalProperty = RegisterProperty<double>(p => p.BalanceSignal);
        private static PropertyInfo<double?> balanceReadProperty = RegisterProperty<double?>(p => p.BalanceRead);
        private static PropertyInfo<bool> supportsBalanceSignalProperty = RegisterProperty<bool>(p => p.SupportsBalanceSignal);
        private static PropertyInfo<bool> selectGainProperty = RegisterProperty<bool>(p => p.SelectGain);
        private static PropertyInfo<bool> invertSignalProperty = RegisterProperty<bool>(p => p.InvertSignal);
        /// <summary>
        /// BridgeEnable is nullable, unlike the other switches, so it can hold a third "unknown"
        /// state besides on and off.
        /// </summary>
        private static PropertyInfo<bool?> bridgeEnableProperty = RegisterProperty<bool?>(p => p.BridgeEnable);
        private static PropertyInfo<bool> supportsBridgeCurrentProperty = RegisterProperty<bool>(p => p.SupportsBridgeCurrent);
        private static PropertyInfo<double?> bridgeCurrentProperty = RegisterProperty<double?>(p => p.BridgeCurrent);
        private static PropertyInfo<double?> bridgeGainProperty = RegisterProperty<double?>(p => p.BridgeGain);
        private static PropertyInfo<bool> supportsBridgeVoltageProperty = RegisterProperty<bool>(p => p.SupportsBridgeVoltage);
        private static PropertyInfo<double?> bridgeVoltageProperty = RegisterProperty<double?>(p => p.BridgeVoltage);
        private static PropertyInfo<bool> supportsBridgePowerProperty = RegisterProperty<bool>(p => p.SupportsBridgePower);
        private static PropertyInfo<double?> bridgePowerProperty = RegisterProperty<double?>(p => p.BridgePower);
        
        #endregion Private Fields

        #region Properties

        /// <summary>
        /// The Application Id.
        /// </summary>
        public int ApplicationId
        {
            get { return GetProperty(applicationIdProperty); }
        }
        
        /// <summary>
        /// The detector id.
        /// </summary>
        public int Id
        {
            get { return GetProperty(idProperty); }
        }
        
        /// <summary>
        /// The detector name.
        /// </summary>
        public string Name
        {
            get { return GetProperty(nameProperty); }
        }

        /// <summary>
        /// Is <see cref="SignalValue"> property supported by the controller.
        /// </summary>
        public bool SupportsSignalValue
        {
            get { return GetProperty(supportsSignalValueProperty); }
        }

        /// <summary>
        /// Current reading for the detector. Only supported in the released controller.
        /// </summary>
        public double SignalValue
        {
            get { return GetProperty(signalValueProperty); }
        }

        /// <summary>
        /// Returns the enumerated <see cref="Status" /> for this detector.
        /// </summary>
        public ControllerStatus Status
        {
            get { return GetProperty(statusProperty); }
        }
        
        /// <summary>
        /// Minimum support sample period in milliseconds. Only supported in the released controller.
        /// </summary>
        public double? MinSamplePeriod
        {
            get { return GetProperty(minSamplePeriodProperty); }
        }
        
        /// <summary>
        /// Maximum supported sample period in milliseconds. Only supported in the released controller.
        /// </summary>
        public double? MaxSamplePeriod
        {
            get { return GetProperty(maxSamplePeriodProperty); }
        }
        
        /// <summary>
        ///  True if real time chromatogram enabled locally. Only supported in the released controller.
        /// </summary>
        public bool RtChromOnLocal
        {
            get { return GetProperty(rtChromOnLocalProperty); }
        }
        
        /// <summary>
        /// True if real time chromatogram enabled on remote displays. Only supported in the released controller.
        /// </summary>
        public bool RtChromOnRemote
        {
            get { return GetProperty(rtChromOnRemoteProperty); }
        }
        
        /// <summary>
        /// True if chart recorder enabled locally. Only supported in the released controller.
        /// </summary>
        public bool LocalChartRecorder
        {
            get { return GetProperty(localChartRecorderProperty); }
        }
        
        /// <summary>
        /// True if chart recorder enabled on remote displays. Only supported in the released controller.
        /// </summary>
        public bool RemoteChartRecorder
        {
            get { return GetProperty(remoteChartRecorderProperty); }
        }
        
        /// <summary>
        /// Y axis units as an ASCII string. Only supported in the released controller.
        /// </summary>
        public string YUnits
        {
            get { return GetProperty(yUnitsProperty); }
        }
        
        /// <summary>
        /// Scale factor for real time chromatogram Y axis. Only supported in the released controller.
        /// </summary>
        public double? YMult
        {
            get { return GetProperty(yMultProperty); }
        }
        
        /// <summary>
        /// Gets the balance limit.
        /// </summary>
        /// <value>The balance limit.</value>
        public double? BalanceLimit
        {
            get { return GetProperty(balanceLimitProperty); }
            // The setter raises change notifications just as Refresh does. Fetch uses LoadProperty
            // and raises none.
            set { SetProperty(balanceLimitProperty, value); }
        }
        
        /// <summary>
        /// Is the <see cref="Flame" property is supported for the controller.
        /// </summary>
        public bool SupportsFlame
        {
            get { return GetProperty(supportsFlameProperty); }
        }
        
        /// <summary>
        /// State of flame.
        /// </summary>
        public bool Flame
        {
            get { return GetProperty(flameProperty); }
        }
        
        /// <summary>
        /// When true, disable bias voltage for LAP. Generally used when BalanceLimit is set lower than the initial value. Only supported in the released controller.
        /// </summary>
        public bool DisableBias
        {
            get { return GetProperty(disableBiasProperty); }
        }
        
        /// <summary>
        /// Balance in volts.
        /// </summary>
        public double BalanceSignal
        {
            get { return GetProperty(balanceSignalProperty); }
        }
        
        /// <summary>
        /// Only supported in the released controller.
        /// </summary>
        public double? BalanceRead
        {
            get { return GetProperty(balanceReadProperty); }
        }
        
        /// <summary>
        /// Gets whether the balance is supported.
        /// </summary>
        /// <value><c>true</c> if [supports balance signal]; otherwise, <c>false</c>.</value>
        public bool SupportsBalanceSignal
        {
            get { return GetProperty(supportsBalanceSignalProperty); }
            // SupportsBalanceSignal can be written here, and Refresh also overwrites it on every
            // push. A value set locally lasts only until the next update.
            set { SetProperty(supportsBalanceSignalProperty, value); }
        }
        
        /// <summary>
        /// Disconnect FID output from sampling electrometer. Only supported in the released controller.
        /// </summary>
        public bool SelectGain
        {
            get { return GetProperty(selectGainProperty); }
        }
        
        /// <summary>
        /// Invert voltage output. Only supported in the released controller.
        /// </summary>
        public bool InvertSignal
        {
            get { return GetProperty(invertSignalProperty); }
        }
        
        /// <summary>
        /// Enables bridge current. Only supported in the released controller.
        /// </summary>
        public bool? BridgeEnable
        {
            get { return GetProperty(bridgeEnableProperty); }
        }
        
        /// <summary>
        /// Gets whether <see cref="BridgeCurrent"> is supported.
        /// </summary>
        public bool SupportsBridgeCurrent
        {
            get { return GetProperty(supportsBridgeCurrentProperty); }
        }
        
        /// <summary>
        /// Bridge current
        /// </summary>
        public double? BridgeCurrent
        {
            get { return GetProperty(bridgeCurrentProperty); }
        }
        
        /// <summary>
        /// Bridge gain
        /// </summary>
        public double? BridgeGain
        {
            get { return GetProperty(bridgeGainProperty); }
        }
        
        /// <summary>
        /// The <see cref="BridgeVoltage" property is supported for the controller.
        /// </summary>
        public bool SupportsBridgeVoltage
        {
            get { return GetProperty(supportsBridgeVoltageProperty); }
        }
        
        /// <summary>
        /// Bridge voltage.
        /// </summary>
        public double? BridgeVoltage
        {
            get { return GetProperty(bridgeVoltageProperty); }
        }
        
        /// <summary>
        /// The <see cref="BridgePower" property is supported for the controller.
        /// </summary>
        public bool SupportsBridgePower
        {
            get { return GetProperty(supportsBridgePowerProperty); }
        }
        
        /// <summary>
        /// Bridge power in mW.
        /// </summary>
        public double? BridgePower
        {
            get { return GetProperty(bridgePowerProperty); }
        }
        #endregion

        internal static GcDetectorState BuildDetectorState(GcAnalyzer analyzer, GcDetectorStateList gcDetectorStateList, IDtoGcDetectorState dto)
        {
            // The data portal calls Child_Fetch with the arguments in this order, so Child_Fetch
            // must keep the parameter types (GcAnalyzer, IDtoGcDetectorState). The list argument
            // is not passed on.
            return DataPortal.FetchChild<GcDetectorState>(analyzer, dto);
        }

        /// <summary>
        /// The data portal finds this method by its name and parameter list, so renaming it or
        /// changing its signature stops the fetch from reaching it. A null dto throws on the first
        /// property read.
        /// </summary>
        protected void Child_Fetch(GcAnalyzer analyzer, IDtoGcDetectorState dto)
        {
            Logging logger = Logging.GetInstance(); EH eh = new EH(logger);

            // LoadProperty stores values without raising PropertyChanging or PropertyChanged. An
            // object that is still being built therefore sends no change notifications to bound
            // views.
            LoadProperty(idProperty, dto.Id);
            LoadProperty(applicationIdProperty, dto.ApplicationId);
            LoadProperty(nameProperty, dto.Name);
            // The sample periods, bridge voltage, bridge power and bridge gain are set only here.
            // Refresh never updates them, so they keep their fetched values for the life of this
            // object.
            LoadProperty(minSamplePeriodProperty, dto.MinSamplePeriod);
            LoadProperty(maxSamplePeriodProperty, dto.MaxSamplePeriod);
            LoadProperty(bridgeVoltageProperty, dto.BridgeVoltage);
            LoadProperty(supportsBridgePowerProperty, dto.SupportsBridgePower);
            LoadProperty(bridgePowerProperty, dto.BridgePower);
            LoadProperty(balanceSignalProperty, dto.BalanceSignal);
            LoadProperty(balanceReadProperty, dto.BalanceRead);
            LoadProperty(supportsBalanceSignalProperty, dto.SupportsBalanceSignal);
            LoadProperty(bridgeEnableProperty, dto.BridgeEnable);
            LoadProperty(supportsFlameProperty, dto.SupportsFlame);
            LoadProperty(flameProperty, dto.Flame);
            LoadProperty(supportsSignalValueProperty, dto.SupportsSignalValue);
            LoadProperty(signalValueProperty, dto.SignalValue);
            LoadProperty(statusProperty, dto.Status);
            // BalanceLimit is loaded here and never touched by Refresh. A value written through
            // its setter stays in place until the next fetch.
            LoadProperty(balanceLimitProperty, dto.BalanceLimit);
            LoadProperty(yMultProperty, dto.YMult);
            LoadProperty(yUnitsProperty, dto.YUnits);
            LoadProperty(supportsBridgeCurrentProperty, dto.SupportsBridgeCurrent);
            LoadProperty(bridgeCurrentProperty, dto.BridgeCurrent);
            LoadProperty(bridgeGainProperty, dto.BridgeGain);
            LoadProperty(rtChromOnLocalProperty, dto.RtChromOnLocal);
            LoadProperty(rtChromOnRemoteProperty, dto.RtChromOnRemote);
            LoadProperty(localChartRecorderProperty, dto.LocalChartRecorder);
            LoadProperty(remoteChartRecorderProperty, dto.RemoteChartRecorder);

            eh.Exit();
        }

        #region Data Fields

        // This is how the view model will recieve a data model update.
        // This data model update will indirectly update "all" of the other properties
        // in this control.
        private void accessor_UpdateEvent(object sender, GenericEventArgs<IDtoGcDetectorState> e)
        {
            // A push that arrives with no payload is ignored, so the current values stay as they
            // are. Refresh itself does not check for null.
            if (e.ValueObject != null)
            {
                // Refresh runs on whatever thread raised the update event.
                Refresh(e.ValueObject);
            }
        }

        #endregion

        #region Refresh
        /// <summary>
        /// SetProperty goes through the CSLA change path, so every property that changes raises
        /// PropertyChanging and PropertyChanged. The notifications fire in the order of the calls
        /// below. Properties not listed here keep the values from Child_Fetch. A null dto throws on
        /// the first line.
        /// </summary>
        internal void Refresh(IDtoGcDetectorState dto)
        {
            // The id and application id are set again on every push. A dto for a different
            // detector would therefore overwrite this object's identity.
            SetProperty(applicationIdProperty, dto.ApplicationId);
            SetProperty(balanceSignalProperty, dto.BalanceSignal);
            SetProperty(supportsBalanceSignalProperty, dto.SupportsBalanceSignal);
            SetProperty(balanceReadProperty, dto.BalanceRead);
            SetProperty(bridgeEnableProperty, dto.BridgeEnable);
            SetProperty(supportsFlameProperty, dto.SupportsFlame);
            SetProperty(flameProperty, dto.Flame);
            SetProperty(idProperty, dto.Id);
            SetProperty(supportsSignalValueProperty, dto.SupportsSignalValue);
            // SignalValue is refreshed even when SupportsSignalValue is false, so callers should
            // check the flag before showing the value.
            SetProperty(signalValueProperty, dto.SignalValue);
            SetProperty(statusProperty, dto.Status);
            SetProperty(yMultProperty, dto.YMult);
            SetProperty(yUnitsProperty, dto.YUnits);
            SetProperty(supportsBridgeCurrentProperty, dto.SupportsBridgeCurrent);
            // BridgeCurrent is nullable, so a null from the dto clears the shown value instead of
            // keeping the old one.
            SetProperty(bridgeCurrentProperty, dto.BridgeCurrent);
            SetProperty(rtChromOnLocalProperty, dto.RtChromOnLocal);
            SetProperty(rtChromOnRemoteProperty, dto.RtChromOnRemote);
            SetProperty(localChartRecorderProperty, dto.LocalChartRecorder);
            SetProperty(remoteChartRecorderProperty, dto.RemoteChartRecorder);
        }

        #endregion Refresh

        /// <summary>
        /// This override only forwards to the base. It gives one place to hook every
        /// property-changed notification, including those raised by Refresh.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// This override only forwards to the base. PropertyChanging fires before the new value is
        /// stored, so handlers still see the old value.
        /// </summary>
        protected override void OnPropertyChanging(string propertyName)
        {
            base.OnPropertyChanging(propertyName);
        }
    }
}
