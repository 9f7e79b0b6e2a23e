using System;
using System.Windows.Input;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Common;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.CycleEventsModule.ViewModels;
using Siemens.MelveTra.GC.CycleEventsModule.Views;

namespace Siemens.MelveTra.GC.CycleEventsModule
{
    /// <summary>
    /// Shows the cycle event list views of a method's cycle in a region, one view of each kind per
    /// region, and keeps the last created view of each kind so SelectCycleEvent can select an
    /// event in it.
    /// </summary>
    internal class CycleEventsService : ICycleEventsService
    {
        private readonly IUnityContainer _container;
        private readonly IRegionManager _regionManager;

        private CycleEventListView _cycleEventListView;
        private DetectorEventListView _detectorEventListView;
        private TempPressEventListView _tempPressEventListView;
        private DoEventListView _doEventListView;
        private ProgramEventListView _programEventListView;

        public CycleEventsService(IUnityContainer container, IRegionManager regionManager)
        {
            _container = container;
            _regionManager = regionManager;
        }

        public void ShowDetectorEventListView(string regionName, int applicationId, int methodId)
        {
            ShowView<DetectorEventListView, DetectorEventVm>(regionName, applicationId, methodId, ref _detectorEventListView);
        }

        public void ShowTempPressEventListView(string regionName, int applicationId, int methodId, int controllerId)
        {
            // The controller is set after the cycle, as the view filters the cycle's events by it.
            TempPressEventListView view = ShowView<TempPressEventListView, TempPressEventVm>(regionName, applicationId, methodId, ref _tempPressEventListView);
            view.ControllerId = controllerId;
        }

        public void ShowDoEventListView(string regionName, int applicationId, int methodId)
        {
            ShowView<DoEventListView, DoEventVm>(regionName, applicationId, methodId, ref _doEventListView);
        }

        public void ShowProgramEventListView(string regionName, int applicationId, int methodId)
        {
            ShowView<ProgramEventListView, ProgramEventVm>(regionName, applicationId, methodId, ref _programEventListView);
        }

        public void ShowCycleEventListView(string regionName, int applicationId, int methodId)
        {
            ShowView<CycleEventListView, CycleEventVm>(regionName, applicationId, methodId, ref _cycleEventListView);
        }

        /// <summary>
        /// Selects the event in every remembered view that lists events of its kind; views that
        /// were never shown are skipped.
        /// </summary>
        public void SelectCycleEvent(object cycleEvent)
        {
            if (_cycleEventListView != null && cycleEvent is ICycleEvent)
                _cycleEventListView.Select((ICycleEvent)cycleEvent);
            if (_detectorEventListView != null && cycleEvent is DetectorEvent)
                _detectorEventListView.Select((DetectorEvent)cycleEvent);
            if (_tempPressEventListView != null && cycleEvent is TempPressEvent)
                _tempPressEventListView.Select((TempPressEvent)cycleEvent);
            if (_doEventListView != null && cycleEvent is DoEvent)
                _doEventListView.Select((DoEvent)cycleEvent);
            if (_programEventListView != null && cycleEvent is ProgramEvent)
                _programEventListView.Select((ProgramEvent)cycleEvent);
        }

        /// <summary>
        /// Reuses the view of this kind already in the region, or adds a new one with its own
        /// region manager scope (its cycle graph region), activates it and hands it the method's
        /// cycle.
        /// </summary>
        private TView ShowView<TView, TVm>(string regionName, int applicationId, int methodId, ref TView remembered)
            where TView : CycleEventListViewBase<TVm>, new()
        {
            var cursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                IRegion region = _regionManager.Regions[regionName];
                string viewName = typeof(TView).Name;
                var view = region.GetView(viewName) as TView;
                if (view == null)
                {
                    view = new TView();
                    view.RegionManager = region.Add(view, viewName, true);
                    remembered = view;
                }
                region.Activate(view);
                Method method = AnalyzerContext.GetMethod(applicationId, methodId);
                view.Model = method.Cycle;
                return view;
            }
            finally
            {
                Mouse.OverrideCursor = cursor;
            }
        }
    }
}
