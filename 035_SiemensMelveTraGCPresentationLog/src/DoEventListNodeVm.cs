using System;
using System.ComponentModel;
using System.Linq;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using UiCommon;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
    /// <summary>
    /// Represents corresponding node in a tree of analysis method config.
    /// </summary>
    public class DoEventListNodeVm : TreeNodeVm
    {
        /// <summary>
        /// Initializes a new instance of the DoEventListNodeVm class.
        /// </summary>
        /// <param name="name">Object name.</param>
        /// <param name="objType">Object type.</param>
        /// <param name="objInfo">Object info.</param>
        /// <param name="parent">Parent node.</param>
        /// <param name="lazyLoadChildren">Specify wether to lazyload or directly load child nodes.</param>
        public DoEventListNodeVm(string name, Type objType, object objInfo, TreeNodeVm parent, bool lazyLoadChildren)
            : base(name, objType, objInfo, parent, lazyLoadChildren)
        {
            // The parent node must carry a Method; Dispose removes the handler through Parent, so
            // Parent must still point at the same Method then.
            Method parentMethod = parent.ObjectInfo as Method;
            parentMethod.Cycle.DoEventList.ListChanged += OnEventListChanged;
        }

        /// <summary>
        /// Load child nodes.
        /// </summary>
        /// <param name="lazyLoadChildren">Flag to indicate whether lazyload child nodes.</param>
        public override void LoadChildren(bool? lazyLoadChildren)
        {
            // Already loaded.
            if (IsLoaded)
            {
                // A null flag never expands grandchildren; only an explicit false forces a full
                // subtree load.
                if (lazyLoadChildren == false && lazyLoadChildren != null)
                {
                    // Expand grand children.
                    LoadGrandChildren();
                }

                return;
            }

            // Clear children.
            Children.Clear();

            // Expand grand children.
            if ((lazyLoadChildren == false) && (lazyLoadChildren != null))
            {
                // No children are created here, so after clearing only the grandchildren pass
                // runs.
                LoadGrandChildren();
            }
        }

        /// <summary>
        /// Indicate whether modified since last saving.
        /// </summary>
        public override bool IsModified
        {
            get
            {
                bool modified = false;

                // Get parent Method.
                Method method = (Parent as TreeNodeVm).ObjectInfo as Method;

                // Reports not modified when the parent holds no Method instead of throwing.
                if (method != null)
                {
                    modified = method.Cycle.DoEventList.IsDirty;
                }

                return modified;
            }
        }

        #region Public Fields
        /// <summary>
        /// Indicate node currently selected from UI or not.
        /// </summary>
        public override bool IsSelected
        {
            get
            {
                return base.IsSelected;
            }
            set
            {
                base.IsSelected = value;

                // The view opens only on selection; deselecting does not close it.
                if (base.IsSelected)
                {
                    var cycleEventsService = Common.ServiceManager.GetCycleEventsService();
                    var appNavService = Common.ServiceManager.GetAppNavService();
                    // The cast throws if no Method ancestor exists, so this node must sit below a
                    // Method node.
                    Method method = (Method)GetAncestor(typeof(Method)).ObjectInfo;
                    cycleEventsService.ShowDoEventListView(appNavService.ContentRegionName,
                        method.ApplicationId, method.Id);
                }
            }
        }

        /// <summary>
        /// Node unique ID in tree control.
        /// </summary>
        public override string NodeId
        {
            get
            {
                // Built once and cached in _path, so later id changes are not picked up.
                if (string.IsNullOrEmpty(_path))
                {
                    Method method = (Method)GetAncestor(typeof(Method)).ObjectInfo;
                    _path = UiNavigationHelper.GetUiNavigationId(typeof(DoEventList), method.ApplicationId, method.Id);
                }

                return base.NodeId;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Clean up self.
        /// </summary>
        /// <param name="disposing">True to dispose self.</param>
        protected override void Dispose(bool disposing)
        {
            // Must unsubscribe from the same DoEventList as the constructor, or the list keeps
            // this node alive.
            Method method = (Parent as TreeNodeVm).ObjectInfo as Method;
            method.Cycle.DoEventList.ListChanged -= OnEventListChanged;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Respond to the event list object list changed.
        /// </summary>
        /// <param name="sender">Event publisher.</param>
        /// <param name="e">Event parameters.</param>
        private void OnEventListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                // Every change kind in this list raises IsModified so the unsaved-changes marker
                // refreshes.
                case ListChangedType.Reset:
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemDeleted:
                case ListChangedType.ItemMoved:
                case ListChangedType.ItemChanged:
                    OnPropertyChanged("IsModified");
                    break;
            }
        }

        #endregion
    }
}
