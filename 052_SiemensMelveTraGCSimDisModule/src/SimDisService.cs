/*
 * Shows the SimDis view in a named region and loads the chosen method's SimDis setup into the
 * view's static state. A view already added to that region under the type's name is reused rather
 * than created again. Later object requests go to the view from the most recent show.
 */
using System.Windows.Input;
using Common;
using Unity;
using Microsoft.Practices.Composite.Regions;
using Siemens.MelveTra.GC.GcModel;

namespace Siemens.MelveTra.GC.SimDisModule
{
    public class SimDisService : ISimDisService
    {
        readonly IUnityContainer _container;
        readonly IRegionManager _regionManager;
        SimDisView _view;

        public SimDisService(IUnityContainer container, IRegionManager regionManager)
        {
            _container = container;
            _regionManager = regionManager;
        }

        public void ShowSimDisView(string regionName, int appId, int metId)
        {
            Cursor cursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;

            IRegion region = _regionManager.Regions[regionName];
            string typeName = typeof(SimDisView).Name;
            _view = region.GetView(typeName) as SimDisView;
            if (_view == null)
            {
                _view = new SimDisView();
                bool createRegionManagerScope = true;
                // Passing true gives the view its own scoped region manager, and the view keeps it
                // so it can find its nested chromatogram region.
                _view.RegionManager = region.Add(_view, typeName, createRegionManagerScope);
            }
            region.Activate(_view);

            Method method = AnalyzerContext.GetMethod(appId, metId);
            // The setup is cleared to null when the method is not found or its cycle has no
            // detector events, and the view is then hidden.
            SimDisView.SimDisSetup = (method == null || method.Cycle.DetectorEventList.Count < 1) ? null : method.SimDisSetup;
            _view.Visibility = (SimDisView.SimDisSetup == null) ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;

            Mouse.OverrideCursor = cursor;
        }

        public void ShowSimDisObject(object simDisObject)
        {
            // Before the first ShowSimDisView, _view is null and the request is ignored.
            if (_view != null)
                _view.ShowSimDisObject(simDisObject);
        }
    }
}
