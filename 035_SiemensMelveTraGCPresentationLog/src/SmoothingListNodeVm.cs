/*
 * Builds the tree node that groups smoothing settings for one method, with a child per detector of
 * the parent application. On construction it finds the ancestor Method and subscribes to its
 * smooth array list and property changes, and Dispose removes the same handlers, so both need the
 * Method ancestor to be reachable. Every subscribed event re-raises IsModified, whose getter
 * checks the dirty flags of the method's smooth arrays. Selecting the node asks the smoothing
 * service, if one is registered, to show the configuration list in the content region.
 */
using Common;
using Siemens.MelveTra.GC.GcModel;
using System;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
    public class SmoothingListNodeVm: TreeNodeVm
    {
        public SmoothingListNodeVm(string name, Type objectType, object objInfo, TreeNodeVm parent, bool lazyLoadChildren)
            :base (name, objectType, objInfo, parent, lazyLoadChildren)
        {
            // The parent chain must already lead to a Method when this constructor runs.
            SubscribeEvents();
        }
        protected override void Dispose(bool disposing)
        {
            UnsubscribeEvents();
            base.Dispose(disposing);
        }
        #region PROPERTIES

        public override string NodeId
        {
            get
            {
                if (string.IsNullOrEmpty(_path))
                {
                    Method method = (Method)(GetAncestor(typeof(Method)).ObjectInfo);
                    // For application 1 and method 4 this gives "Smoothing|AppId=1|MetId=4"; it is
                    // built once and cached in _path.
                    _path = string.Format("Smoothing|AppId={0}|MetId={1}",
                        method.ApplicationId, method.Id);
                }
                return base.NodeId;
            }
        }

        public override bool IsSelected
        {
            get
            {
                return base.IsSelected;
            }
            set
            {
                base.IsSelected = value;

                // Acts only on selection. If no smoothing service is registered, selecting the
                // node shows nothing.
                if (base.IsSelected)
                {
                    var smoothingService = Common.ServiceManager.GetSmoothingService();
                    if (smoothingService != null)
                    {
                        var navService = ServiceManager.GetAppNavService();
                        Method method = (Method)GetAncestor(typeof(Method)).ObjectInfo;
                        smoothingService.ShowSmoothingConfigurationListView(navService.ContentRegionName,
                            method.ApplicationId, method.Id);
                    }
                }
            }
        }

        public override bool IsModified
        {
            get
            {
                bool isModified = false;
                Method method = (Method)(GetAncestor(typeof(Method)).ObjectInfo);

                // True if any smooth array is dirty; an empty list gives false.
                foreach (var sa in method.SmoothArrayList)
                {
                    if (sa.IsDirty)
                    {
                        isModified = true;
                    }
                }

                return isModified;
            }
        }

        #endregion

        #region METHODS
        public override void LoadChildren(bool? lazyLoadGrandChildren)
        {
            if (IsLoaded)
            {
                // Existing children are kept. Only an explicit false loads the grandchildren.
                if (!lazyLoadGrandChildren.GetValueOrDefault() && lazyLoadGrandChildren != null)
                {
                    this.LoadGrandChildren();
                }

                return;
            }

            Children.Clear();
            // Children load lazily unless the argument is explicitly false; null counts as lazy.
            var parentLazyLoadChildren = lazyLoadGrandChildren == null || lazyLoadGrandChildren.Value;

            var app = AnalyzerContext.GetParentApplication(this.ObjectInfo);
            
            foreach (var detector in app.DetectorList)
            {
                //name of each smoothing pane is empty. WPF client ui will handle it properly
                var name = string.Empty;

                // One child per detector, with the detector as object info and an empty display
                // name.
                Children.Add(new SmoothingNodeVm(name, typeof(SmoothItem),
                    detector, this, parentLazyLoadChildren));
            }

            if (!lazyLoadGrandChildren.GetValueOrDefault() && lazyLoadGrandChildren != null)
            {
                this.LoadGrandChildren();
            }
        }

        private void SubscribeEvents()
        {
            var method = (Method)this.GetAncestor(typeof(Method)).ObjectInfo;
            var saList = method.SmoothArrayList;
            // Without a smooth array list no handlers are added, including the method's
            // PropertyChanged handler.
            if (saList != null)
            {
                saList.ListChanged += this.OnSmoothArrayListChanged;
                saList.ChildChanged += this.OnSmoothArrayChildChanged;
                method.PropertyChanged += OnMethodPropertyChanged;
            }
        }

        private void UnsubscribeEvents()
        {
            // Mirrors SubscribeEvents, so the same handlers are removed under the same null check.
            var method = (Method)this.GetAncestor(typeof(Method)).ObjectInfo;
            var saList = method.SmoothArrayList;
            if (saList != null)
            {
                saList.ListChanged -= this.OnSmoothArrayListChanged;
                saList.ChildChanged -= this.OnSmoothArrayChildChanged;
                method.PropertyChanged -= OnMethodPropertyChanged;
            }
        }

        private void OnSmoothArrayListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            // Structural and item changes can change the dirty state; other change types are
            // ignored.
            switch(e.ListChangedType)
            {
                case System.ComponentModel.ListChangedType.Reset:
                case System.ComponentModel.ListChangedType.ItemAdded:
                case System.ComponentModel.ListChangedType.ItemDeleted:
                case System.ComponentModel.ListChangedType.ItemMoved:
                case System.ComponentModel.ListChangedType.ItemChanged:
                    OnPropertyChanged("IsModified");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Raised when an item within the list changes, which can change its dirty flag.
        /// </summary>
        private void OnSmoothArrayChildChanged(object sender, Csla.Core.ChildChangedEventArgs e)
        {
            OnPropertyChanged("IsModified");
        }

        /// <summary>
        /// Any property change of the method refreshes IsModified, as the getter reads the method's
        /// list again.
        /// </summary>
        private void OnMethodPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged("IsModified");
        }
        #endregion
    }
}
