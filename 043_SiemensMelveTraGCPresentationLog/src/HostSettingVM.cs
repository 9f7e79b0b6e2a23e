/*
 * Backs the host setting editor as a master/detail view model over the host setting list of the
 * current analyzer. InitDgcv wraps that list in a fresh DataGridCollectionViewSource and rebuilds
 * the analyzer choices, and it runs on construction and again on every analyzer change. The add
 * and delete commands edit the analyzer's list directly, then move the collection view's current
 * item. Base-class callbacks re-raise the commands' can-execute state, rebuild the offered host
 * types, and recompute four visibility flags from the current item's Type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reactive.Subjects;
using System.Linq;
using System.Windows;
using CT = Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

using Microsoft.Practices.Composite.Presentation.Commands;

using Xceed.Wpf.DataGrid;


using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;

using HsType = Siemens.MelveTra.GC.PresentationLogic.UserControls.SystemHardwareIoTypeEnum;
using IoType = Siemens.MelveTra.GC.BusinessLogic.Interfaces.IoType;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// View Model to support the Host Setting View.
    /// </summary>
    public class HostSettingVM : GcMasterDetailVM<GcHostSetting>
    {
        /// <summary>
        /// Add new Host Setting.
        /// </summary>
        public DelegateCommand AddCommand { get; private set; }
        /// <summary>
        /// Delete selected Host Setting.
        /// </summary>
        public DelegateCommand DeleteCommand { get; private set; }

        /// <summary>
        /// Replaced as a whole by updateAnalyzerList rather than edited in place, so SetField can
        /// raise the change notification for the new list.
        /// </summary>
        private List<AnalyzerInfoPair> _analyzerList = new List<AnalyzerInfoPair>();
        
        private GcHostSettingList _hostsettingList;
        private bool _isAnalyzerVisible;
        private bool _isAddressVisible;
        private bool _isLoopAndUnitVisible;
        private bool _isScaleFactorVisible;
        private IList<HostType> _availableTypes;

        /// <summary>
        /// Sets up commands and call inherited functions.
        /// </summary>
        public HostSettingVM()
            : base()
        {
            // At construction CurrentAnalyzer may still be null, in which case the view gets no
            // source until OnAnalyzerChanged runs InitDgcv again.
            this.InitDgcv();

            this.AddCommand = 
                new DelegateCommand(
                    (x) =>
                    {
                        // Making the new item current selects it in the grid, so the user can edit
                        // it at once.
                        GcHostSetting addedHostSetting = this.CurrentAnalyzer.HostSettingList.AddItem();
                        this.CollectionView.MoveCurrentTo(addedHostSetting);
                    },
                    (x) =>
                    {
                        // The execute action dereferences CurrentAnalyzer, so Add is only enabled
                        // while an analyzer is chosen.
                        return this.CurrentAnalyzer != null;
                    }
                    );

            this.DeleteCommand = 
                new DelegateCommand(
                    (x) =>
                    {
                        // Copied to an array first because removing items from the list changes
                        // SelectedItems while the loop would still be enumerating it.
                        IEnumerable<object> toBeRemoved = SelectedItems.ToArray();
                        // The position is taken before removal and reused afterwards; for example,
                        // with the current item at 4 in five rows and two rows removed, 3 rows
                        // remain, 4 > 3, and the last row becomes current.
                        int posAfterRemoval = CollectionView.CurrentPosition;
                        foreach (var tb in toBeRemoved)
                        {
                            this.CurrentAnalyzer.HostSettingList.Remove(((GcHostSetting)tb));
                        }
                        // Counts by enumerating the view, so this reflects the rows left after the
                        // removals above.
                        if (posAfterRemoval > CollectionView.Cast<object>().Count())
                        {
                            CollectionView.MoveCurrentToLast();
                        }
                        else
                        {
                            CollectionView.MoveCurrentToPosition(posAfterRemoval);
                        }
                    },
                    (x) =>
                    {
                        // SelectedItems is tested for null before Count() is called on it; Delete
                        // needs an analyzer and at least one selected row.
                        return this.CurrentAnalyzer != null &&
                            SelectedItems != null &&
                            SelectedItems.Count() > 0;
                    }
                    );
        }
        
        private void updateAnalyzerList()
        {
            // Rebuilt from the current analyzer each time, so the list follows analyzer changes.
            this.AnalyzerList = AnalyzerInfoPair.BuildListWithAdditional(CurrentAnalyzer);
        }

        public void InitDgcv()
        {
            // A new source object is created on every call, so the grid is rebound to whichever
            // analyzer is current instead of keeping the previous analyzer's list; with no
            // analyzer the source stays unset.
            var hsDgcv = new DataGridCollectionViewSource();

            if (this.CurrentAnalyzer != null)
            {
                hsDgcv.Source = this.CurrentAnalyzer.HostSettingList;
            }

            base.InitDgcv(hsDgcv);

            updateAnalyzerList();
        }

        /// <summary>
        /// Select a new Analyzer/Unit for editing. Call inherited functions.
        /// </summary>
        protected override void OnAnalyzerChanged()
        {
            // The base handling runs first, then the grid view and analyzer list are rebuilt for
            // the new analyzer.
            base.OnAnalyzerChanged();
            // Rebuilding here keeps the grid in step when the analyzer is changed while the form
            // is already open.
            this.InitDgcv(); // moved it here because it was missing when (1) open host setting form (2) change analyzer via upper options bar 
            // Add depends on the current analyzer.
            if (AddCommand != null)
                AddCommand.RaiseCanExecuteChanged();
        }

        protected override void EvaluateSelectionChanged()
        {
            base.EvaluateSelectionChanged();
            // DeleteCommand is assigned only after the constructor's own InitDgcv call, so this
            // guard covers callbacks that arrive before it exists.
            if (DeleteCommand != null)
            {
                this.DeleteCommand.RaiseCanExecuteChanged();
            }
        }

        public GcHostSettingList HostSettingList
        {
            get { return _hostsettingList; }
            set
            {
                SetField(ref this._hostsettingList, value, "HostSettingList");
            }
        }


        #region List of all available analyzers


        /// <summary>
        /// Bound by the view as the selectable analyzers; the setter notifies through SetField only
        /// when a new list is assigned.
        /// </summary>
        public List<AnalyzerInfoPair> AnalyzerList
        {
            get { return this._analyzerList; }
            set
            {
                SetField(ref this._analyzerList, value, "AnalyzerList");
            }
        }

        #endregion

        #region View specific fields
        public bool IsAnalyzerVisible 
        {
            get
            {
                return _isAnalyzerVisible;
            }
            set
            {
                SetField(ref _isAnalyzerVisible, value, "IsAnalyzerVisible");
            }
        }

        public bool IsAddressVisible
        {
            get
            {
                return _isAddressVisible;
            }
            set
            {
                SetField(ref _isAddressVisible, value, "IsAddressVisible");
            }
        }

        public bool IsLoopAndUnitVisible
        {
            get
            {
                return _isLoopAndUnitVisible;
            }
            set
            {
                SetField(ref _isLoopAndUnitVisible, value, "IsLoopAndUnitVisible");
            }
        }

        public bool IsScaleFactorVisible
        {
            get
            {
                return _isScaleFactorVisible;
            }
            set
            {
                SetField(ref _isScaleFactorVisible, value, "IsScaleFactorVisible");
            }
        }
        #endregion

        /// <summary>
        /// React on a new source object by updating the view.
        /// </summary>
        protected override void EvaluateNewCollection()
        {
            base.EvaluateNewCollection();
            // The offered host types depend on the analyzer's capabilities, so they are recomputed
            // whenever a new collection arrives, before the analyzer list is refreshed.
            EvaluateAvailableTypes();
            updateAnalyzerList();
        }

        /// <summary>
        /// Handle properties of new / changed current item.
        /// </summary>
        /// <param name="argument">Details for updating.</param>
        protected override void EvaluateCurrentItem(EvaluateCurrentItemArgument argument)
        {
            // Visibility is recomputed only for a newly current item or a change of its Type;
            // edits to other properties leave the flags as they are.
            if (argument.IsNewCurrent)
            {
                EvaluateType();
            }
            else if (argument.PropertyName == "Type")
            {
                EvaluateType();
            }
        }

        private void EvaluateType()
        {
            // All four flags are cleared first, so flags from the previous item's type never carry
            // over, and a null current item leaves every optional field hidden.
            IsAnalyzerVisible = false;
            IsAddressVisible = false;
            IsLoopAndUnitVisible = false;
            IsScaleFactorVisible = false;

            GcHostSetting currentItem = this.Current;
            if (currentItem != null)
            {
                // Modbus and ModbusFreeform show both the analyzer and the address. ExternalResults
                // shows only the analyzer.
                if ((currentItem.Type == HostType.Modbus) ||
                    (currentItem.Type == HostType.ModbusFreeform) ||
                    (currentItem.Type == HostType.ExternalResults))
                {
                    // For example, Modbus ends with the analyzer and address flags set, while
                    // HCI_C04 sets the scale factor and loop-and-unit flags but not the analyzer
                    // flag.
                    IsAnalyzerVisible = true;
                }

                // HCI_ResultsOnly matches none of these groups, so it shows no optional
                // fields.
                if ((currentItem.Type == HostType.HCI_H) ||
                    (currentItem.Type == HostType.HCI_C04))
                {
                    IsScaleFactorVisible = true;
                }

                if ((currentItem.Type == HostType.Modbus) ||
                    (currentItem.Type == HostType.ModbusFreeform))
                {
                    IsAddressVisible = true;
                }

                // HCI_C01 and HCI_A show loop and unit without the scale factor, which only HCI_H
                // and HCI_C04 get.
                if ((currentItem.Type == HostType.HCI_C01) ||
                    (currentItem.Type == HostType.HCI_C04) ||
                    (currentItem.Type == HostType.HCI_H) ||
                    (currentItem.Type == HostType.HCI_A) ||
                    (currentItem.Type == HostType.HCI_A_CycleLengthAsLastResult))
                {
                    IsLoopAndUnitVisible = true;
                }
            }
        }

        /// <summary>
        /// React on analyzer capabilities by updating available host types.
        /// </summary>
        private void EvaluateAvailableTypes()
        {
            // A new list is built on each call and assigned whole, so AvailableTypes raises a
            // change notification instead of mutating a list the view already holds.
            var availableTypes = new List<HostType>();

            availableTypes.Add(HostType.HCI_C01);
            availableTypes.Add(HostType.HCI_C04);
            availableTypes.Add(HostType.HCI_H);
            availableTypes.Add(HostType.HCI_A);
            availableTypes.Add(HostType.HCI_ResultsOnly);
            availableTypes.Add(HostType.Modbus);
            availableTypes.Add(HostType.ModbusFreeform);
            availableTypes.Add(HostType.HCI_A_CycleLengthAsLastResult);

            WindowContext context = WindowContext.Instance;
            // The capability is read from WindowContext.Instance, not from this view model's
            // CurrentAnalyzer, and the null check keeps the Capabilities lookup from running
            // without an analyzer.
            if ((context.CurrentAnalyzer != null) && 
                (context.CurrentAnalyzer.Capabilities.Capabilities.SupportsHostTypeItemExternalResults))
            {
                // ExternalResults is offered only when the current analyzer supports external results.
                // Otherwise only the eight fixed types are offered.
                availableTypes.Add(HostType.ExternalResults);
            }
            // If the current item's Type is ExternalResults and the analyzer lacks the capability,
            // that value is not among the offered types.
            AvailableTypes = availableTypes;
        }

        public IList<HostType> AvailableTypes
        {
            get { return _availableTypes; }
            set
            {
                SetField(ref _availableTypes, value, "AvailableTypes");
            }
        }
    }


}
