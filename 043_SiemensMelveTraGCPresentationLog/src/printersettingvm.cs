/*
 * View model for the current analyzer's printer settings, shown in a master-detail grid. The
 * constructor builds the grid view source and the Add and Delete commands, and hooks from the base
 * class drive the rest. A new analyzer rebuilds the view source and re-checks Add, and a selection
 * change re-checks Delete. A new collection recomputes the printer types on offer. A new current
 * item, or a change to its Type, recomputes which fields are visible and the address caption.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Composite.Presentation.Commands;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using CommonMessageBuilder = Siemens.MelveTra.GC.CommonUtilities.MessageBuilder;
using Xceed.Wpf.DataGrid;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    class PrinterSettingVM : GcMasterDetailVM<GcPrinterSetting>
    {
        #region Public Properties
        public DelegateCommand AddCommand { get; private set; }
        public DelegateCommand DeleteCommand { get; private set; }
        private IList<PrinterType> _availableTypes;
        private bool _isAdhVisible;
        private bool _isAddressVisible;
        /// <summary>
        /// Keeps this literal text until EvaluateType sets a localized caption for an Email or TCP
        /// printer.
        /// </summary>
        private string _addressLabel = "AddressLabel";
        #endregion

        #region Constructor
        /// <summary>
        /// Create a new instance of PrinterSettingVM
        /// </summary>
        public PrinterSettingVM() : base()
        {
            //
            // init bind commands
            //
            InitDgcv();

            AddCommand = new DelegateCommand(x =>
            {
                // Moves the grid to the new setting returned by AddItem.
                GcPrinterSetting printersetting = CurrentAnalyzer.PrinterSettings.AddItem();
                CollectionView.MoveCurrentTo(printersetting);
            }, x => CurrentAnalyzer != null);

            DeleteCommand = new DelegateCommand(x =>
            {
                GcPrinterSettingList list = CurrentAnalyzer.PrinterSettings;

                // Matching items are gathered first and removed afterwards, so SelectedItems is
                // not enumerated while the list changes.
                List<GcPrinterSetting> itemsToBeDeleted = new List<GcPrinterSetting>();
                foreach (object obj in SelectedItems)
                {
                    GcPrinterSetting printerSetting = obj as GcPrinterSetting;
                    // Objects that are not printer settings, or are not in the current list, are
                    // skipped. With three selected items of which one is foreign, two are removed.
                    if (printerSetting != null && list.Contains(printerSetting))
                    {
                        itemsToBeDeleted.Add(printerSetting);
                    }
                }

                foreach (GcPrinterSetting printerSetting in itemsToBeDeleted)
                {
                    list.Remove(printerSetting);
                }
            },
            x => (CurrentAnalyzer != null) && (SelectedItems != null) && (SelectedItems.Count() > 0));
        }
        #endregion

        #region Public Methods

        public void InitDgcv()
        {
            // A new view source is built on each call. It sets no sort, so rows follow the list's
            // own order.
            DataGridCollectionViewSource dgcvsrc = new DataGridCollectionViewSource();
            // Without a current analyzer, the source stays unset and the grid shows no rows.
            if (CurrentAnalyzer != null)
            {
                dgcvsrc.Source = CurrentAnalyzer.PrinterSettings;
            }
            base.InitDgcv(dgcvsrc);
        }

        protected override void OnAnalyzerChanged()
        {
            base.OnAnalyzerChanged();
            // Points the grid at the new analyzer's settings.
            InitDgcv();
            // Add depends on the current analyzer, so its enabled state is refreshed here.
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }
        }


        protected override void EvaluateSelectionChanged()
        {
            base.EvaluateSelectionChanged();
            if (DeleteCommand != null)
            {
                // Delete is enabled only while something is selected, so it is re-checked after
                // every selection change.
                DeleteCommand.RaiseCanExecuteChanged();
            }
        }

        protected override void EvaluateNewCollection()
        {
            base.EvaluateNewCollection();
            // Recomputed per collection because PrintClient depends on the current analyzer's
            // capabilities.
            EvaluateAvailableTypes();
        }

        /// <summary>
        /// Called on a new current item. Can be used for
        /// synchronization or ValidationRules.
        /// </summary>
        /// <param name="argument"></param>
        protected override void EvaluateCurrentItem(EvaluateCurrentItemArgument argument)
        {
            if (argument.IsNewCurrent)
            {
                // A new current item may have any type, so all dependent fields are recomputed.
                EvaluateType();
            }
            else
            {
                //
                // it's nore efficient no check the only property
                // that cause a change rather than rechecking
                // everything
                //
                if (argument.PropertyName == "Type")
                {
                    EvaluateType();
                }
            }
        }
             
        /// <summary>
        /// Derives field visibility from the current setting's Type. TCP shows the address with the
        /// TCP caption and hides ADH, ADH_Standard shows ADH and hides the address, and PrintClient
        /// hides both.
        /// </summary>
        private void EvaluateType()
        {
            GcPrinterSetting printerSetting = Current;
            if (printerSetting != null)
            {
                // ADH fields apply to the two ADH printer types only.
                if (printerSetting.Type == Siemens.MelveTra.GC.BusinessLogic.Interfaces.PrinterType.ADH_Alternative || printerSetting.Type == Siemens.MelveTra.GC.BusinessLogic.Interfaces.PrinterType.ADH_Standard)
                    IsAdhVisible = true;
                else
                    IsAdhVisible = false;
                
                // The caption changes only for Email and TCP. When the address is hidden, the
                // previous caption is kept.
                if (printerSetting.Type == Siemens.MelveTra.GC.BusinessLogic.Interfaces.PrinterType.Email || printerSetting.Type == Siemens.MelveTra.GC.BusinessLogic.Interfaces.PrinterType.TCP)
                {
                    IsAddressVisible = true;
                    if (printerSetting.Type == Siemens.MelveTra.GC.BusinessLogic.Interfaces.PrinterType.Email)
                        AddressLabel = CommonMessageBuilder.BuildMessage("steCaption_PrinterAddressEmail");
                    if (printerSetting.Type == Siemens.MelveTra.GC.BusinessLogic.Interfaces.PrinterType.TCP)
                        AddressLabel = CommonMessageBuilder.BuildMessage("steCaption_PrinterAddressTCP");
                }
                else
                {
                    IsAddressVisible = false;
                }
            }
            else
            {
                // With no current item, both optional field groups are hidden.
                IsAddressVisible = false;
                IsAdhVisible = false;
                
            }

        }

        /// <summary>
        /// Builds a fresh list on each call. For an analyzer without print-client support, it holds
        /// four types: TCP, Email, ADH_Standard and ADH_Alternative.
        /// </summary>
        private void EvaluateAvailableTypes()
        {
            IList<PrinterType> types = new List<PrinterType>();
            // The list order is the order offered to the user: TCP, Email, PrintClient when
            // supported, ADH_Standard, ADH_Alternative.
            types.Add(PrinterType.TCP);
            types.Add(PrinterType.Email);
            // The analyzer is read from the WindowContext singleton, and the null check keeps the
            // capability lookup from running without one.
            WindowContext context = WindowContext.Instance;
            // PrintClient is offered only when the current analyzer reports print-client
            // support.
            if (context.CurrentAnalyzer != null && context.CurrentAnalyzer.Capabilities.Capabilities.SupportsPrintClient)
            {
                types.Add(PrinterType.PrintClient);
            }
            types.Add(PrinterType.ADH_Standard);
            types.Add(PrinterType.ADH_Alternative);

            AvailableTypes = types;
           
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Printer types offered for the Type choice, as set by EvaluateAvailableTypes.
        /// </summary>
        public IList<PrinterType> AvailableTypes
        {
            get { return _availableTypes; }
            set
            {
                SetField(ref _availableTypes, value, "AvailableTypes");
            }
        }

        public bool IsAdhVisible
        {
            get { return _isAdhVisible; }
            set
            {
                SetField(ref _isAdhVisible, value, "IsAdhVisible");
            }
        }

        public bool IsAddressVisible
        {
            get { return _isAddressVisible; }
            set
            {
                SetField(ref _isAddressVisible, value, "IsAddressVisible");
            }
        }

        public string AddressLabel
        {
            get { return _addressLabel; }
            set
            {
                SetField(ref _addressLabel, value, "AddressLabel");
            }
        }
       
        #endregion
    }
}
