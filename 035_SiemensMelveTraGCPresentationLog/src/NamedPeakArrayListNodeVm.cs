/*
 * Represents the peak lists of a Method in the tree, with one child node for each detector of the
 * application that owns the method. It watches ListChanged on the method's NamedPeakArrayList and
 * raises IsModified when that list changes. Selecting the node asks the peak service to show every
 * peak list of the method in the content region. Dispose removes the ListChanged subscription.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Common;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
    // '14-02-02 Added Peak list Node VM.
    public class NamedPeakArrayListNodeVm : TreeNodeVm
    {
        public NamedPeakArrayListNodeVm(string name, Type objectType, object objInfo, TreeNodeVm parent, bool lazyLoadChildren) 
            : base(name, objectType, objInfo, parent, lazyLoadChildren)
        {
            Method method = ObjectInfo as Method;
            // ObjectInfo must be the Method, not the peak list, because the subscription and the
            // IsModified check both go through method.NamedPeakArrayList.
            method.NamedPeakArrayList.ListChanged += NamedPeakArrayList_ListChanged;
        }

        public override void LoadChildren(bool? lazyLoadChildren)
        {
            if (IsLoaded)
            {
                if (lazyLoadChildren != true && lazyLoadChildren != null)
                    LoadGrandChildren();
                return;
            }

            Children.Clear();

            // Unlike the parent node, null does not mean lazy here. Only true makes the detector
            // children lazy, and null leaves them eager without loading grandchildren.
            bool lazyLoad = (lazyLoadChildren == true);
            GcApplication app = AnalyzerContext.GetParentApplication(ObjectInfo);

            // There is one child per detector: an application with two detectors gives two
            // children, and one with none gives no children.
            foreach (AppDetector detector in app.DetectorList)
            {
                string text = string.Empty;
                // Each child starts with empty text and gets the detector, not the Method, as its
                // object.
                Children.Add(new NamedPeakArrayNodeVm(text, typeof(NamedPeakArray), detector, this, lazyLoad));
                 
            }

            //if laziness of loading children was disabled, load grand children now
            if (lazyLoadChildren != true && lazyLoadChildren != null)
                LoadGrandChildren();
        }

        public override bool IsModified
        {
            get
            {
                bool isModified = false;
                Method method = ObjectInfo as Method;
                if (method != null)
                    isModified = method.NamedPeakArrayList.IsDirty;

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
                // The value is re-read after it is set, so the peak list view opens only on
                // selection and nothing happens on deselection.
                if (base.IsSelected)
                {
                     IPeakService peakService = ServiceManager.GetPeakService();
                     IAppNavService appNavService = ServiceManager.GetAppNavService();
                     Method method = (Method)ObjectInfo;
                     peakService.ShowAllPeakListView(appNavService.ContentRegionName, method.ApplicationId, method.Id);                     
                } 
            }
        }

        public override string NodeId
        {
            get
            {
                if (string.IsNullOrEmpty(_path))
                {
                    // The Method is taken from the ancestor Method node, and the id is keyed by
                    // the NamedPeakArray type with the application and method ids.
                    Method method = (Method)GetAncestor(typeof(Method)).ObjectInfo;
                    _path = UiCommon.UiNavigationHelper.GetUiNavigationId(typeof(NamedPeakArray), method.ApplicationId, method.Id);
                }

                return base.NodeId;
            }
        }

        protected override void Dispose(bool disposing)
        {
            Method method = ObjectInfo as Method;
            method.NamedPeakArrayList.ListChanged -= NamedPeakArrayList_ListChanged;
            base.Dispose(disposing);
        }

        private void NamedPeakArrayList_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Every change that adds, removes, moves, changes or resets items may change the dirty
            // state, so IsModified is re-raised. Property-descriptor changes are ignored.
            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemDeleted:
                case ListChangedType.ItemMoved:
                case ListChangedType.ItemChanged:
                    OnPropertyChanged("IsModified");
                    break;
                default:
                    break;
            }
        }
    }
}
