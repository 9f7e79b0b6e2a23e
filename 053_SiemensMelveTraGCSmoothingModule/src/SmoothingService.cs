/*
 * Shows a method's smoothing list, or one detector's smoothing configuration, in a named region.
 * Each call looks up its view by type name, creates and adds it only if the region has none yet,
 * activates it and then sets its Model. A later call therefore reuses the same view with new data.
 * A wait cursor covers the work, and the earlier cursor is restored in finally even if a step
 * throws.
 */
using System.Windows.Input;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Common;
using Siemens.MelveTra.GC.GcModel;

namespace Siemens.MelveTra.GC.SmoothingModule
{
    /// <summary>
    /// Shows the smoothing views of a method in a region, one view of each kind per region, reused
    /// for the next method or detector.
    /// </summary>
    internal class SmoothingService : ISmoothingService
    {
        private readonly IUnityContainer _container;
        private readonly IRegionManager _regionManager;

        public SmoothingService(IUnityContainer container, IRegionManager regionManager)
        {
            _container = container;
            _regionManager = regionManager;
        }

        public void ShowSmoothingConfigurationListView(string regionName, int applicationId, int methodId)
        {
            // Saves the current cursor and later restores it rather than clearing it, so a wait
            // cursor set by an outer caller survives.
            var cursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                IRegion region = _regionManager.Regions[regionName];
                string viewName = typeof(SmoothingConfigurationListView).Name;
                // The view's key is its type name, so a region holds at most one view of this
                // kind; "as" yields null when none was added yet.
                var view = region.GetView(viewName) as SmoothingConfigurationListView;
                if (view == null)
                {
                    view = new SmoothingConfigurationListView();
                    region.Add(view, viewName);
                }
                region.Activate(view);
                // Model is set on every call, so a reused view switches to the newly requested
                // method.
                view.Model = AnalyzerContext.GetMethod(applicationId, methodId);
            }
            finally
            {
                Mouse.OverrideCursor = cursor;
            }
        }

        public void ShowSmoothingConfigurationView(string regionName, int applicationId, int methodId, int detectorId)
        {
            var cursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                IRegion region = _regionManager.Regions[regionName];
                string viewName = typeof(SmoothingConfigurationView).Name;
                var view = region.GetView(viewName) as SmoothingConfigurationView;
                if (view == null)
                {
                    view = new SmoothingConfigurationView();
                    // A scoped region manager keeps the view's chromatogram region apart from
                    // other views'.
                    view.RegionManager = region.Add(view, viewName, true);
                }
                region.Activate(view);
                Method method = AnalyzerContext.GetMethod(applicationId, methodId);
                // The detector id picks which of the method's smoothing arrays the view edits.
                view.Model = method.SmoothArrayList.GetSmoothArray(detectorId);
            }
            finally
            {
                Mouse.OverrideCursor = cursor;
            }
        }
    }
}
