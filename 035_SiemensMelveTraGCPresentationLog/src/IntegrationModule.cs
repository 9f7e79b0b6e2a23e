/*
 * Registers the application navigation service when the module loads and adds the expert
 * application view to primary navigation. Initialize registers AppNavServiceProxy in the container
 * as a single shared IAppNavService instance, then builds the expert view model from the main
 * presenter and hands it to the primary navigation service. AppNavServiceProxy routes node
 * selection to the presenter's navigation service and manages the views held in the region named
 * "ContentRegion", which tree nodes use to show their content views.
 */
using System;
using Common;
using Microsoft.Practices.Composite.Modularity;
using Unity;
using Unity.Lifetime;
using Microsoft.Practices.Composite.Regions;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.PresentationLogic.ApplicationView;
using UiCommon;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
    [Module(ModuleName = "IntegrationModule")]
    public class IntegrationModule : IModule
    {
        private readonly IUnityContainer _container;
        private readonly IMainPresenterService _mainPresenter;

        public IntegrationModule(IUnityContainer container, IMainPresenterService presenter)
        {
            this._container = container;
            this._mainPresenter = presenter;
        }

        #region IModule interface impllementation
        public void Initialize()
        {
            // Register the navigation and UserControl on the navigation and UserControl region. 
            this._container.RegisterType<IAppNavService, AppNavServiceProxy>(new ContainerControlledLifetimeManager());

            // Called before the expert view model is built.
            UiContextBlv.GetInstance();

            var primaryNavSrv = UnityProvider.Container.Resolve<IPrimaryNavigationService>();
            var subNavigationView = ExpertApplicationView.BuildViewModel(_mainPresenter);           

            primaryNavSrv.RegisterApplicationView(subNavigationView);
        }
        #endregion

        /// <summary>
        /// Adapts the main presenter's navigation service and the region manager to IAppNavService.
        /// </summary>
        public class AppNavServiceProxy : IAppNavService
        {
            readonly INavigationService _navService;

            public IRegionManager RegionManager { get; private set; }

            public AppNavServiceProxy(IRegionManager regionManager, IMainPresenterService presenterService)
            {
                this.RegionManager = regionManager;
                _navService = presenterService.NavigationService;
            }

            #region FUNCTIONS

            public void RefreshNavigationNode(string nodeId)
            {
            }

            /// <summary>
            /// Navigation happens only while a current application is set; otherwise the call does
            /// nothing.
            /// </summary>
            public void SelectNavigationNode(string nodeId, object arg)
            {
                _navService.FindNodeInCurrentView(nodeId);

                if (WindowContext.Instance.CurrentApplication != null)
                {
                    var param = new NavigationArgument(KnownViewTypes.Application, WindowContext.Instance.CurrentApplication.Id, nodeId, arg);
                    _navService.NavigateTo(param);
                }
            }

            public void SelectNavigationNode(Type objType, params object[] objId)
            {
                // Uses the same id helper that tree nodes use for their NodeId, so an object type
                // and ids select the matching node.
                var nodeId = UiCommon.UiNavigationHelper.GetUiNavigationId(objType, objId);
                SelectNavigationNode(nodeId, null);
            }

            public bool HasNavigationNode(string nodeId)
            {
                return _navService.FindNodeInCurrentView(nodeId) != null;
            }

            /// <summary>
            /// Views are only deactivated; they stay in the region and can be shown again.
            /// </summary>
            public void HideAllNavigationContentViews()
            {
                if (RegionManager != null && RegionManager.Regions.ContainsRegionWithName(this.ContentRegionName))
                {
                    var region = RegionManager.Regions[this.ContentRegionName];
                    foreach (var view in region.Views)
                    {
                        region.Deactivate(view);
                    }
                }
            }

            public void DisposeAllNavigationContentViews()
            {
                if (RegionManager != null && RegionManager.Regions.ContainsRegionWithName(this.ContentRegionName))
                {
                    var region = RegionManager.Regions[this.ContentRegionName];
                    DisposeAllRegionViews(region);
                }
            }

            public void DisposeAllRegionViews(IRegion region)
            {
                if (region != null)
                {
                    // Views are copied into a separate list first, so the region's view collection
                    // is not changed while it is being enumerated. Views that are not
                    // UserControlBase are left in the region.
                    var viewList = new System.Collections.Generic.List<UiCommon.Views.UserControlBase>();
                    UiCommon.Views.UserControlBase view;

                    foreach (var obj in region.Views)
                    {
                        view = obj as UiCommon.Views.UserControlBase;

                        if (view != null)
                        {
                            viewList.Add(view);
                        }
                    }

                    foreach (var view1 in viewList)
                    {
                        // Each view is deactivated, removed and then disposed, so it is out of the
                        // region before its resources are released.
                        region.Deactivate(view1);
                        region.Remove(view1);
                        view1.Dispose();
                    }
                }
            }

            /// <summary>
            /// The fixed region name used by tree nodes when they ask a service to show a content
            /// view.
            /// </summary>
            public string ContentRegionName
            {
                get
                {
                    return "ContentRegion";
                }
            }

            #endregion
        }
    }
}
