using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Data;

using Xceed.Wpf.DataGrid;

using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// <para>
    /// ViewModel class for ModbusMapControl data.
    /// Holds the current ModbusMapItem and contains some ObjectModel Collections
    /// needed for data binding in controls.
    /// </para>
    /// <para>
    /// Derives from the GcMasterDetailVM base class.
    /// </para>
    /// </summary>
    public class ModbusMapItemVM : GcMasterDetailVM<GcModbusMapItem>
    {
        
        #region constructor, initialization
        /// <summary>
        /// The view is built before the commands exist, which is why EvaluateSelectionChanged
        /// checks both commands for null. With no analyzer at construction, the view has no source
        /// and the grid starts empty.
        /// </summary>
        public ModbusMapItemVM()
        {
            InitDgcv();

            #region add and delete commands

            AddCommand = new DelegateCommand( x =>
            {
                // get source
                GcModbusMapItemList collection = GetCollectionSource();
                // A null source means there is no view or its source is not a GcModbusMapItemList,
                // so there is nothing to add to.
                if (collection == null) { return; }
                
                // create new item and select it
                GcModbusMapItem item = collection.CreateNewModbusMapItem();
                // The new item becomes current so the detail view opens on it right away.
                CollectionView.MoveCurrentTo(item);
            }
            , x => CurrentAnalyzer != null);

            DeleteCommand = new DelegateCommand( x =>
            {
                // get source
                GcModbusMapItemList collection = GetCollectionSource();
                if (collection == null) { return; }
                
                // copy over to array for enumeration and delete
                object[] itemsToDelete = SelectedItems.ToArray();
                foreach (GcModbusMapItem item in itemsToDelete)
                {
                    collection.Remove(item);
                }
            }
            , x => CurrentAnalyzer != null && SelectedItems != null && SelectedItems.Count() > 0);

            AddEuhiCommand = new DelegateCommand(
                x =>
                {
                    // get source
                    GcModbusMapItemList collection = GetCollectionSource();
                    if (collection == null) { return; }
                    // This runs only when AddEuhiCanExec passed: Current is Float, has an
                    // EuhiAddress in range, and that address is not yet used.
                    collection.CreateEuhiModbusMapItem(Current);
                },
                x => AddEuhiCanExec(x));

            #endregion

            // This runs only once, at construction. OnAnalyzerChanged does not rebuild the list.
            AnalyzerList = AnalyzerInfoPair.BuildListWithAdditionalCurrent(CurrentAnalyzer, 0);
        }

        #endregion

        #region public functions

        /// <summary>
        /// Each call builds a new source, replacing the previous view. Without an analyzer the
        /// source stays unset and no sort is applied.
        /// </summary>
        public void InitDgcv()
        {
            DataGridCollectionViewSource dgcv = new DataGridCollectionViewSource();

            if (CurrentAnalyzer != null)
            {
                dgcv.Source = CurrentAnalyzer.ModbusMap.ItemList;
                dgcv.SortDescriptions.Clear();
                // The sort key is a property name string and must match the GcModbusMapItem
                // property exactly, or the sort has no effect.
                dgcv.SortDescriptions.Add(new SortDescription("ModbusRegisterAddress", ListSortDirection.Ascending));
            }

            // initialize the view source
            base.InitDgcv(dgcv);
        }

        /// <summary>
        /// This function is called whenever a new DataGridCollectionView type of collection is
        /// assigned to the 'CollectionView' property.
        /// Use this method to register for relevant events on the _collection.
        /// </summary>
        /// <remarks>
        ///  This method does NOT work for non-DataGridCollectionView objects.
        /// </remarks>
        protected override void EvaluateNewCollection()
        {
            base.EvaluateNewCollection();
        }

        /// <summary>
        /// Returns the internal collection.
        /// </summary>
        /// <returns></returns>
        public GcModbusMapItemList GetCollectionSource()
        {
            // Callers treat null as "nothing to do". It is returned when there is no view, or when
            // the view's source is not a GcModbusMapItemList.
            if (CollectionView != null)
            {
                return CollectionView.SourceCollection as GcModbusMapItemList;
            }

            return null;
        }

        /// <summary>
        /// Order matters: the base updates the analyzer, then the view is rebuilt on the new
        /// analyzer's map, then the item type list is rebuilt because it depends on analyzer
        /// capabilities.
        /// </summary>
        protected override void OnAnalyzerChanged()
        {
            base.OnAnalyzerChanged();

            InitDgcv();
            PrepareItemTypeList();
            // Add depends on the current analyzer.
            if (AddCommand != null)
                AddCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Fires whenever the selection in the CollectionView changes.
        /// In here we evaluate the selection before we notify other components to allow for
        /// some viewmodel-specific distortion or disabling of the selection, or a selection moderation
        /// before the selection has been handed to the view.
        /// </summary>
        protected override void EvaluateSelectionChanged()
        {
            base.EvaluateSelectionChanged();

            #region command states

            // Both commands depend on the selection or the current item, so their enabled state is
            // refreshed on every selection change.
            if(DeleteCommand != null)
            {
                DeleteCommand.RaiseCanExecuteChanged();
            }

            if (AddEuhiCommand != null)
            {
                AddEuhiCommand.RaiseCanExecuteChanged();
            }

            #endregion

            EvaluateCurrentItemType();
        }

        /// <summary>
        /// Fires whenever the current item changed.
        /// </summary>
        /// <param name="argument">Caller argument values.</param>
        protected override void EvaluateCurrentItem(EvaluateCurrentItemArgument argument)
        {
            #region EUHI, update visibility after a new current item is set

            // A new current item needs a full re-evaluation. The property-specific checks below
            // are skipped because they would only repeat part of it.
            if (argument.IsNewCurrent)
            {
                EvaluateCurrentItemType();
                return;
            }

            #endregion

            #region EUHI visibility, when switching between itemtypes

            // Item type and data type both decide whether the scaling register can be added, and
            // also the address range, visibilities and data type choices.
            if (argument.PropertyName == "ItemType" || argument.PropertyName == "DataType")
            {
                // trigger command to raise CanExecute event
                if (AddEuhiCommand != null)
                {
                    AddEuhiCommand.RaiseCanExecuteChanged();
                }
                EvaluateCurrentItemType(true);
            }

            // A new EuhiAddress changes both the range test and the duplicate test in
            // AddEuhiCanExec.
            if (argument.PropertyName == "EuhiAddress")
            {
                if (AddEuhiCommand != null)
                {
                    AddEuhiCommand.RaiseCanExecuteChanged();
                }
            }

            #endregion

        }

        #endregion

        #region properties

        #region AnalyzerList

        /// <summary>
        ///  List of Analyzers, including the current one.
        /// </summary>
        private List<AnalyzerInfoPair> _analyzerList = new List<AnalyzerInfoPair>();

        public List<AnalyzerInfoPair> AnalyzerList
        {
            get { return _analyzerList; }
            set
            {
                SetField<List<AnalyzerInfoPair>>(ref _analyzerList, value, "AnalyzerList");
            }
        }


        #endregion

        /// <summary>
        /// Updates the current to the item with ID in the Modbus Map if found.
        /// Does nothing if the ID is not found.
        /// Highlights the requested item.
        /// </summary>
        /// <param name="id">ModbusMap item ID</param>
        internal void SetCurrentById(int id)
        {
            GcModbusMapItemList itemList = GetCollectionSource();
            if (itemList != null)
            {
                // The search runs over the unsorted source. If Ids repeat, the first item in
                // source order wins, not the first in the sorted grid.
                GcModbusMapItem foundItem = itemList.FirstOrDefault(p => p.Id == id);
                if (foundItem != null)
                {
                    // make the item current, so that it opens the part view item
                    CollectionView.MoveCurrentTo(foundItem);
                }
            }
        }


        #region Valid Address Range - For Display in Dialog Boxes
        /// <summary>
        /// Holds the valid address range for the item type and data type of the current item.
        /// Adjusts automatically when the type is changed.
        /// </summary>
        private string _validAddressRange = string.Empty;
        public string ValidAddressRange
        {
            get { return _validAddressRange; }
            set
            {
                SetField<string>(ref _validAddressRange, value, "ValidAddressRange");
            }
        }
        #endregion

        #region Euhi Address property visibility

        private bool _isEuhiAddressVisible;
        public bool IsEuhiAddressVisible
        {
            get { return _isEuhiAddressVisible; }
            set
            {
                SetField<bool>(ref _isEuhiAddressVisible, value, "IsEuhiAddressVisible");
            }
        }

        #endregion

        #region IsAnalyzerIdVisible

        private bool _isAnalyzerIdVisible;
        public bool IsAnalyzerIdVisible
        {
            get { return _isAnalyzerIdVisible; }
            set
            {
                SetField<bool>(ref _isAnalyzerIdVisible, value, "IsAnalyzerIdVisible");
            }
        }

        #endregion

        #region IsApplicationIdVisible

        private bool _isApplicationIdVisible;
        public bool IsApplicationIdVisible
        {
            get { return _isApplicationIdVisible; }
            set
            {
                SetField<bool>(ref _isApplicationIdVisible, value, "IsApplicationIdVisible");
            }
        }

        #endregion

        #region IsStreamIdVisible

        private bool _isStreamIdVisible;
        public bool IsStreamIdVisible
        {
            get { return _isStreamIdVisible; }
            set
            {
                SetField<bool>(ref _isStreamIdVisible, value, "IsStreamIdVisible");
            }
        }

        #endregion

        #region IsResultIdVisible
        
        private bool _isResultIdVisible;
        public bool IsResultIdVisible
        {
            get { return _isResultIdVisible; }
            set
            {
                SetField<bool>(ref _isResultIdVisible, value, "IsResultIdVisible");
            }
        }
        #endregion

        #region Add Euhi Command
        /// <summary>
        /// Creates the single modbus entry for the selected current item
        /// </summary>
        public DelegateCommand AddEuhiCommand { get; private set; }

        /// <summary>
        /// Returns if the add euhi command can execute.
        /// The current item has to have a floating point type and
        /// the address must be between 30001 and 49999. Also no matching entry
        /// must already exist.
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        private bool AddEuhiCanExec(object x)
        {
            if (Current != null)
            {

                // All three conditions are needed. The item must be Float, it must have an
                // EuhiAddress, and that address must lie in the 30001 to 49999 band. Any other
                // data type, or a null address, disables the command.
                if (Current.DataType == ModbusDataType.Scaled &&
                    Current.EuhiAddress != null &&
                    Current.EuhiAddress.Value.IsInRange(30001, 49999))
                {
                    GcModbusMapItemList collection = GetCollectionSource();
                    if (collection != null)
                    {
                        // if no entry with the register address exists, return true
                        if (collection.FirstOrDefault(p => p.ModbusRegisterAddress == Current.EuhiAddress.Value) == null)
                        {
                            return true;
                        }
                    }
                }
            }

            // default
            return false;
        }

        #endregion

        #region Add and Delete Commands

        public DelegateCommand AddCommand { get; private set; }

        public DelegateCommand DeleteCommand { get; private set; }

        #endregion

        #region available modbus data type list

        /// <summary>
        /// Holds a list of choices for the modbus register data type.
        /// </summary>
        private IList<ModbusDataType> _availableModbusDataType;
        public IList<ModbusDataType> AvailableModbusDataType
        {
            get { return _availableModbusDataType; }
            set
            {
                SetField<IList<ModbusDataType>>(ref _availableModbusDataType, value, "AvailableModbusDataType");
            }
        }

        #endregion


        #region available modbus item type list

        /// <summary>
        /// Holds a list of choices for the modbus register item type.
        /// </summary>
        private IList<ModbusItemType> _availableModbusItemType;
        public IList<ModbusItemType> AvailableModbusItemType
        {
            get { return _availableModbusItemType; }
            set
            {
                SetField<IList<ModbusItemType>>(ref _availableModbusItemType, value, "AvailableModbusItemType");
            }
        }

        /// <summary>
        /// Prepares the list of all possible modbus item types and
        /// sets the available item type list.
        /// </summary>
        private void PrepareItemTypeList()
        {
            // The order of adds is the order offered in the item type choice.
            IList<ModbusItemType> list = new List<ModbusItemType>();

            list.Add(ModbusItemType.RESULT);
            list.Add(ModbusItemType.CYCLELENGTH);
            list.Add(ModbusItemType.EUHI);
            list.Add(ModbusItemType.RDME);
            list.Add(ModbusItemType.SELECTSTREAM);
            list.Add(ModbusItemType.SKIPSTREAM);
            list.Add(ModbusItemType.DEDICATEDSTREAM);
            list.Add(ModbusItemType.CURRENTSTREAM);
            list.Add(ModbusItemType.ANALYZERSTATUS);
            list.Add(ModbusItemType.DCHG);
            list.Add(ModbusItemType.ECHG);
            list.Add(ModbusItemType.STANDBY);
            list.Add(ModbusItemType.CALIBRATE);
            list.Add(ModbusItemType.PROGRAMRUN);
            list.Add(ModbusItemType.DOREAD);
            list.Add(ModbusItemType.DOSET);
            list.Add(ModbusItemType.DIREAD);
            list.Add(ModbusItemType.AIREAD);
            list.Add(ModbusItemType.ALARM);
            list.Add(ModbusItemType.CLEARALARM);
            list.Add(ModbusItemType.SCSEC);
            list.Add(ModbusItemType.SCMIN);
            list.Add(ModbusItemType.SCHR);
            list.Add(ModbusItemType.SCDAY);
            list.Add(ModbusItemType.SCMON);
            list.Add(ModbusItemType.SCDOW);
            list.Add(ModbusItemType.SCYR);

            // The capability is read from WindowContext.Instance, not from this view model's
            // CurrentAnalyzer. With no analyzer there, Year and Day are offered instead of
            // DateTime. DateTime and Year/Day are never offered together.
            WindowContext pl = WindowContext.Instance;
            if ((pl.CurrentAnalyzer != null) && 
                pl.CurrentAnalyzer.Capabilities.Capabilities.SupportsDateTimeForModbus)
            {
                list.Add(ModbusItemType.DATETIME);
            }
            else
            {
                list.Add(ModbusItemType.DATE);
                list.Add(ModbusItemType.TIME);
            }

            AvailableModbusItemType = list;
        }

        #endregion

        #region available modbus dynamic reference labels (toolTip or caption)

        /// <summary>
        /// This label holds the text that should be shown in the label and its tooltip.
        /// </summary>
        private string _referenceLabelText = string.Empty;
        public string ReferenceLabelText
        {
            get { return _referenceLabelText; }
            set
            {
                SetField<string>(ref _referenceLabelText, value, "ReferenceLabelText");
            }
        }


        private string _referenceLabelToolTip = string.Empty;
        public string ReferenceLabelToolTip
        {
            get { return _referenceLabelToolTip; }
            set
            {
                SetField<string>(ref _referenceLabelToolTip, value, "ReferenceLabelToolTip");
            }
        }

        #endregion
        
        #region current item type connected functions

        /// <summary>
        /// Evaluates the type of the current selected item.
        /// </summary>
        private void EvaluateCurrentItemType(bool processNewItemType = false)
        {
            GcModbusMapItem currentModbusMapItem = Current;
            // With no current item, the visibilities, range and labels keep their previous values.
            if (currentModbusMapItem == null) { return; }

            // getting item type
            ModbusItemType itemType = currentModbusMapItem.ItemType;
            // Every item type must have an entry in ModbusItemSettings.ModbusItemTypes. The
            // exception leaves the selection and property change handlers that call this method.
            if (!ModbusItemSettings.ModbusItemTypes.ContainsKey(itemType))
            {
                throw new NotSupportedException("Unsupported modbus map item type. " + itemType.ToString());
            }

            // evaluate visibilities
            ValidAddressRange = EvaluateValidAddressRange(currentModbusMapItem);
            IsEuhiAddressVisible = EvaluateEuhiVisible(currentModbusMapItem);
            IsAnalyzerIdVisible = ModbusItemSettings.ModbusItemTypes[itemType].IsAnalyzerIdVisible;
            IsApplicationIdVisible = ModbusItemSettings.ModbusItemTypes[itemType].IsApplicationIdVisible;
            IsStreamIdVisible = ModbusItemSettings.ModbusItemTypes[itemType].IsStreamIdVisible;
            IsResultIdVisible = ModbusItemSettings.ModbusItemTypes[itemType].IsResultIdVisible;

            switch (currentModbusMapItem.ItemType)
            {
                case ModbusItemType.RESULT:
                    ReferenceLabelText = MessageBuilder.BuildMessage("steCaption_GcModbusMapItem_ResultId_RESULT");
                    ReferenceLabelToolTip = MessageBuilder.BuildMessage("steToolTip_GcModbusMapItem_ResultId_RESULT");
                    break;
                case ModbusItemType.CALIBRATE:
                    ReferenceLabelText = MessageBuilder.BuildMessage("steCaption_GcModbusMapItem_ResultId_CALIBRATE");
                    ReferenceLabelToolTip = MessageBuilder.BuildMessage("steToolTip_GcModbusMapItem_ResultId_CALIBRATE");
                    break;
                case ModbusItemType.PROGRAMRUN:
                    ReferenceLabelText = MessageBuilder.BuildMessage("steCaption_GcModbusMapItem_ResultId_PROGRAMRUN");
                    ReferenceLabelToolTip = MessageBuilder.BuildMessage("steToolTip_GcModbusMapItem_ResultId_PROGRAMRUN");
                    break;
                case ModbusItemType.DOREAD:
                    ReferenceLabelText = MessageBuilder.BuildMessage("steCaption_GcModbusMapItem_ResultId_DOREAD");
                    ReferenceLabelToolTip = MessageBuilder.BuildMessage("steToolTip_GcModbusMapItem_ResultId_DOREAD");
                    break;
                case ModbusItemType.DOSET:
                    ReferenceLabelText = MessageBuilder.BuildMessage("steCaption_GcModbusMapItem_ResultId_DOSET");
                    ReferenceLabelToolTip = MessageBuilder.BuildMessage("steToolTip_GcModbusMapItem_ResultId_DOSET");
                    break;
                case ModbusItemType.DIREAD:
                    ReferenceLabelText = MessageBuilder.BuildMessage("steCaption_GcModbusMapItem_ResultId_DIREAD");
                    ReferenceLabelToolTip = MessageBuilder.BuildMessage("steToolTip_GcModbusMapItem_ResultId_DIREAD");
                    break;
                case ModbusItemType.AIREAD:
                    ReferenceLabelText = MessageBuilder.BuildMessage("steCaption_GcModbusMapItem_ResultId_AIREAD");
                    ReferenceLabelToolTip = MessageBuilder.BuildMessage("steToolTip_GcModbusMapItem_ResultId_AIREAD");
                    break;

                // Specialcase for Date-Time, hide the Stream-ID dialog as it is not used.
                case ModbusItemType.CURRENTSTREAM:
                    // This overrides the table value set above. Integer hides the stream ID, and
                    // every other data type shows it.
                    if (currentModbusMapItem.DataType == ModbusDataType.Integer)
                    {
                        IsStreamIdVisible = false;
                    }
                    else
                    {
                        IsStreamIdVisible = true;
                    }
                    break;


                default:
                    ReferenceLabelText = string.Empty;
                    ReferenceLabelToolTip = string.Empty;
                    break;
            }
            // The data type choices come from the table for the item type, so changing the item
            // type can change which data types are offered.
            AvailableModbusDataType = ModbusItemSettings.ModbusItemTypes[itemType].AvailableModbusDataTypeList;
        }

        /// <summary>
        /// Evaluates the valid address range.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private static string EvaluateValidAddressRange(GcModbusMapItem item)
        {
            // A null item falls back to the None entry, so the table must contain
            // ModbusItemType.NULL.
            if (item == null)
            {
                return ModbusItemSettings.ModbusItemTypes[ModbusItemType.NULL].ValidAddressRange;
            }

            // Result, AnalogInput and SystemTimeDateReference get ranges that depend on the data
            // type. A data type not listed for them yields an empty string, not the table value.
            if (item.ItemType == ModbusItemType.RESULT)
            {
                switch (item.DataType)
                {
                    case ModbusDataType.SwappedReal:
                        return ModbusItemSettings.SwappedResultRange;

                    case ModbusDataType.Real:
                        return ModbusItemSettings.ResultRange;

                    case ModbusDataType.Scaled:
                        return ModbusItemSettings.ScaledResultRange;

                    default:
                        return string.Empty;
                }
            }
            else if (item.ItemType == ModbusItemType.ALARM)
            {
                switch (item.DataType)
                {
                    case ModbusDataType.Boolean:
                        return ModbusItemSettings.BooleanRange;

                    case ModbusDataType.Integer:
                        return ModbusItemSettings.IntegerRange;

                    default:
                        return string.Empty;
                }
            }
            else if (item.ItemType == ModbusItemType.CURRENTSTREAM)
            {
                switch (item.DataType)
                {
                    case ModbusDataType.Boolean:
                        return ModbusItemSettings.BooleanRange;

                    case ModbusDataType.Integer:
                        return ModbusItemSettings.IntegerRange;

                    default:
                        return string.Empty;
                }
            }
            else
            {
                // The indexer throws KeyNotFoundException for an unknown type.
                // EvaluateCurrentItemType checks ContainsKey before calling this.
                return ModbusItemSettings.ModbusItemTypes[item.ItemType].ValidAddressRange;
            }
        }

        private bool EvaluateEuhiVisible(GcModbusMapItem item)
        {
            // The scaling address field is shown only for Result items with Float data.
            if (item != null &&
                item.ItemType == ModbusItemType.RESULT &&
                item.DataType == ModbusDataType.Scaled /* hardcoded: result and floating point */)
            {
                return true;
            }

            return false;
        }
        #endregion
        #endregion
    }

}
