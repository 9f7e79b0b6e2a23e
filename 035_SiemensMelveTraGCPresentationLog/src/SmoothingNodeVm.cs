/*
 * Tree node for one detector's smoothing settings within a method. The smoothing array is never
 * stored: GetSmoothArray looks it up each time from the ancestor Method's SmoothArrayList by
 * detector id. IsModified, subscribing and unsubscribing all go through that lookup. Property
 * changes and CSLA child changes on the array raise IsModified, and selecting the node opens the
 * smoothing configuration view for the method and detector.
 */
using System;
using GcModel = Siemens.MelveTra.GC.GcModel;
using Common;
using System.ComponentModel;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
    public class SmoothingNodeVm : TreeNodeVm
    {
        #region Constructors

        public SmoothingNodeVm(String name, Type objectType, Object objInfo, TreeNodeVm parent, bool lazyLoadChildren)
            :base(name, objectType, objInfo, parent, lazyLoadChildren)
        {
            // Text is set only when ObjectInfo is a detector and is left untouched otherwise.
            GcModel.AppDetector det = objInfo as GcModel.AppDetector;
            if (det != null)
            {
                Text = GetNodeText(det);
            }
            GetSmoothArray();
            // The node is forced enabled and its children are emptied before subscribing, so it
            // starts as an enabled node with no children.
            IsEnabled = true;
            Children.Clear();
            SubscribeEvents();

            ExpertApplicationView.UpdateVisibilityOfNode(this);
        }

        #endregion Constructors

        /// <summary>
        /// Detaches before base disposal. Because the array is looked up again, it detaches from
        /// whichever array matches the detector at that time.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            UnsubscribeEvents();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The id is built from the SmoothArray type plus the application, method and detector ids.
        /// It is cached in _path on the first read while _path is empty.
        /// </summary>
        public override string NodeId
        {
            get
            {
                if (String.IsNullOrEmpty(_path))
                {
                    GcModel.Method method = GetAncestor(typeof(GcModel.Method)).ObjectInfo as GcModel.Method;
                    GcModel.AppDetector det = (GcModel.AppDetector)ObjectInfo;
                    _path = UiCommon.UiNavigationHelper.GetUiNavigationId(typeof(GcModel.SmoothArray), new Object[] { method.ApplicationId, method.Id, det.Id });
                }
                return base.NodeId;
            }
        }

        /// <summary>
        /// Nothing is shown when the smoothing service is missing, the ancestor's ObjectInfo is not
        /// a Method, or ObjectInfo is not a detector.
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
                    ISmoothingService smoothingService = ServiceManager.GetSmoothingService();
                    if (smoothingService != null)
                    {
                        IAppNavService appNavService = ServiceManager.GetAppNavService();
                        GcModel.Method method = GetAncestor(typeof(GcModel.Method)).ObjectInfo as GcModel.Method;
                        GcModel.AppDetector det = ObjectInfo as GcModel.AppDetector;

                        if (method != null && det != null)
                        {
                            smoothingService.ShowSmoothingConfigurationView(appNavService.ContentRegionName, method.ApplicationId, method.Id, det.Id);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when no smoothing array is found for this detector, and otherwise the
        /// array's IsDirty.
        /// </summary>
        public override bool IsModified
        {
            get
            {
                bool isModified = false;
                GcModel.SmoothArray smoothArray = GetSmoothArray();

                if (smoothArray != null)
                {
                    return smoothArray.IsDirty;
                }
                return isModified;
            }
        }

        /// <summary>
        /// Subscribes only to the array found at construction. If none exists yet, no array events
        /// are listened to.
        /// </summary>
        private void SubscribeEvents()
        {
            GcModel.SmoothArray smoothArray = GetSmoothArray();
            if (smoothArray != null)
            {
                smoothArray.PropertyChanged += OnSmoothArrayPropertyChanged;
                smoothArray.ChildChanged += smoothArray_ChildChanged;
            }
        }

        private void UnsubscribeEvents()
        {
            GcModel.SmoothArray smoothArray = GetSmoothArray();
            if (smoothArray != null)
            {
                smoothArray.PropertyChanged -= OnSmoothArrayPropertyChanged;
                smoothArray.ChildChanged -= smoothArray_ChildChanged;
            }
        }

        private void OnSmoothArrayPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("IsModified");
        }

        /// <summary>
        /// CSLA raises ChildChanged when a child object of the array changes, which can affect
        /// IsDirty. IsModified is therefore raised just as for direct property changes.
        /// </summary>
        private void smoothArray_ChildChanged(object sender, Csla.Core.ChildChangedEventArgs e)
        {
            OnPropertyChanged("IsModified");
        }

        /// <summary>
        /// Uses the same format as the peak array node: name Det A with Id 3 gives Det A(3), and an
        /// empty name gives Unnamed(3).
        /// </summary>
        private String GetNodeText(GcModel.AppDetector detector)
        {
            return String.Format("{0}({1})", String.IsNullOrEmpty(detector.Name) ? "Unnamed" : detector.Name, detector.Id);
        }

        /// <summary>
        /// Returns null when ObjectInfo is not a detector or the ancestor's ObjectInfo is not a
        /// Method. Otherwise it returns whatever SmoothArrayList.GetSmoothArray gives for the
        /// detector id.
        /// </summary>
        private GcModel.SmoothArray GetSmoothArray()
        {
            GcModel.AppDetector det = ObjectInfo as GcModel.AppDetector;

            if (det != null)
            {
                GcModel.Method method = GetAncestor(typeof(GcModel.Method)).ObjectInfo as GcModel.Method;
                if (method != null)
                {
                    return method.SmoothArrayList.GetSmoothArray(det.Id);
                }
            }
            return null;
        }
    }
}
