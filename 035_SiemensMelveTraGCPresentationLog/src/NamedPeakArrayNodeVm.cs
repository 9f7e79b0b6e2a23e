/*
 * Represents one application detector as a tree node under a method, standing for that detector's
 * named peak array. The node's text comes from the detector's name and id. Its IsModified flag is
 * read from the peak array in the parent method whose DetectorId matches the detector. Change
 * notifications from the detector, the matching peak array and its peak list, and an aggregated
 * NamedPeakArray event are all turned into PropertyChanged for Name or IsModified. Selecting the
 * node opens either a chromatogram view or the detector peak list view, and the subscriptions made
 * in the constructor are removed in Dispose.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.ComponentModel;
using System.Reflection;

using Common;
using Microsoft.Practices.Composite.Events;
using Siemens.MelveTra.GC.ModelInterop;
using GcModel = Siemens.MelveTra.GC.GcModel;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
    public class NamedPeakArrayNodeVm : TreeNodeVm, ITrainDependentTreeNode
    {
        private static ContextMenu s_ContextMenu;
        private static int s_DefaultContextMenuIndex;

        #region Constructors
        public NamedPeakArrayNodeVm(String name, Type objectType, Object objInfo, TreeNodeVm parent, bool lazyLoadChildren)
            : base(name, objectType, objInfo, parent, lazyLoadChildren)
        {
            GcModel.AppDetector det = ObjectInfo as GcModel.AppDetector;
            Text = GetNodeText(det);
            // Subscribing and unsubscribing each look up the peak array by detector id at the time
            // they run, so the parent must already hold a Method here.
            SubscribeEvents();

            ExpertApplicationView.UpdateVisibilityOfNode(this);
        }

        #endregion Constructors
        #region ITreeNode Members

        /// <summary>
        /// Children are loaded eagerly only when lazyLoadChildren is explicitly false. A null or
        /// true argument does nothing on a loaded node and only empties Children on an unloaded
        /// one, so LoadChildren(null) on a fresh node leaves it with no children.
        /// </summary>
        public override void LoadChildren(Nullable<bool> lazyLoadChildren)
        {
            if (IsLoaded)
            {
                if (lazyLoadChildren == false)
                {
                    LoadGrandChildren();
                }
            }
            else
            {
                // The unloaded path drops whatever children the node already holds before any
                // grandchildren are loaded.
                Children.Clear();
                if (lazyLoadChildren == false)
                {
                    LoadGrandChildren();
                }
            }
        }

        #endregion ITreeNode Members

        #region TreeNodeVm Members

        /// <summary>
        /// Searches the parent method's NamedPeakArrayList for the first array whose DetectorId
        /// equals this detector's Id and returns its IsDirty. For detector Id 2, with arrays for
        /// detectors 1 and 2, it reads the second array's flag. The result is false when the parent
        /// is not a Method, ObjectInfo is not a detector, or no array matches.
        /// </summary>
        public override bool IsModified
        {
            get
            {
                bool isModified = false;
                GcModel.Method method = ((TreeNodeVm)Parent).ObjectInfo as GcModel.Method;
                GcModel.AppDetector det = ObjectInfo as GcModel.AppDetector;

                if ((method != null) && (det != null))
                {
                    
                    GcModel.NamedPeakArray peakArray = method.NamedPeakArrayList.FirstOrDefault(p => p.DetectorId == det.Id);
                    if (peakArray != null)
                    {
                        isModified = peakArray.IsDirty;
                    }
                }
                return isModified;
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

                // Only selection opens a view; deselection just updates the base flag.
                if (base.IsSelected)
                {
                    IPeakService peakService = ServiceManager.GetPeakService();
                    IAppNavService appNavService = ServiceManager.GetAppNavService();

                    // Unlike IsModified, the method is reached through GetAncestor here, not
                    // through the direct parent.
                    GcModel.Method method = (GcModel.Method)GetAncestor(typeof(GcModel.Method)).ObjectInfo;
                    GcModel.AppDetector det = (GcModel.AppDetector)ObjectInfo;

                    // With a NodeArgument, the chromatogram view is opened at the zoom and
                    // retention time it carries. Otherwise the plain peak list view for this
                    // method and detector is shown.
                    if (NodeArgument != null)
                    {
                        IPeakViewNavigationData navData = NodeArgument as IPeakViewNavigationData;
                        peakService.ShowChromatogramView(appNavService.ContentRegionName, method.ApplicationId, method.Id, det.Id, navData.Zoom, navData.RetentionTimeS);
                    }
                    else
                    {
                        peakService.ShowDetectorPeakListView(appNavService.ContentRegionName, method.ApplicationId, method.Id, det.Id);
                    }
                }
            }
        }

        /// <summary>
        /// The navigation id is built from the NamedPeakArray type plus the application id, method
        /// id and detector id. It is computed only while _path is empty, cached there, and later
        /// reads go straight to base.NodeId.
        /// </summary>
        public override string NodeId
        {
            get
            {
                if (String.IsNullOrEmpty(_path))
                {
                    GcModel.Method method = (GcModel.Method)GetAncestor(typeof(GcModel.Method)).ObjectInfo;
                    GcModel.AppDetector det = (GcModel.AppDetector)ObjectInfo;
                    _path = UiCommon.UiNavigationHelper.GetUiNavigationId(typeof(GcModel.NamedPeakArray), new Object[] { method.ApplicationId, method.Id, det.Id });
                }
                return base.NodeId;
            }
        }

        #endregion TreeNodeVm Members

        /// <summary>
        /// Unsubscribes before base disposal so the detector, the peak array and the event
        /// aggregator stop calling back into this node.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            UnsubscribeEvents();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only a Name change matters: it reformats Text and raises Name. Other detector properties
        /// are ignored.
        /// </summary>
        private void detector_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Name":
                    {
                        Text = GetNodeText(sender as GcModel.AppDetector);
                        OnPropertyChanged("Name");
                        break;
                    }
            }
        }

        /// <summary>
        /// Handles the peak list's own ListChanged. Structural and item changes raise IsModified,
        /// while other change types, such as property-descriptor changes, are ignored.
        /// </summary>
        private void OnPeakListChanged(Object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemDeleted:
                case ListChangedType.ItemMoved:
                case ListChangedType.ItemChanged:
                    OnPropertyChanged("IsModified");
                    break;
            }
        }
        /// <summary>
        /// Any property change on the peak array may alter IsDirty, so IsModified is raised
        /// whatever the property name.
        /// </summary>
        private void OnPeakArrayPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("IsModified");
        }
        /// <summary>
        /// The aggregator subscription has no filter, so this handler raises IsModified only when
        /// the event's DetectorId matches this node's detector.
        /// </summary>
        private void OnPeakListChanged(EventParameters<GcModel.NamedPeakArray> e)
        {
            GcModel.AppDetector det = ObjectInfo as GcModel.AppDetector;

            if (det != null && det.Id == e.EventInfo.DetectorId)
            {
                OnPropertyChanged("IsModified");
            }
        }

        /// <summary>
        /// Produces the name followed by the id in parentheses, with Unnamed for a null or empty
        /// name. Name Det A with Id 3 gives Det A(3), and an empty name with Id 3 gives Unnamed(3).
        /// </summary>
        private String GetNodeText(GcModel.AppDetector detector)
        {
            return String.Format("{0}({1})", String.IsNullOrEmpty(detector.Name) ? "Unnamed" : detector.Name, detector.Id);
        }

        /// <summary>
        /// Hooks the detector first, then the list and property events of the first matching peak
        /// array if one exists, then the aggregated event. A peak array that appears later for this
        /// detector is reached only through the aggregated event.
        /// </summary>
        private void SubscribeEvents()
        {
            GcModel.AppDetector det = ObjectInfo as GcModel.AppDetector;
            det.PropertyChanged += detector_PropertyChanged;

            GcModel.Method method = ((TreeNodeVm)Parent).ObjectInfo as GcModel.Method;
            GcModel.NamedPeakArray peakArray = method.NamedPeakArrayList.FirstOrDefault(p => p.DetectorId == det.Id);
            if (null != peakArray)
            {
                peakArray.NamedPeakList.ListChanged += OnPeakListChanged;
                peakArray.PropertyChanged += OnPeakArrayPropertyChanged;
            }

            IEventAggregator eventService = ServiceManager.EventService;
            eventService.GetEvent<GenericEvent<GcModel.NamedPeakArray>>().
                         Subscribe(OnPeakListChanged);
        }

        /// <summary>
        /// Mirrors SubscribeEvents. The peak array is looked up again rather than remembered, so it
        /// detaches from whichever array matches the detector at disposal time.
        /// </summary>
        private void UnsubscribeEvents()
        {
            GcModel.AppDetector det = ObjectInfo as GcModel.AppDetector;
            det.PropertyChanged -= detector_PropertyChanged;

            GcModel.Method method = ((TreeNodeVm)Parent).ObjectInfo as GcModel.Method;
            GcModel.NamedPeakArray peakArray = method.NamedPeakArrayList.FirstOrDefault(p => p.DetectorId == det.Id);
            if (null != peakArray)
            {
                peakArray.NamedPeakList.ListChanged -= OnPeakListChanged;
                peakArray.PropertyChanged -= OnPeakArrayPropertyChanged;
            }

            IEventAggregator eventService = ServiceManager.EventService;
            eventService.GetEvent<GenericEvent<GcModel.NamedPeakArray>>().
                         Unsubscribe(OnPeakListChanged);
        }
        #region ITrainDependentNode Members

        /// <summary>
        /// Train membership is decided by the detector. When ObjectInfo is not a detector, the node
        /// is never reported as a train element.
        /// </summary>
        public bool IsTrainElement(int trainId)
        {
            bool training = false;
            GcModel.AppDetector det = ObjectInfo as GcModel.AppDetector;
            if (det != null)
            {
                training = det.IsElementOfTrain(trainId);
            }
            return training;
        }

        #endregion
    }
}
