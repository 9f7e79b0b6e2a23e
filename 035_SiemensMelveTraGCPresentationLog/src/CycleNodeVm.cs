/*
 * Builds the tree node for a method's cycle and keeps its modified flag current. The node casts
 * its ObjectInfo to Method, listens to the cycle's property changes and to its program event list,
 * and re-raises both as IsModified notifications. Dispose removes those handlers again.
 * LoadChildren creates the event-list child nodes from the parent application's controllers.
 * Selecting the node opens the cycle event list view in the navigation content region.
 * OnSaveAsBinaryFile writes the cycle to a user-chosen file.
 */
using Common;
using Siemens.MelveTra.GC.GcModel;
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.IO;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
    /// <summary>
    /// View model class for UI control 'CycleTreeView'.
    /// </summary>
    public class CycleNodeVm : TreeNodeVm
    {
        /// <summary>
        /// Instantiates a new instance of view model class to support mvvm pattern and data binding in WPF. 
        /// Sets the data context of the UI control 'CycleTreeView'.
        /// </summary>
        /// <param name="name">Name of the selected configuration.</param>
        public CycleNodeVm(string name, Type objectType, object objInfo, TreeNodeVm parent, bool lazyLoadChildren)
            : base(name, objectType, objInfo, parent, lazyLoadChildren)
        {
            // ObjectInfo must be a Method with a Cycle here. The handlers added below keep this
            // node reachable from the cycle until Dispose removes them.
            var method = this.ObjectInfo as Method;
            method.Cycle.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnCyclePropertyChanged);
            method.Cycle.ProgramEventList.ListChanged += ProgramEventList_ListChanged;
        }

        #region ICONTROLLER INTERFACE IMPLEMENTATION

        public override void LoadChildren(bool? lazyLoadChildren)
        {
            // Once the children exist they are not rebuilt. Only an explicit false asks for the
            // grandchildren; null and true leave the tree as it is.
            if (IsLoaded)
            {
                if (!lazyLoadChildren.GetValueOrDefault() && lazyLoadChildren != null)
                {
                    this.LoadGrandChildren();
                }

                return;
            }

            Children.Clear();
            // Children load their own children lazily only when the argument is explicitly true;
            // null gives false here.
            var parentLazyLoadChildren = lazyLoadChildren.GetValueOrDefault() && lazyLoadChildren != null;

            var app = AnalyzerContext.GetParentApplication(this.ObjectInfo);

            // Children are added in a fixed order: Detector, one node per temperature controller,
            // one per pressure controller, then Valve & DO and Program.
            Children.Add(new DetectorEventListNodeVm("Detector", typeof(DetectorEventList), 
                this.ObjectInfo, this, parentLazyLoadChildren));

            foreach (var temp in app.TemperatureControllerList)
            {
                // For example, an unnamed controller with Id 2 gives "Temperature (Unnamed, 2)".
                var name = string.Format("Temperature ({0}, {1})",
                    string.IsNullOrEmpty(temp.Name) ? "Unnamed" : temp.Name,
                    temp.Id);

                // The controller Id, not the method, is passed as this child's object info.
                Children.Add(new TempPressEventListNodeVm(name, typeof(TempPressEvent), temp.Id, 
                    this, parentLazyLoadChildren));
            }

            foreach (var press in app.PressureControllerList)
            {
                var name = string.Format("Pressure ({0}, {1})",
                    string.IsNullOrEmpty(press.Name) ? "Unnamed" : press.Name,
                    press.Id);

                Children.Add(new TempPressEventListNodeVm(name, typeof(TempPressEvent), press.Id,
                    this, parentLazyLoadChildren));
            }

            Children.Add(new DoEventListNodeVm("Valve & DO", typeof(DoEventList), 
                this.ObjectInfo, this, parentLazyLoadChildren));

            Children.Add(new ProgramEventListNodeVm("Program", typeof(ProgramEventList),
                this.ObjectInfo, this, parentLazyLoadChildren));

            // An explicit false loads the whole subtree now instead of waiting for expansion.
            if (!lazyLoadChildren.GetValueOrDefault() && lazyLoadChildren != null)
            {
                this.LoadGrandChildren();
            }
        }
        #endregion

        public override bool IsModified
        {
            get
            {
                bool isModified = false;
                Method method = this.ObjectInfo as Method;
                if (method != null)
                {
                    // Reflects only the cycle's dirty flag; returns false if ObjectInfo is not a
                    // Method.
                    isModified = method.Cycle.IsDirty;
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

                // Acts only on selection, not deselection, and opens the cycle event list for the
                // ancestor method in the shared content region.
                if (base.IsSelected)
                {
                    ICycleEventsService svc = ServiceManager.GetCycleEventsService();
                    var navService = ServiceManager.GetAppNavService();
                    var method = (Method)(GetAncestor(typeof(Method)).ObjectInfo);
                    svc.ShowCycleEventListView(navService.ContentRegionName, method.ApplicationId, method.Id);
                }
            }
        }

        /// <summary>
        /// Gets node id which uniquely identifies itself.
        /// </summary>
        public override string NodeId
        {
            get 
            {
                // The id is built once and cached in _path; later reads reuse it.
                if (string.IsNullOrEmpty(_path))
                {
                    Method method = (Method)(GetAncestor(typeof(Method)).ObjectInfo);
                    this._path = UiCommon.UiNavigationHelper.GetUiNavigationId(
                        typeof(Cycle), method.ApplicationId, method.Id);
                }

                return base.NodeId;
            }
        }

        protected override void Dispose(bool disposing)
        {
            var method = this.ObjectInfo as Method;
            // A newly created delegate for the same instance method compares equal, so this
            // removes the handler added in the constructor.
            method.Cycle.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnCyclePropertyChanged);
            method.Cycle.ProgramEventList.ListChanged -= ProgramEventList_ListChanged;
            base.Dispose(disposing);
        }

        private void OnCyclePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged("IsModified");
        }

        private void ProgramEventList_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            // Structural and item changes all count as a possible modification; other change
            // types, such as property descriptor changes, are ignored.
            switch(e.ListChangedType) 
            {
                case System.ComponentModel.ListChangedType.Reset:
                case System.ComponentModel.ListChangedType.ItemAdded:
                case System.ComponentModel.ListChangedType.ItemDeleted:
                case System.ComponentModel.ListChangedType.ItemMoved:
                case System.ComponentModel.ListChangedType.ItemChanged:
                    OnPropertyChanged("IsModified");
                    break;
                default:
                    break;
            }
        }

        private void OnSaveAsBinaryFile(object sender, RoutedEventArgs e)
        {
            // The sender must be a MenuItem whose DataContext is a tree node wrapping a Method.
            var node = (sender as MenuItem).DataContext as TreeNodeVm;

            var met = (Method)node.ObjectInfo;
            var app = AnalyzerContext.GetParentApplication(met);

            // For application 3 and method 7 the suggested name is "bin_cyc_app_3_met_7.bin".
            var fileName = string.Format("bin_cyc_app_{0}_met_{1}.bin", app.Id, met.Id);

            SaveFileDialog fileChooser = new SaveFileDialog();
            fileChooser.Title = "Save As Binary File";
            fileChooser.FileName = fileName;
            fileChooser.DefaultExt = "bin";
            fileChooser.Filter = string.Format("{0} (*.bin)|*.bin|{1} (*.*)|*.*", 
                MessageBuilder.BuildMessage("steFilter_FileSelectBox_BinFile", "Bin File"),
                MessageBuilder.BuildMessage("steFilter_FileSelectBox_AllFile", "All Files"));
            fileChooser.ValidateNames = true;
            fileChooser.OverwritePrompt = true;

            // ShowDialog returns null or false when the user cancels, so nothing is written then.
            bool? response = fileChooser.ShowDialog();
            if (response == true)
            {
                // FileMode.Create truncates an existing file; OverwritePrompt has already asked
                // the user to confirm.
                using (var fs = new FileStream(fileChooser.FileName, FileMode.Create))
                {
                    using (var writer = new BinaryWriter(fs))
                    {
                        // The analyzer version is passed so the cycle can write its binary form
                        // for that version.
                        var version = MathEx.RoundToFloat(AnalyzerContext.Analyzer.Version);
                        met.Cycle.WriteBinary(writer, version);
                    }
                }
            }
        }
    }
}
