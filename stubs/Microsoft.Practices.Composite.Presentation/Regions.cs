// Replacement for the Prism 2 composite library (Microsoft.Practices.Composite.Presentation),
// written from its callers in this code base: regions on WPF elements. An element named with the
// RegionManager.RegionName attached property becomes a region of the nearest region manager above
// it (RegionManager.SetRegionManager), once one is found: at once, when a manager is attached
// later, when the element is loaded, or when a manager is asked for a region name it does not
// know yet (RegionManager.UpdateRegions); a region removed from its manager joins it again when its
// element is loaded again. A ContentControl shows the region's active view (the first
// view added is activated when none is active); an ItemsControl shows all its views. Views
// registered with the region view registry are added when the region appears.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Microsoft.Practices.Composite.Regions;

namespace Microsoft.Practices.Composite.Presentation.Regions
{
    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(OnRegionNameChanged));

        public static readonly DependencyProperty RegionManagerProperty = DependencyProperty.RegisterAttached(
            "RegionManager", typeof(IRegionManager), typeof(RegionManager), new PropertyMetadata(OnRegionManagerChanged));

        private static readonly DependencyProperty HostedRegionProperty = DependencyProperty.RegisterAttached(
            "HostedRegion", typeof(Region), typeof(RegionManager));

        // Elements named as regions that have found no region manager yet.
        private static readonly List<WeakReference> PendingHosts = new List<WeakReference>();

        private readonly IRegionViewRegistry _registry;
        private readonly RegionCollection _regions;

        public RegionManager(IRegionViewRegistry registry)
        {
            _registry = registry;
            _regions = new RegionCollection(this);
        }

        public IRegionCollection Regions
        {
            get { return _regions; }
        }

        public IRegionManager CreateRegionManager()
        {
            return new RegionManager(_registry);
        }

        internal IRegionViewRegistry Registry
        {
            get { return _registry; }
        }

        public static void SetRegionName(DependencyObject regionTarget, string regionName)
        {
            regionTarget.SetValue(RegionNameProperty, regionName);
        }

        public static string GetRegionName(DependencyObject regionTarget)
        {
            return (string)regionTarget.GetValue(RegionNameProperty);
        }

        public static void SetRegionManager(DependencyObject target, IRegionManager value)
        {
            target.SetValue(RegionManagerProperty, value);
        }

        public static IRegionManager GetRegionManager(DependencyObject target)
        {
            return (IRegionManager)target.GetValue(RegionManagerProperty);
        }

        private static void OnRegionNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(d) || string.IsNullOrEmpty((string)e.NewValue))
                return;
            var region = (Region)d.GetValue(HostedRegionProperty);
            if (region != null)
            {
                // Renamed: the region leaves its manager under the old name and joins under the new.
                if (region.RegionManager != null)
                    region.RegionManager.Regions.Remove(region.Name);
                region.Name = (string)e.NewValue;
            }
            else
            {
                var element = d as FrameworkElement;
                if (element != null)
                    element.Loaded += OnHostLoaded;
            }
            if (!TryRegisterRegion(d))
            {
                lock (PendingHosts)
                    PendingHosts.Add(new WeakReference(d));
            }
        }

        /// <summary>A host loaded (again) joins its region to the manager above it, if it has left it.</summary>
        private static void OnHostLoaded(object sender, RoutedEventArgs e)
        {
            var host = (DependencyObject)sender;
            if (TryRegisterRegion(host))
            {
                lock (PendingHosts)
                    PendingHosts.RemoveAll(w => w.Target == host);
            }
        }

        private static void OnRegionManagerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UpdateRegions();
        }

        /// <summary>
        /// The elements named as regions that have found no region manager yet look for one again,
        /// e.g. those of a view just put into a region, before it is loaded; a region manager does
        /// this before it reports a region name as unknown.
        /// </summary>
        public static void UpdateRegions()
        {
            List<DependencyObject> hosts;
            lock (PendingHosts)
            {
                PendingHosts.RemoveAll(w => !w.IsAlive);
                hosts = PendingHosts.Select(w => w.Target as DependencyObject).Where(h => h != null).ToList();
            }
            foreach (DependencyObject host in hosts)
            {
                if (TryRegisterRegion(host))
                {
                    lock (PendingHosts)
                        PendingHosts.RemoveAll(w => w.Target == host);
                }
            }
        }

        /// <summary>Makes the host's region (once) and adds it to the nearest manager, unless it is in one.</summary>
        private static bool TryRegisterRegion(DependencyObject host)
        {
            IRegionManager manager = null;
            for (DependencyObject current = host; current != null && manager == null; current = GetParent(current))
                manager = GetRegionManager(current);
            if (manager == null)
                return false;

            var region = (Region)host.GetValue(HostedRegionProperty);
            if (region == null)
            {
                region = CreateRegion(host, GetRegionName(host));
                host.SetValue(HostedRegionProperty, region);
            }
            if (region.RegionManager == null)
                manager.Regions.Add(region);
            return true;
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            DependencyObject parent = LogicalTreeHelper.GetParent(element);
            if (parent == null && (element is Visual || element is Visual3D))
                parent = VisualTreeHelper.GetParent(element);
            return parent;
        }

        /// <summary>
        /// Only ContentControl and ItemsControl hosts are told apart here. A Selector such as a
        /// ListBox or TabControl therefore gets an all-active region whose selection is not tied to
        /// its active views. Prism maps Selector to its own adapter, which keeps the selected items
        /// and the active views in step.
        /// </summary>
        private static Region CreateRegion(DependencyObject host, string name)
        {
            var contentControl = host as ContentControl;
            if (contentControl != null)
            {
                var region = new SingleActiveRegion { Name = name };
                // The host's Content is replaced by the active view without any check. Prism's
                // ContentControl adapter throws when Content is already set or bound before the
                // region is made.
                region.ActiveViews.CollectionChanged += (s, e) => contentControl.Content = region.ActiveViews.FirstOrDefault();
                region.Views.CollectionChanged += (s, e) =>
                {
                    if (e.Action == NotifyCollectionChangedAction.Add && !region.ActiveViews.Any())
                        region.Activate(e.NewItems[0]);
                };
                return region;
            }

            var itemsControl = host as ItemsControl;
            if (itemsControl != null)
            {
                var region = new AllActiveRegion { Name = name };
                // An ItemsSource that is already set or bound is silently replaced, and items
                // declared in the control make WPF throw here. Prism's ItemsControl adapter throws
                // on an existing ItemsSource and moves declared items into the region first.
                itemsControl.ItemsSource = region.Views;
                return region;
            }

            throw new InvalidOperationException(string.Format(
                "No region can be made on a {0} (region '{1}'); use a ContentControl or an ItemsControl.", host.GetType().Name, name));
        }

        private sealed class RegionCollection : IRegionCollection
        {
            private readonly RegionManager _owner;
            private readonly Dictionary<string, IRegion> _regions = new Dictionary<string, IRegion>();
            private readonly Dictionary<string, EventHandler<ViewRegisteredEventArgs>> _registryHandlers =
                new Dictionary<string, EventHandler<ViewRegisteredEventArgs>>();

            public RegionCollection(RegionManager owner)
            {
                _owner = owner;
            }

            public IRegion this[string regionName]
            {
                get
                {
                    IRegion region;
                    if (!_regions.TryGetValue(regionName, out region))
                        UpdateRegions();
                    if (!_regions.TryGetValue(regionName, out region))
                        throw new KeyNotFoundException(string.Format("The region manager has no region '{0}'.", regionName));
                    return region;
                }
            }

            /// <summary>Fills the region with the views registered under its name, now and later.</summary>
            public void Add(IRegion region)
            {
                if (_regions.ContainsKey(region.Name))
                    throw new ArgumentException(string.Format("The region manager has a region '{0}' already.", region.Name));
                _regions.Add(region.Name, region);
                region.RegionManager = _owner;

                IRegionViewRegistry registry = _owner.Registry;
                if (registry == null)
                    return;
                foreach (object view in registry.GetContents(region.Name))
                    region.Add(view);
                EventHandler<ViewRegisteredEventArgs> handler = (s, e) =>
                {
                    if (e.RegionName == region.Name)
                        region.Add(e.GetView());
                };
                registry.ContentRegistered += handler;
                _registryHandlers[region.Name] = handler;
            }

            public bool Remove(string regionName)
            {
                IRegion region;
                if (!_regions.TryGetValue(regionName, out region))
                    return false;
                _regions.Remove(regionName);
                region.RegionManager = null;
                EventHandler<ViewRegisteredEventArgs> handler;
                if (_registryHandlers.TryGetValue(regionName, out handler))
                {
                    _owner.Registry.ContentRegistered -= handler;
                    _registryHandlers.Remove(regionName);
                }
                return true;
            }

            public bool ContainsRegionWithName(string regionName)
            {
                if (!_regions.ContainsKey(regionName))
                    UpdateRegions();
                return _regions.ContainsKey(regionName);
            }

            public IEnumerator<IRegion> GetEnumerator()
            {
                return _regions.Values.ToList().GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }

    /// <summary>A region whose views may all be active at once.</summary>
    public class AllActiveRegion : Region
    {
    }

    /// <summary>A region with at most one active view: activating one deactivates the others.</summary>
    public class SingleActiveRegion : Region
    {
        public override void Activate(object view)
        {
            foreach (object active in ActiveViews.ToList())
            {
                if (active != view)
                    Deactivate(active);
            }
            base.Activate(view);
        }
    }

    public class Region : IRegion
    {
        private readonly ViewsCollection _views = new ViewsCollection();
        private readonly ViewsCollection _activeViews = new ViewsCollection();
        private readonly Dictionary<object, string> _viewNames = new Dictionary<object, string>();

        /// <summary>
        /// A plain settable name lets a region be renamed, as OnRegionNameChanged does. Prism's
        /// Region accepts its Name only once and throws an InvalidOperationException when it is
        /// changed.
        /// </summary>
        public string Name { get; set; }

        public IViewsCollection Views
        {
            get { return _views; }
        }

        public IViewsCollection ActiveViews
        {
            get { return _activeViews; }
        }

        public IRegionManager RegionManager { get; set; }

        public IRegionManager Add(object view)
        {
            return Add(view, null, false);
        }

        public IRegionManager Add(object view, string viewName)
        {
            return Add(view, viewName, false);
        }

        public IRegionManager Add(object view, string viewName, bool createRegionManagerScope)
        {
            if (view == null)
                throw new ArgumentNullException("view");
            if (_views.Contains(view))
                throw new InvalidOperationException(string.Format("The view is in region '{0}' already.", Name));
            if (viewName != null && _viewNames.ContainsValue(viewName))
                throw new InvalidOperationException(string.Format("Region '{0}' has a view named '{1}' already.", Name, viewName));

            IRegionManager manager = RegionManager;
            // Only a scoped add gives the view a RegionManager attached value. Prism's Region sets
            // that value on every DependencyObject view, using the region's own manager when no
            // new scope is asked for.
            if (createRegionManagerScope)
            {
                if (RegionManager == null)
                    throw new InvalidOperationException(string.Format("Region '{0}' belongs to no region manager.", Name));
                manager = RegionManager.CreateRegionManager();
                var element = view as DependencyObject;
                if (element != null)
                    Presentation.Regions.RegionManager.SetRegionManager(element, manager);
            }

            _viewNames[view] = viewName;
            _views.Items.Add(view);
            return manager;
        }

        public void Remove(object view)
        {
            if (!_views.Contains(view))
                throw new ArgumentException(string.Format("The view is not in region '{0}'.", Name), "view");
            _activeViews.Items.Remove(view);
            _viewNames.Remove(view);
            _views.Items.Remove(view);
        }

        public virtual void Activate(object view)
        {
            if (!_views.Contains(view))
                throw new ArgumentException(string.Format("The view is not in region '{0}'.", Name), "view");
            if (!_activeViews.Contains(view))
                _activeViews.Items.Add(view);
        }

        public virtual void Deactivate(object view)
        {
            _activeViews.Items.Remove(view);
        }

        public object GetView(string viewName)
        {
            if (string.IsNullOrEmpty(viewName))
                throw new ArgumentException("A view name is needed.", "viewName");
            return _viewNames.Where(p => p.Value == viewName).Select(p => p.Key).FirstOrDefault();
        }

        private sealed class ViewsCollection : IViewsCollection
        {
            public readonly ObservableCollection<object> Items = new ObservableCollection<object>();

            public event NotifyCollectionChangedEventHandler CollectionChanged
            {
                add { Items.CollectionChanged += value; }
                remove { Items.CollectionChanged -= value; }
            }

            public bool Contains(object value)
            {
                return Items.Contains(value);
            }

            public IEnumerator<object> GetEnumerator()
            {
                return Items.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }

    public class RegionViewRegistry : IRegionViewRegistry
    {
        private readonly Func<Type, object> _createView;
        private readonly List<KeyValuePair<string, Func<object>>> _registrations = new List<KeyValuePair<string, Func<object>>>();

        /// <param name="createView">Builds a view of the given type, with its constructor's services.</param>
        public RegionViewRegistry(Func<Type, object> createView)
        {
            _createView = createView;
        }

        public event EventHandler<ViewRegisteredEventArgs> ContentRegistered;

        public void RegisterViewWithRegion(string regionName, Type viewType)
        {
            RegisterViewWithRegion(regionName, () => _createView(viewType));
        }

        public void RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            _registrations.Add(new KeyValuePair<string, Func<object>>(regionName, getContentDelegate));
            EventHandler<ViewRegisteredEventArgs> handler = ContentRegistered;
            if (handler != null)
                handler(this, new ViewRegisteredEventArgs(regionName, getContentDelegate));
        }

        public IEnumerable<object> GetContents(string regionName)
        {
            return _registrations.Where(r => r.Key == regionName).Select(r => r.Value()).ToList();
        }
    }

    /// <summary>
    /// Each view's holder of its region context, made on first request. Nothing in this code base
    /// gives a region a context, so the value stays null.
    /// </summary>
    public static class RegionContext
    {
        private static readonly DependencyProperty ObservableRegionContextProperty = DependencyProperty.RegisterAttached(
            "ObservableRegionContext", typeof(ObservableObject<object>), typeof(RegionContext));

        public static ObservableObject<object> GetObservableContext(DependencyObject view)
        {
            var context = (ObservableObject<object>)view.GetValue(ObservableRegionContextProperty);
            if (context == null)
            {
                context = new ObservableObject<object>();
                view.SetValue(ObservableRegionContextProperty, context);
            }
            return context;
        }
    }
}
