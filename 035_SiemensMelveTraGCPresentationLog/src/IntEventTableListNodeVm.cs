using System;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using UiCommon;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
    /// <summary>
    /// Represents corresponding node in a tree of analysis method config.
    /// </summary>
    public class IntEventTableListNodeVm : TreeNodeVm
    {
        /// <summary>
        /// Initializes a new instance of the IntEventTableListNodeVm class.
        /// </summary>
        /// <param name="name">Object node name.</param>
        /// <param name="objectType">Object node type.</param>
        /// <param name="objInfo">Object node info.</param>
        /// <param name="parent">Parent node.</param>
        /// <param name="lazyLoadChildren">Specify wether to lazyload or directly load child nodes.</param>
        public IntEventTableListNodeVm(string name, Type objectType, object objInfo, TreeNodeVm parent, bool lazyLoadChildren)
            : base(name, objectType, objInfo, parent, lazyLoadChildren)
        {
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

            // Expand this node.
            bool doLazyLoad = lazyLoadChildren != null && lazyLoadChildren.Value;

            // Create child nodes.
            var app = AnalyzerContext.GetParentApplication(ObjectInfo);

            // One child per detector of the owning application; an empty detector list gives no
            // children.
            foreach (var det in app.DetectorList)
            {
                string text = string.Empty;
                // The empty text is passed as given to the child's constructor.
                Children.Add(new IntEventTableNodeVm(text, typeof(IntEventTable), det, this, doLazyLoad));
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

                // This node's own ObjectInfo must be the Method; otherwise it reports not
                // modified.
                if (method != null)
                {
                    modified = method.IntEventTableList.IsDirty;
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
                // Built once and cached in _path, keyed by application and method id.
                if (string.IsNullOrEmpty(_path))
                {
                    Method method = (Method)GetAncestor(typeof(Method)).ObjectInfo;
                    _path = UiNavigationHelper.GetUiNavigationId(typeof(IntEventTableList), method.ApplicationId, method.Id);
                }

                return base.NodeId;
            }
        }

        #endregion
    }
}
