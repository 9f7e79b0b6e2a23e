/*
 * Shows the detector group list view in a named region and adds groups or group elements to a
 * method's group list. Methods are looked up through AnalyzerContext by application id and method
 * id. The view created by ShowDetectorGroupListView is kept in a field. The add methods use that
 * field to select a new group, so they change the display only after the view has been shown once.
 */
using System.Linq;
using System.Windows.Controls;
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Common;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.GroupModule.ViewModels;
using Csla.Core;
using System.Windows.Input;

namespace Siemens.MelveTra.GC.GroupModule
{
    internal class GroupService : IGroupService
    {
        private readonly IUnityContainer _container;
        private readonly IRegionManager _regionManager;
        /// <summary>
        /// Set only when this service creates the view. Until then it stays null, and the selection
        /// or current-group steps are skipped.
        /// </summary>
        private DetectorGroupListView _detGroupListView;

        public GroupService(IUnityContainer container, IRegionManager regionManager)
        {
            _container = container;
            _regionManager = regionManager;
        }

        public void ShowDetectorGroupListView(string regionName, int appId, int metId, int detId)
        {
            // The previous cursor is saved so it can be put back once the wait cursor is no longer
            // needed.
            var cursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
            
            var region = _regionManager.Regions[regionName];
            var viewName = typeof(DetectorGroupListView).Name;
            // Views are keyed by type name, so later calls find and reuse the view this method
            // added to the region.
            var detGroupListView = region.GetView(viewName) as DetectorGroupListView;
            if (detGroupListView == null)
            {
                detGroupListView = new DetectorGroupListView();

                bool createRegionManagerScope = true;
                // Adding with a new region manager scope gives the view its own region manager.
                // Regions declared inside the view then register there instead of in the shell's
                // manager.
                detGroupListView.RegionManager = region.Add(detGroupListView, viewName, createRegionManagerScope);
                _detGroupListView = detGroupListView;
            }
            region.Activate(detGroupListView);
            var method = AnalyzerContext.GetMethod(appId, metId);
            // The view is bound to the first group whose DetectorId matches. With no match it gets
            // null.
            detGroupListView.Model = method.GroupArrayList.FirstOrDefault(p => (p.DetectorId == detId));
            Mouse.OverrideCursor = cursor;
        }

        public void ShowChromatogramView(string regionName, int appId, int metId, int detId)
        {
        }

        public void AddUncalibratedRangeGroup(int appId, int metId, int detId, float startTime, float stopTime)
        {
            Method method = AnalyzerContext.GetMethod(appId, metId);
            Group addedGroup = method.GroupArrayList.AddUncalibratedRangeGroup(detId, startTime, stopTime);
            // Selection happens only when the list returned a group and the view has been created.
            if (addedGroup != null && _detGroupListView != null)
            {
                _detGroupListView.SelectGroup(addedGroup);
            }
        }

        public void AddCalibratedRangeGroup(int appId, int metId, int detId, float startTime, float stopTime)
        {
            Method method = AnalyzerContext.GetMethod(appId, metId);
            Group addedGroup = method.GroupArrayList.AddCalibratedRangeGroup(detId, startTime, stopTime);
            if (addedGroup != null && _detGroupListView != null)
            {
                _detGroupListView.SelectGroup(addedGroup);
            }
        }

        public void AddNamedPeakGroup(int appId, int metId, int detId, float startTime, float stopTime)
        {
            Method method = AnalyzerContext.GetMethod(appId, metId);
            Group addedGroup = method.GroupArrayList.AddNamedPeakGroup(detId, startTime, stopTime);            
            if (addedGroup != null && _detGroupListView != null)
            {
                _detGroupListView.SelectGroup(addedGroup);
            }
        }
        
        public void AddGroupElementToCurrentGroup(float startTime, float stopTime)
        {
            if (_detGroupListView != null)
            {
                // The group to extend is the current item of the view's collection view. Nothing
                // is added if there is no current item or it has no model.
                GroupVm vm = _detGroupListView.GroupCollectionViewSource.View.CurrentItem as GroupVm;
                if (vm != null && vm.Model != null)
                {
                    vm.Model.GroupElementArray.Add(startTime, stopTime);
                }
            }
        }
    }
}
