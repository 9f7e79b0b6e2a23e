/*
 * Is the view model for the limits page: it lists the application's limits, shows the limited
 * items (users) of the selected limit, and switches between an analog and a digital detail panel.
 * Selecting a limit runs EvaluateCurrentItem, which rebuilds the filtered users view and picks the
 * panel from the users' types. The commands add or delete limits and add or remove limited items,
 * changing CurrentApplication.LimitList and LimitedItemList in place and then calling
 * RefreshLimitedItems so the users grid and the command states follow. An application change
 * rebuilds the master view through InitDgcv.
 */
using Microsoft.Practices.Composite;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;

using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Xceed.Wpf.DataGrid;
using System.Windows;
using Xceed.Wpf.DataGrid.Views;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{

    /// <summary>
    /// Result of EvaluateLimitUsers; Indifferent covers no users, mixed users and users of any type
    /// not listed there.
    /// </summary>
    enum EvaluateLimitUsersResult { AllDigital, AllAnalog, Indifferent }

    class LimitsVM : GcMasterDetailVM<GcLimit>
    {

        public DelegateCommand AddAnalogLimitCommand { get; private set; }
        public DelegateCommand ToggleLimitViewCommand { get; private set; }
        public DelegateCommand DeleteLimitCommand { get; private set; }


        public DelegateCommand AddLimitReferenceCommand { get; private set; }
        public DelegateCommand DeleteLimitReferenceCommand { get; private set; }

        #region construction stuff

        public LimitsVM() 
        {

            ShowAnalogLimit();

            // The new id is the larger of 901 and one more than the highest existing id: ids {5,
            // 950} give 951 and "Limit-951", ids {3, 12} give 901, and an empty list gives 901.
            AddAnalogLimitCommand = new DelegateCommand(
                (x) =>
                {

                    int analogLimitIdBase = 901;
                    // Max throws on an empty sequence, so the count check is needed before taking
                    // it.
                    if (CurrentApplication.LimitList.Count > 0)
                    {
                       int maxId = CurrentApplication.LimitList.Max(p => p.Id);
                       if (maxId >= analogLimitIdBase) analogLimitIdBase = maxId + 1;
                    }

                    GcLimit newLimit = GcLimit.CreateLimit(CurrentAnalyzer, analogLimitIdBase, "Limit-" + analogLimitIdBase.ToString());

                    CurrentApplication.LimitList.Add(newLimit);
                
                    // The view's current item and SelectedItem are both moved to the new limit, so
                    // the list and the detail area show it.
                    CollectionView.MoveCurrentTo(newLimit);
                    SelectedItem = newLimit;


                },
                (x) =>
                {
                    return  (CurrentAnalyzer != null && CurrentApplication != null);
                }
            );

            ToggleLimitViewCommand = new DelegateCommand(
                (x) => { ToggleLimitView(); },
                (x) => { return true; }
            );


            // If the current limit has users, the user must confirm; on OK each referencing item
            // is removed from the application's LimitedItemList before the limit itself goes, and
            // on Cancel nothing changes.
            DeleteLimitCommand = new DelegateCommand(
                (x) => {

                    if (Current == null) return;
                    if (Current.UsedBy.Count > 0)
                    {
                        StringBuilder sb = new StringBuilder();
                        foreach (GcLimitedItem item in Current.UsedBy)
                        {
                            sb.AppendFormat("   {0} - {1}", item.Type, item.Name);
                            sb.AppendLine();
                        }
                        sb.AppendLine();
                        sb.AppendLine("OK – Delete and remove references");
                        sb.AppendLine("Cancel – Don’t delete");

                        MessageBoxResult res = MessageDialog.Show(MessageDialog.MessageDialogType.OkCancel, "This limit is referred by one or more objects:", sb.ToString());
                        if (res == MessageBoxResult.OK)
                        {
                            GcLimitedItemList ll = CurrentApplication.LimitedItemList;
                            foreach (GcLimitedItem item in Current.UsedBy)
                            {
                                ll.RemoveItem(item);
                            }
                            RefreshLimitedItems();
                        }
                        else
                        {
                            return;
                        }
                    }
                    // The limit is kept before the view moves on, so the following item can be
                    // selected after removal; if the deleted limit was last, MoveCurrentToNext
                    // leaves CurrentItem null and the selection is cleared.
                    GcLimit cur = Current;
                    CollectionView.MoveCurrentToNext();
                    object next = CollectionView.CurrentItem;
                    CurrentApplication.LimitList.Remove(cur);
                    SelectedItem = next;
                    Current = next as GcLimit;
                },
                (x) => {
                    // Enabled only while a limit is current and its NumberOfReferences is zero;
                    // RefreshLimitedItems and EvaluateSelectionChanged re-raise this check.
                    return  (Current != null && Current.NumberOfReferences == 0);
                }
                );

            // Shows the add dialog modally over the shell for the current limit; a non-null Result
            // counts as confirmed and is appended to LimitedItemList, which is skipped if that
            // list is null.
            AddLimitReferenceCommand = new DelegateCommand(
                (x) => {
                    AddLimitedItemDialog dialog = new AddLimitedItemDialog();
                    dialog.Appliction = CurrentApplication;
                    dialog.Limit = Current;
                    
                    dialog.ShowDialog(WindowContextHelper.GetShell());
                    if (dialog.Result != null)
                    {
                        GcLimitedItemList li = CurrentApplication.LimitedItemList;
                        if (li != null) li.Add(dialog.Result);
                        RefreshLimitedItems();

                    }

                },
                (x) =>
                {                    
                    return (CurrentAnalyzer != null&& CurrentApplication != null && Current != null);
                } 
            );

            DeleteLimitReferenceCommand = new DelegateCommand(
                (x) =>
                {
                    if (CurrentAnalyzer != null && CurrentApplication != null && SelectedLimitedItems != null && SelectedLimitedItems.Count() > 0)
                    {
                        GcLimitedItemList li = CurrentApplication.LimitedItemList;

                        foreach (object o in SelectedLimitedItems)
                        {
                            GcLimitedItem item = (GcLimitedItem)o;
                            // Rows are matched by equal limit and limited object rather than by
                            // reference, and only the first match in the list is removed for each
                            // selected row.
                            GcLimitedItem toRemove = li.FirstOrDefault(p => p.Limit.Equals(item.Limit) && p.LimitedObject.Equals(item.LimitedObject));
                            li.RemoveItem(toRemove);
                        }
                        RefreshLimitedItems();

                    }

                },
                (x) =>
                {
                    return (CurrentAnalyzer != null && CurrentApplication != null && SelectedLimitedItems != null && SelectedLimitedItems.Count() > 0);
                }
            );




            // Called last in the constructor so that the commands exist by then; InitDgcv resets
            // Current, which may lead to EvaluateCurrentItem using them.
            InitDgcv();



        }

        /// <summary>
        /// This method and ShowDigitalLimit each leave exactly one of the two detail panels
        /// visible.
        /// </summary>
        private void ShowAnalogLimit()
        {

            IsDigitalVisisble = Visibility.Collapsed;
            IsAnalogVisisble = Visibility.Visible;
        }

        private void ShowDigitalLimit()
        {

            IsAnalogVisisble = Visibility.Collapsed;
            IsDigitalVisisble = Visibility.Visible;
        }

        /// <summary>
        /// Any state other than the digital panel being visible counts as analog showing, so the
        /// toggle then switches to digital.
        /// </summary>
        private void ToggleLimitView()
        {
            if (this.IsDigitalVisisble == Visibility.Visible)
                {
                 ShowAnalogLimit();
                }
                else
                {
                    ShowDigitalLimit();
                }
        }


        protected override void EvaluateSelectionChanged()
        {
            base.EvaluateSelectionChanged();

            // Guards against being called before the constructor has assigned the command.
            if (DeleteLimitCommand != null)
            {
                DeleteLimitCommand.RaiseCanExecuteChanged();
            }

        }

        /// <summary>
        /// Replaced by a new instance on every RefreshLimitedItems; its Source is the current
        /// limit's users, which EvaluateLimitUsers reads.
        /// </summary>
        Xceed.Wpf.DataGrid.DataGridCollectionViewSource _limitedItems = new DataGridCollectionViewSource();

        /// <summary>
        /// create a dgcv for limit display
        /// </summary>
        public void InitDgcv()
        {
            // Without an application the view source has no Source and AlarmHandlerList stays
            // null, so the master list is empty; Current is cleared first so no stale limit
            // outlives the rebuild.
            Xceed.Wpf.DataGrid.DataGridCollectionViewSource dgcv = new Xceed.Wpf.DataGrid.DataGridCollectionViewSource();
            Current = null;
            AlarmHandlerList = null;
            if (CurrentApplication != null)
            {
                dgcv.Source = CurrentApplication.LimitList;

                AlarmHandlerList = AlarmHandlerInfoPair.BuildListWithAdditional(CurrentApplication);
            }
           

            InitDgcv(dgcv);
        }

        protected override void OnApplicationChanged()
        {
            base.OnApplicationChanged();

            InitDgcv();
        }

        #endregion

        # region current convenieces
        private System.ComponentModel.ICollectionView _limitedItemsView = null;
       
        public System.ComponentModel.ICollectionView LimitedItemsView
        {
            get { return _limitedItemsView; }
            // The assigned value is ignored: the field always takes the View of the current
            // _limitedItems, so any assignment refreshes the published view.
            set { SetField<ICollectionView>(ref _limitedItemsView, _limitedItems.View, "LimitedItemsView"); }
        }
        
        protected override void EvaluateCurrentItem(EvaluateCurrentItemArgument arg)
        {
            base.EvaluateCurrentItem(arg);
            // Only a new current limit triggers the refresh, the add-reference state update and
            // the panel choice; the digital panel is chosen only when every user is digital, so no
            // users or mixed users show analog.
            if (arg.IsNewCurrent)
            {
                RefreshLimitedItems();

                if (AddLimitReferenceCommand != null)
                {
                    AddLimitReferenceCommand.RaiseCanExecuteChanged();
                }

                EvaluateLimitUsersResult res = EvaluateLimitUsers();

                if (res == EvaluateLimitUsersResult.AllDigital)
                {
                    ShowDigitalLimit();
                }
                else
                {
                    ShowAnalogLimit();
                }

            }
        }

        /// <summary>
        /// Example: two DigitalInput users and one AnalogOutput give digCount 2, analogCount 1 and
        /// count 3, so neither equals count and the result is Indifferent. The source is a deferred
        /// Where query, so Count and the loop each enumerate the application's list.
        /// </summary>
        private EvaluateLimitUsersResult EvaluateLimitUsers()
        {
            if (_limitedItems != null && _limitedItems.Source != null)
            {
                // A source that is not an IEnumerable<GcLimitedItem> yields Indifferent.
                IEnumerable<GcLimitedItem> srcEnum = _limitedItems.Source as IEnumerable<GcLimitedItem>;
                if (srcEnum == null) return EvaluateLimitUsersResult.Indifferent;                
                
                int count = srcEnum.Count();
                if (count == 0) return EvaluateLimitUsersResult.Indifferent;

                int analogCount = 0;
                int digCount = 0;

                foreach (GcLimitedItem gl in srcEnum)
                {
                    // Types not named below are counted in neither tally, so any such user makes
                    // the result Indifferent.
                    switch (gl.Type)
                    {
                        case GcLimitedItemType.Result:
                        case GcLimitedItemType.ExternalResult:
                        case GcLimitedItemType.AnalogInput:
                        case GcLimitedItemType.AnalogOutput:
                            analogCount++;
                            break;
                        case GcLimitedItemType.DigitalInput:
                        case GcLimitedItemType.DigitalOutput:
                            digCount++;
                            break;
                    }

                }

                if (digCount == count) return EvaluateLimitUsersResult.AllDigital;
                if (analogCount == count) return EvaluateLimitUsersResult.AllAnalog;
                return EvaluateLimitUsersResult.Indifferent;

            }
            return EvaluateLimitUsersResult.Indifferent;
        }
        private object _selectedItem = null;
        public object SelectedItem
        {
            get { return _selectedItem; }
            set { SetField<object>(ref _selectedItem, value, "SelectedItem"); }
        }

        /// <summary>
        /// Holds the rows selected in the users grid; DeleteLimitReferenceCommand depends on it
        /// being non-null and non-empty.
        /// </summary>
        private IEnumerable<object> _selectedLimitedItems = null;
        public IEnumerable<object> SelectedLimitedItems
        {
            get { return _selectedLimitedItems; }
            set { SetField<IEnumerable<Object>>(ref _selectedLimitedItems, value, "SelectedLimitedItems"); }
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            // Matched by the literal property name, so a renamed property must be updated here
            // too, or the delete-reference button state stops following the selection.
            if (propertyName == "SelectedLimitedItems")
            {
                DeleteLimitReferenceCommand.RaiseCanExecuteChanged();
            }

        }
        

        private void RefreshLimitedItems()
        {
            // The lambda reads Current each time the query is enumerated, not once here; with no
            // application, list or current limit the new source is left without a Source and the
            // grid shows nothing.
            _limitedItems = new Xceed.Wpf.DataGrid.DataGridCollectionViewSource();
            if (CurrentApplication != null)
            {
                GcLimitedItemList li = CurrentApplication.LimitedItemList;
                if (li != null && Current != null)
                {
                    _limitedItems.Source = li.Where(p => p.Limit.Id == Current.Id);

                }
            }
            // Publishing the view and re-raising the delete check keep the grid and the delete
            // button in step with the users just changed.
            LimitedItemsView = _limitedItems.View;
            if (DeleteLimitCommand != null)
            {
                DeleteLimitCommand.RaiseCanExecuteChanged();
            }
        }


        /// <summary>
        /// Together with the digital field, starts in the analog view, matching the ShowAnalogLimit
        /// call in the constructor.
        /// </summary>
        private Visibility _isAnalogVisisble = Visibility.Visible;
        public Visibility IsAnalogVisisble
        {
            get { return _isAnalogVisisble; }
            set { SetField<Visibility>(ref _isAnalogVisisble, value, "IsAnalogVisisble"); }
        }

        private Visibility _isDigitalVisisble = Visibility.Collapsed;
        public Visibility IsDigitalVisisble
        {
            get { return _isDigitalVisisble; }
            set { SetField<Visibility>(ref _isDigitalVisisble, value, "IsDigitalVisisble"); }
        }


        /// <summary>
        /// Filled by InitDgcv from AlarmHandlerInfoPair.BuildListWithAdditional for the current
        /// application, and null when there is none.
        /// </summary>
        private IList<AlarmHandlerInfoPair> _alarmHandlerList = null;

        public IList<AlarmHandlerInfoPair> AlarmHandlerList
        {
            get { return _alarmHandlerList; }
            set { SetField<IList<AlarmHandlerInfoPair>>(ref _alarmHandlerList, value, "AlarmHandlerList"); }
        }




        #endregion
    }

}
