using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using UiCommon;
using Siemens.MelveTra.GC.ModelInterop;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
    /// <summary>
    /// Represents corresponding node in a tree of analysis method config.
    /// </summary>
    public class GroupArrayNodeVm : TreeNodeVm, ITrainDependentTreeNode
    {
        /// <summary>
        /// Initializes a new instance of the GroupArrayNodeVm class.
        /// </summary>
        /// <param name="name">Object name.</param>
        /// <param name="objectType">Object type.</param>
        /// <param name="objInfo">Object info.</param>
        /// <param name="parent">Parent node.</param>
        /// <param name="lazyLoadChildren">Specify wether to lazyload or directly load child nodes.</param>
        public GroupArrayNodeVm(string name, Type objectType, object objInfo, TreeNodeVm parent, bool lazyLoadChildren)
            : base(name, objectType, objInfo, parent, lazyLoadChildren)
        {
            // ObjectInfo must be an AppDetector and the parent must carry a Method, or
            // SubscribeEvents throws.
            var det = ObjectInfo as AppDetector;
            Text = GetNodeText(det);

            //add events listener
            SubscribeEvents();
            // Runs after the text is set so visibility is decided with the node fully built.
            ExpertApplicationView.UpdateVisibilityOfNode(this);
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
                // Only an explicit false forces the grandchildren to load.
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
                var det = ObjectInfo as AppDetector;

                if ((method != null) && (det != null))
                {
                    // The array is matched by detector id; if none matches, the node reports not
                    // modified.
                    GroupArray arr = method.GroupArrayList.FirstOrDefault(p => p.DetectorId == det.Id);
                    if (arr != null)
                    {
                        modified = arr.IsDirty;
                    }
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

                if (base.IsSelected)
                {
                    var groupService = Common.ServiceManager.GetGroupService();
                    var appNavService = Common.ServiceManager.GetAppNavService();
                    Method method = (Method)GetAncestor(typeof(Method)).ObjectInfo;
                    // The cast throws if ObjectInfo is not an AppDetector.
                    AppDetector det = (AppDetector)ObjectInfo;
                    groupService.ShowDetectorGroupListView(appNavService.ContentRegionName, method.ApplicationId, method.Id, det.Id);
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
                // Built once and cached in _path; the detector id makes the ID differ per detector
                // under one method.
                if (string.IsNullOrEmpty(_path))
                {
                    Method method = (Method)GetAncestor(typeof(Method)).ObjectInfo;
                    AppDetector det = (AppDetector)ObjectInfo;
                    _path = UiNavigationHelper.GetUiNavigationId(typeof(GroupArray), method.ApplicationId, method.Id, det.Id);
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
            // Unsubscribes before the base cleanup while Parent and ObjectInfo are still
            // reachable.
            UnsubscribeEvents();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Update node display when its detector detector name changed.
        /// </summary>
        /// <param name="sender">Event publisher.</param>
        /// <param name="e">Event paramters.</param>
        void detector_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Only a name change alters the displayed text; other properties are ignored.
                case "Name":
                    Text = GetNodeText(sender as AppDetector);
                    OnPropertyChanged("Name");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Respond to the object list changed.
        /// </summary>
        /// <param name="sender">Event publisher.</param>
        /// <param name="e">Event parameters.</param>
        void OnGroupListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                // Every change kind in the group list raises IsModified.
                case ListChangedType.Reset:
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemDeleted:
                case ListChangedType.ItemMoved:
                case ListChangedType.ItemChanged:
                    OnPropertyChanged("IsModified");
                    break;
            }
        }

        void OnGroupArrayPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change of the group array may alter its dirty state, so IsModified is
            // raised without filtering.
            OnPropertyChanged("IsModified");
        }

        /// <summary>
        /// Respond to the object list changed.
        /// </summary>
        /// <param name="e">Event parameters.</param>
        void OnGroupListChanged(Common.EventParameters<GroupArray> e)
        {
            var det = ObjectInfo as AppDetector;
            // The global event fires for every detector's array; only this node's detector is
            // relevant.
            if ((det != null) && (det.Id == e.EventInfo.DetectorId))
            {
                OnPropertyChanged("IsModified");
            }
        }

        private string GetNodeText(AppDetector detector)
        {
            // An empty or null name shows as "Unnamed", for example a detector with id 3 and no
            // name shows "Unnamed(3)".
            return string.Format("{0}({1})", string.IsNullOrEmpty(detector.Name) ? "Unnamed" : detector.Name, detector.Id);
        }

        private void SubscribeEvents()
        {
            var det = ObjectInfo as AppDetector;
            det.PropertyChanged += new PropertyChangedEventHandler(detector_PropertyChanged);
            Method method = (Parent as TreeNodeVm).ObjectInfo as Method;
            // The array is looked up once here; an array added later for this detector gets no
            // list handlers, and only the global event reports its changes.
            GroupArray arr = method.GroupArrayList.FirstOrDefault(p => p.DetectorId == det.Id);
            if (arr != null)
            {
                // Subscribes only when an array exists for this detector; with none, only the name
                // and global event handlers are attached.
                arr.GroupList.ListChanged += new ListChangedEventHandler(OnGroupListChanged);
                arr.PropertyChanged += new PropertyChangedEventHandler(OnGroupArrayPropertyChanged);
            }
            //subscribe global event of group added deleted changed
            Common.ServiceManager.EventService.GetEvent<Common.GenericEvent<GroupArray>>().Subscribe(OnGroupListChanged);

        }

        private void UnsubscribeEvents()
        {
            var det = ObjectInfo as AppDetector;
            det.PropertyChanged -= new PropertyChangedEventHandler(detector_PropertyChanged);

            Method method = (Parent as TreeNodeVm).ObjectInfo as Method;
            // Looks the array up again and must find the same instance as at subscribe time, or
            // its handlers stay attached.
            GroupArray arr = method.GroupArrayList.FirstOrDefault(p => p.DetectorId == det.Id);
            if (arr != null)
            {
                arr.GroupList.ListChanged -= new ListChangedEventHandler(OnGroupListChanged);
                arr.PropertyChanged -= new PropertyChangedEventHandler(OnGroupArrayPropertyChanged);
            }
            //unsubscribe global event of group added deleted changed
            Common.ServiceManager.EventService.GetEvent<Common.GenericEvent<GroupArray>>().Unsubscribe(OnGroupListChanged);
        }

        /// <summary>
        /// This method is used to check whether the ObjectInfo(AppDetector) is train element
        /// </summary>
        /// <param name="trainId">the train identifier set by user</param>
        /// <returns>true if the appdetector is train element</returns>
        public bool IsTrainElement(int trainId)
        {
            AppDetector det = ObjectInfo as AppDetector;
            // A non-detector ObjectInfo is never a train element.
            if (det != null)
                return det.IsElementOfTrain(trainId);
            return false;
        }

        static ContextMenu s_ContextMenu;
        static int s_DefaultContextMenuIndex;

        #endregion
    }
}
