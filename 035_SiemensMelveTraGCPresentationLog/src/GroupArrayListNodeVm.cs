using System;
using System.ComponentModel;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using UiCommon;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
    /// <summary>
    /// Represents corresponding node in a tree of analysis method config.
    /// </summary>
    public class GroupArrayListNodeVm : TreeNodeVm
    {
        /// <summary>
        /// Initializes a new instance of the GroupArrayListNodeVm class.
        /// </summary>
        /// <param name="name">Object name.</param>
        /// <param name="objectType">Object type.</param>
        /// <param name="objInfo">Object info.</param>
        /// <param name="parent">Parent node.</param>
        /// <param name="lazyLoadChildren">Specify wether to lazyload or directly load child nodes.</param>
        public GroupArrayListNodeVm(string name, Type objectType, object objInfo, TreeNodeVm parent, bool lazyLoadChildren)
            : base(name, objectType, objInfo, parent, lazyLoadChildren)
        {
            // Unlike the event list nodes, this node's own ObjectInfo must be the Method.
            Method method = ObjectInfo as Method;
            method.GroupArrayList.ListChanged += new ListChangedEventHandler(GroupArrayList_ListChanged);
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
                // Only an explicit false forces the grandchildren to load; null leaves them lazy.
                if (lazyLoadChildren == false && lazyLoadChildren != null)
                {
                    // Expand grand children.
                    LoadGrandChildren();
                }

                return;
            }

            // Clear children.
            Children.Clear();


            // Expand this node.
            bool doLazyLoad = lazyLoadChildren != null && lazyLoadChildren.Value;

            // Create child nodes.
            var app = AnalyzerContext.GetParentApplication(ObjectInfo);
            // One child per detector of the owning application, each bound to its AppDetector; an
            // empty detector list gives no children.
            foreach (var det in app.DetectorList)
            {
                string text = string.Empty;
                // The empty text is replaced by the child's constructor with the detector name and
                // id.
                Children.Add(new GroupArrayNodeVm(text, typeof(GroupArray), det, this, doLazyLoad));
            }

            // Load grand children.
            if ((lazyLoadChildren == false) && (lazyLoadChildren != null))
            {
                // Runs after the children exist so the forced load reaches them.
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

                // Get Method.
                Method method = ObjectInfo as Method;

                if (method != null)
                {
                    // Reflects the whole list's dirty state, not only the arrays shown as
                    // children.
                    modified = method.GroupArrayList.IsDirty;
                }

                return modified;
            }
        }

        #region Public Fields

        /// <summary>
        /// Node unique ID in tree control.
        /// </summary>
        public override string NodeId
        {
            get
            {
                if (string.IsNullOrEmpty(_path))
                {
                    // Built once and cached in _path; the same Method lookup as the event list
                    // nodes.
                    Method method = (Method)GetAncestor(typeof(Method)).ObjectInfo;
                    _path = UiNavigationHelper.GetUiNavigationId(typeof(GroupArrayList), method.ApplicationId, method.Id);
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
            Method method = ObjectInfo as Method;
            // A new delegate over the same target and method removes the handler added in the
            // constructor.
            method.GroupArrayList.ListChanged -= new ListChangedEventHandler(GroupArrayList_ListChanged);

            base.Dispose(disposing);
        }

        /// <summary>
        /// Event handler of GroupArrayList_ListChanged.
        /// </summary>
        /// <param name="sender">Publisher of event.</param>
        /// <param name="e">Event parameters.</param>
        void GroupArrayList_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                // Every change kind raises IsModified so the marker refreshes.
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
