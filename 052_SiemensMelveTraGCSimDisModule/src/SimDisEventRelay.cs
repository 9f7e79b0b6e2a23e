/*
 * Passes the module's notifications on to one page, grid or chart. The relay listens to four
 * event-service events, the application settings' PropertyChanged and the SimDis named peak list's
 * ListChanged. It keeps only those that concern the shared SimDis setup and calls the matching
 * ISimDisEventTarget method. Dispose undoes each subscription made in the constructor, and the
 * owning control calls it from its own Dispose(true).
 */
using System;
using System.ComponentModel;
using Common;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel;

namespace Siemens.MelveTra.GC.SimDisModule
{
    /// <summary>
    /// What a SimDis page, grid or chart is told about: the shared setup changed, the display
    /// units changing, a chromatogram of the setup's application loaded or analyzed, and the SimDis
    /// method's named peak list changing.
    /// </summary>
    internal interface ISimDisEventTarget
    {
        void SetupChanged();
        void TemperatureUnitChanged(TemperatureUnits newTempUnit);
        void TimeUnitChanged(TimeUnits newTimeUnit);
        void PressureUnitChanged(PressureUnits newPressUnit);
        void ChromatogramLoaded();
        void AnalysisCompleted();
        void NamedPeakListChanged(object sender, ListChangedEventArgs e);
    }

    /// <summary>
    /// Subscribes one target to the events it is told about, until Dispose.
    /// </summary>
    internal sealed class SimDisEventRelay : IDisposable
    {
        /// <summary>
        /// The control that receives the calls; each base control builds its relay with itself as
        /// the target.
        /// </summary>
        private readonly ISimDisEventTarget _target;
        /// <summary>
        /// Read once in the constructor; when it is null, unit changes from the settings are never
        /// relayed.
        /// </summary>
        private readonly IBaseApplicationSettingsService _appSettings;
        /// <summary>
        /// The named peak array whose list is being listened to, or null while detached. It is kept
        /// so the handler can be removed from that same list after SimDisView.SimDisNamedPeakArray
        /// points elsewhere.
        /// </summary>
        private NamedPeakArray _namedPeakArray;

        public SimDisEventRelay(ISimDisEventTarget target)
        {
            _target = target;
            ServiceManager.EventService.GetEvent<GenericEvent<SimDisSetup>>().Subscribe(OnSimDisSetupEvent);
            ServiceManager.EventService.GetEvent<GenericEvent<SetupMethod>>().Subscribe(OnSetupMethodEvent);
            ServiceManager.EventService.GetEvent<GenericEvent<int>>().Subscribe(OnChromatogramLoaded);
            ServiceManager.EventService.GetEvent<GenericEvent<AnalysisInfo>>().Subscribe(OnAnalysisCompleted);
            _appSettings = ServiceManager.GetApplicationSettingsService();
            if (_appSettings != null)
                _appSettings.PropertyChanged += OnAppSettingsPropertyChanged;
            // Attaches to the named peak list of whichever setup is current at construction.
            AttachNamedPeakList();
        }

        public void Dispose()
        {
            ServiceManager.EventService.GetEvent<GenericEvent<SimDisSetup>>().Unsubscribe(OnSimDisSetupEvent);
            ServiceManager.EventService.GetEvent<GenericEvent<SetupMethod>>().Unsubscribe(OnSetupMethodEvent);
            ServiceManager.EventService.GetEvent<GenericEvent<int>>().Unsubscribe(OnChromatogramLoaded);
            ServiceManager.EventService.GetEvent<GenericEvent<AnalysisInfo>>().Unsubscribe(OnAnalysisCompleted);
            if (_appSettings != null)
                _appSettings.PropertyChanged -= OnAppSettingsPropertyChanged;
            DetachNamedPeakList();
        }

        private void OnSimDisSetupEvent(EventParameters<SimDisSetup> e)
        {
            // Changing and Changed bracket the replacement of the setup. The old named peak list
            // is released before it, and the new one is attached after it, so list edits of a
            // replaced setup no longer reach the target.
            if (e.EventName == SimDisEventNames.SimDisSetupChanging)
            {
                DetachNamedPeakList();
            }
            else if (e.EventName == SimDisEventNames.SimDisSetupChanged)
            {
                AttachNamedPeakList();
                // The list is attached before the target reloads in SetupChanged, so the target's
                // reload already sees named peak list edits relayed.
                _target.SetupChanged();
            }
        }

        private void OnSetupMethodEvent(EventParameters<SetupMethod> e)
        {
            // The target receives the display unit from SimDisView, not a value carried by the
            // event.
            if (e.EventName == SimDisEventNames.SetupMethodTemperatureUnitChanged)
                _target.TemperatureUnitChanged(SimDisView.SimDisDisplayTemperatureUnit);
        }

        private void OnAppSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the three unit property names are relayed; any other name falls through the
            // switch. Temperature again uses SimDisView's display unit, while time and pressure
            // are read from the settings service.
            switch (e.PropertyName)
            {
                case "TemperatureUnit":
                    _target.TemperatureUnitChanged(SimDisView.SimDisDisplayTemperatureUnit);
                    break;
                case "TimeUnit":
                    _target.TimeUnitChanged(_appSettings.TimeUnit);
                    break;
                case "PressureUnit":
                    _target.PressureUnitChanged(_appSettings.PressureUnit);
                    break;
            }
        }

        /// <summary>Only chromatograms of the application that holds the shared setup count.</summary>
        private void OnChromatogramLoaded(EventParameters<int> e)
        {
            // The event info is an application Id. For example, if the setup belongs to
            // application 3, a load for application 5 is ignored. When no parent application is
            // found, nothing is relayed.
            GcApplication application = AnalyzerContext.GetParentApplication(SimDisView.SimDisSetup);
            if (e.EventName == EventNames.ChromatogramLoaded && application != null && application.Id == e.EventInfo)
                _target.ChromatogramLoaded();
        }

        /// <summary>Only analyses of the SimDis method count.</summary>
        private void OnAnalysisCompleted(EventParameters<AnalysisInfo> e)
        {
            // Both the application Id and the method Id must match the SimDis method; while there
            // is no method, no analysis is relayed.
            Method method = SimDisView.SimDisMethod;
            if (e.EventName == EventNames.AnalysisCompleted && method != null
                && method.ApplicationId == e.EventInfo.ApplicationId && method.Id == e.EventInfo.MethodId)
                _target.AnalysisCompleted();
        }

        private void AttachNamedPeakList()
        {
            // Detaching first keeps a second attach to the same array from adding the handler
            // twice.
            DetachNamedPeakList();
            _namedPeakArray = SimDisView.SimDisNamedPeakArray;
            if (_namedPeakArray != null)
                _namedPeakArray.NamedPeakList.ListChanged += OnNamedPeakListChanged;
        }

        private void DetachNamedPeakList()
        {
            if (_namedPeakArray != null)
                _namedPeakArray.NamedPeakList.ListChanged -= OnNamedPeakListChanged;
            // Cleared after removal, so a later Detach, for example from Changing and then
            // Dispose, finds nothing left to remove.
            _namedPeakArray = null;
        }

        private void OnNamedPeakListChanged(object sender, ListChangedEventArgs e)
        {
            // Passes the list's sender and change arguments through unchanged.
            _target.NamedPeakListChanged(sender, e);
        }
    }
}
