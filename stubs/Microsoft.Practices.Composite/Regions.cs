// Replacement for the Prism 2 composite library (Microsoft.Practices.Composite), written from its
// callers in this code base: the contracts of regions (named places in the UI that hold views),
// region managers and the registry of views that fill a region by name when it appears. The WPF
// implementation is in Microsoft.Practices.Composite.Presentation.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Microsoft.Practices.Composite.Regions
{
    public interface IRegionManager
    {
        IRegionCollection Regions { get; }

        /// <summary>A new, empty manager for the regions inside one view (a scope).</summary>
        IRegionManager CreateRegionManager();
    }

    public interface IRegionCollection : IEnumerable<IRegion>
    {
        /// <summary>Throws KeyNotFoundException for an unknown name.</summary>
        IRegion this[string regionName] { get; }

        void Add(IRegion region);

        bool Remove(string regionName);

        bool ContainsRegionWithName(string regionName);
    }

    public interface IRegion
    {
        string Name { get; }

        IViewsCollection Views { get; }

        IViewsCollection ActiveViews { get; }

        IRegionManager RegionManager { get; set; }

        IRegionManager Add(object view);

        IRegionManager Add(object view, string viewName);

        /// <summary>With createRegionManagerScope the view gets, and the call returns, a new region manager.</summary>
        IRegionManager Add(object view, string viewName, bool createRegionManagerScope);

        void Remove(object view);

        void Activate(object view);

        void Deactivate(object view);

        /// <summary>The view added under that name, or null.</summary>
        object GetView(string viewName);
    }

    public interface IViewsCollection : IEnumerable<object>, INotifyCollectionChanged
    {
        bool Contains(object value);
    }

    public interface IRegionViewRegistry
    {
        /// <summary>Raised for each registration, so regions that exist already receive the view.</summary>
        event EventHandler<ViewRegisteredEventArgs> ContentRegistered;

        void RegisterViewWithRegion(string regionName, Type viewType);

        void RegisterViewWithRegion(string regionName, Func<object> getContentDelegate);

        /// <summary>Creates the views registered for that region name so far.</summary>
        IEnumerable<object> GetContents(string regionName);
    }

    public class ViewRegisteredEventArgs : EventArgs
    {
        public ViewRegisteredEventArgs(string regionName, Func<object> getView)
        {
            RegionName = regionName;
            GetView = getView;
        }

        public string RegionName { get; private set; }

        public Func<object> GetView { get; private set; }
    }

    public static class RegionManagerExtensions
    {
        /// <summary>Adds the view to the region of that name in this manager.</summary>
        public static IRegionManager AddToRegion(this IRegionManager regionManager, string regionName, object view)
        {
            regionManager.Regions[regionName].Add(view);
            return regionManager;
        }
    }
}
