/*
 * Contract for navigating the main application by node id, or by object type and ids, and for
 * hiding or disposing the views held in Prism regions. RegionManager and ContentRegionName expose
 * where the navigation content is placed.
 */
using System;
using Microsoft.Practices.Composite.Regions;

namespace Common
{
    public interface IAppNavService
    {
        #region MainNavigation Methods

        void RefreshNavigationNode(string NodeId);

        void SelectNavigationNode(string NodeId, object arg = null);

        void SelectNavigationNode(Type objType, params object[] objId);

        bool HasNavigationNode(string NodeId);

        #endregion MainNavigation Methods

        #region Region View Management

        void HideAllNavigationContentViews();
        
        void DisposeAllNavigationContentViews();

        void DisposeAllRegionViews(IRegion region);
        #endregion Region View Management

        #region Properties

        IRegionManager RegionManager { get; }

        string ContentRegionName { get; }

        #endregion Properties
    }
}
