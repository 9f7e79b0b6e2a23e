/*
 * Tree node for a method's SimDis setup. IsModified reflects the setup's dirty flag, and selecting
 * the node opens the SimDis view for the application and method. It subscribes to no change events
 * itself.
 */
using System;
using GcModel = Siemens.MelveTra.GC.GcModel;
using Common;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
    public class SimDisNodeVm : TreeNodeVm
    {
        #region Constructors

        public SimDisNodeVm(String name, Type objectType, Object objInfo, TreeNodeVm parent, bool lazyLoadChildren)
            : base(name, objectType, objInfo, parent, lazyLoadChildren)
        {
        }

        #endregion Constructors

        #region TreeNodeVm Members

        /// <summary>
        /// Here ObjectInfo itself is the Method, not the parent's ObjectInfo. The result is false
        /// when ObjectInfo is not a Method or the method has no SimDisSetup.
        /// </summary>
        public override bool IsModified
        {
            get
            {
                bool isModified = false;
                GcModel.Method method = ObjectInfo as GcModel.Method;

                if (method != null && method.SimDisSetup != null)
                {
                    isModified = method.SimDisSetup.IsDirty;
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

                // Selection does nothing when no SimDis service is available. Otherwise the method
                // is found through GetAncestor and its application id and method id pick the view.
                if (base.IsSelected)
                {
                    ISimDisService simDisService = ServiceManager.GetSimDisService();
                    if (simDisService != null)
                    {
                        IAppNavService appNavService = ServiceManager.GetAppNavService();

                        GcModel.Method method = (GcModel.Method)GetAncestor(typeof(GcModel.Method)).ObjectInfo;
                        simDisService.ShowSimDisView(appNavService.ContentRegionName, method.ApplicationId, method.Id);
                    }
                }
            }
        }

        /// <summary>
        /// Grandchildren are loaded only when lazyLoadChildren is explicitly false. On first load
        /// the child list is cleared before anything else.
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
        /// The id combines the SimDisSetup type with the application id and method id. It is
        /// computed on the first read while _path is empty and reused afterwards.
        /// </summary>
        public override string NodeId
        {
            get
            {
                if (String.IsNullOrEmpty(_path))
                {
                    GcModel.Method method = (GcModel.Method)GetAncestor(typeof(GcModel.Method)).ObjectInfo;
                    _path = UiCommon.UiNavigationHelper.GetUiNavigationId(typeof(GcModel.SimDisSetup), new Object[] { method.ApplicationId, method.Id });
                }
                return base.NodeId;
            }
        }

        #endregion TreeNodeVm Members
    }
}
