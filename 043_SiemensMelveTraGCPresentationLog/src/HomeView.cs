/*
 * Serves as the home screen entry for navigation. Init deactivates every view in "ContentRegion",
 * then adds and activates the single HomeScreenView created with this object on the first call, or
 * re-activates it on later calls, so the region ends up showing only the home screen. Most
 * navigation members return fixed values: no nodes, no path, no navigation bar and the
 * user-handled view type, while ActivateCommand only writes a trace entry.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Regions;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Unity;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class HomeView : INavigationView
    {
        private DelegateCommand<object> activate;
        /// <summary>
        /// One instance per HomeView, reused across Init calls so the region never holds two
        /// copies.
        /// </summary>
        private HomeScreenView view = new HomeScreenView();
        public HomeView()
        {
            activate = new DelegateCommand<object>(Activate);
        }

        private void Activate(object o)
        {
            OBJECT.CS3Trace(this).Info();
        }

        public ICommand ActivateCommand
        {
            get { return this.activate; }
        }

        public object CommandParameter
        {
            get { return null; }
        }

        /// <summary>
        /// The setter discards its value, so the path always reads as empty.
        /// </summary>
        public string CurrentLogicalPath { get { return string.Empty; } set { } }

        public ICommand DeactivateCommand
        {
            get { return null; }
        }

        public void StoreCurrentPath(ITreeNodeVm step)
        {
        }

        public void SelectNode(ITreeNodeVm node)
        {
        }

        public bool ShowNavigationBar
        {
            get { return false; }
        }

        public void Init()
        {
            IRegionManager regionManager = UnityProvider.Container.Resolve<IRegionManager>();
            IRegion region = regionManager.Regions["ContentRegion"];
            // All views are deactivated first, including the home screen itself, which is
            // re-activated below.
            foreach (object viewObject in region.Views)
            {
                region.Deactivate(viewObject);
            }
            // Matched with Equals against the held instance, which decides between adding it and
            // only activating it.
            object view = (from object viewObject in region.Views where viewObject.Equals(this.view) select viewObject).FirstOrDefault();
            if (view == null)
            {
                region.Add(this.view);
                region.Activate(this.view);
            }
            else
            {
                region.Activate(view);
            }
        }

        public int Id
        {
            get { return 4711; }
        }

        public string Caption
        {
            get { return "HomeView"; }
        }

        public NavigationViewType ViewType
        {
            get { return NavigationViewType.UserHandledView; }
        }

        public void ForceCurrentLogicalPathChanged()
        {
        }

        public ITreeNodeVm FindNode(string path)
        {
            return null;
        }

        public void ResetCurrentPath()
        {
        }

        public KnownViewTypes GetViewCategory()
        {
            return KnownViewTypes.NONE;
        }


        public string CurrentNodeId
        {
            get { return null; }
        }

        public string GetFirstNodeId()
        {
            return null;
        }
    }
}
