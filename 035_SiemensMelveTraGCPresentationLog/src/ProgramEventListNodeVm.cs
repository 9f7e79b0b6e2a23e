/*
 * Tree node for a method's program event list, placed under the method node. It listens for list
 * changes on the parent method's Cycle.ProgramEventList to refresh IsModified, which reads that
 * list's IsDirty flag. Selecting the node opens the program event list view for the application
 * and method. The listener added in the constructor is removed in Dispose through the same parent.
 */
using System;
using Common;
using System.ComponentModel;
using GcModel = Siemens.MelveTra.GC.GcModel;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
    public class ProgramEventListNodeVm : TreeNodeVm
    {
        #region Constructors

        public ProgramEventListNodeVm(String name, Type objType, Object objInfo, TreeNodeVm parent, bool lazyLoadChildren)
            : base(name, objType, objInfo, parent, lazyLoadChildren)
        {
            // The parent must hold a Method when the node is created, because the subscription
            // goes straight to its cycle's event list. Dispose reaches the same list through
            // Parent to detach.
            GcModel.Method method = parent.ObjectInfo as GcModel.Method;
            method.Cycle.ProgramEventList.ListChanged += OnEventListChanged;
        }

         #endregion Constructors
       #region TreeNodeVm Members

        /// <summary>
        /// Children are populated only when lazyLoadChildren is explicitly false. A null or true
        /// argument leaves an unloaded node with an emptied child list.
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
                Children.Clear();
                if (lazyLoadChildren == false)
                {
                    LoadGrandChildren();
                }
            }
        }

        /// <summary>
        /// Returns false when the parent holds no Method, and otherwise the event list's own
        /// IsDirty.
        /// </summary>
        public override bool IsModified
        {
            get
            {
                bool isModified = false;
                GcModel.Method method = ((TreeNodeVm)Parent).ObjectInfo as GcModel.Method;

                if (method != null)
                {
                    isModified = method.Cycle.ProgramEventList.IsDirty;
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

                // The method is found through GetAncestor, and the view opens only on selection,
                // not on deselection.
                if (base.IsSelected)
                {
                    ICycleEventsService cycleEventsService = ServiceManager.GetCycleEventsService();
                    IAppNavService appNavService = ServiceManager.GetAppNavService();

                    GcModel.Method method = (GcModel.Method)GetAncestor(typeof(GcModel.Method)).ObjectInfo;
                    cycleEventsService.ShowProgramEventListView(appNavService.ContentRegionName, method.ApplicationId, method.Id);
                }
            }
        }

        /// <summary>
        /// The id is built from the ProgramEventList type with the application id and method id. It
        /// is cached in _path on the first read, and later reads are served by base.NodeId.
        /// </summary>
        public override string NodeId
        {
            get
            {
                if (String.IsNullOrEmpty(_path))
                {
                    GcModel.Method method = (GcModel.Method)GetAncestor(typeof(GcModel.Method)).ObjectInfo;
                    _path = UiCommon.UiNavigationHelper.GetUiNavigationId(typeof(GcModel.ProgramEventList), new Object[] { method.ApplicationId, method.Id });
                }
                return base.NodeId;
            }
        }

        #endregion TreeNodeVm Members

       /// <summary>
       /// Detaching happens before base disposal, while Parent still gives access to the same event
       /// list.
       /// </summary>
       protected override void Dispose(bool disposing)
       {
           GcModel.Method method = ((TreeNodeVm)Parent).ObjectInfo as GcModel.Method;
           method.Cycle.ProgramEventList.ListChanged -= OnEventListChanged;
           base.Dispose(disposing);
        }

        /// <summary>
        /// Any structural or item change raises IsModified so that bound views re-read the dirty
        /// flag. Other ListChanged types are ignored.
        /// </summary>
        private void OnEventListChanged(Object sender, ListChangedEventArgs e)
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
    }
}
