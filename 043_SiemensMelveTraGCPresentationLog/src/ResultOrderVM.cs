/*
 * Dialog view model for renumbering the log and transmit values of the current application's
 * result configs. The constructor copies each config into a ResultOrder working row that keeps a
 * link to its original. ApplyCommand gives the selected rows consecutive numbers from StartValue.
 * OkCommand writes the rows' values back into the original configs, which stay untouched until
 * then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class ResultOrderVM : GcViewModel
    {
        #region properties

        public ICommand ApplyCommand
        {
            get;
            private set;
        }

        public ICommand OkCommand
        {
            get;
            private set;
        }

        private List<ResultOrder> _resultOrderList;
        public List<ResultOrder> ResultOrderList
        {
            get { return _resultOrderList; }
            set { SetField(ref _resultOrderList, value, "ResultOrderList"); }
        }

        private int _startValue;
        public int StartValue
        {
            get { return _startValue; }
            set { SetField(ref _startValue, value, "StartValue"); }
        }

        private bool _logValueIsChecked;
        public bool LogValueIsChecked
        {
            get { return _logValueIsChecked; }
            set { SetField(ref _logValueIsChecked, value, "LogValueIsChecked"); }
        }

        private bool _transmitValueIsChecked;
        public bool TransmitValueIsChecked
        {
            get { return _transmitValueIsChecked; }
            set { SetField(ref _transmitValueIsChecked, value, "TransmitValueIsChecked"); }
        }

        private IList<object> _selectedItems;
        public IList<object> SelectedItems
        {
            get { return _selectedItems; }
            set { SetField(ref _selectedItems, value, "SelectedItems"); }
        }

        #endregion region


        public ResultOrderVM()
            : base(useOldBehaviour: true)
        {
            // Set on the backing field, bypassing SetField; numbering starts at 1.
            _startValue = 1;

            ApplyCommand = new DelegateCommand(x =>
            {
                this.CS3Trace().Debug(run => "ApplyCommand");
                // Rows are numbered in SelectedItems order. Example: StartValue 5, three rows
                // selected and both boxes checked gives 5, 6 and 7 in both values, and StartValue
                // ends at 8, so a later Apply continues from there.
                foreach (var tmp in SelectedItems)
                {
                    ResultOrder currentResultOrder = tmp as ResultOrder;
                    // With neither box checked, no row changes and StartValue does not advance.
                    if (LogValueIsChecked || TransmitValueIsChecked)
                    {
                        if (LogValueIsChecked == true)
                        {
                            currentResultOrder.LogValue = StartValue;
                        }
                        if (TransmitValueIsChecked == true)
                        {
                            currentResultOrder.TransmitValue = StartValue;
                        }
                        StartValue++;
                    }
                }
            },
            x =>
            {
                // Apply is enabled only while at least one row is selected.
                return (this.SelectedItems != null && this.SelectedItems.Count > 0);
            });

            OkCommand = new DelegateCommand(x =>
            {
                this.CS3Trace().Debug(run => "OkCommand");
                // Every row is written back, selected or not, including null values.
                foreach (var tmp in ResultOrderList)
                {
                    tmp.OriginalResultConfig.LogValue = tmp.LogValue;
                    tmp.OriginalResultConfig.TransmitValue = tmp.TransmitValue;
                }
            },
            x =>
            {
                return (this.ResultOrderList != null && this.ResultOrderList.Count > 0);
            });

            // Fill the list of ResultConfigs
            this.ResultOrderList =
                (from rc in CurrentApplication.ResultConfigList
                 select new ResultOrder()
                 {
                     Id = rc.Id,
                     ApplicationId = rc.ApplicationId,
                     StreamId = rc.StreamId,
                     Name = rc.Name,
                     LogValue = rc.LogValue,
                     TransmitValue = rc.TransmitValue,
                     OriginalResultConfig = rc
                 }).ToList();
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            // Re-evaluates Apply's enabled state whenever SelectedItems is reported changed, since
            // its CanExecute depends on the selection.
            if (propertyName.Equals("SelectedItems"))
            {
                DelegateCommand applyCommand = ApplyCommand as DelegateCommand;
                if (applyCommand != null)
                    applyCommand.RaiseCanExecuteChanged();
            }
        }

    }

    /// <summary>
    /// Editable row with change notification on every property, so a bound grid shows the values
    /// that Apply assigns.
    /// </summary>
    public class ResultOrder : INPC
    {
        private GcResultConfig originalResultConfig;
        public GcResultConfig OriginalResultConfig
        {
            get { return originalResultConfig; }
            set { SetField(ref originalResultConfig, value, "OriginalResultConfig"); }
        }

        private int id;
        public int Id
        {
            get { return id; }
            set { SetField(ref id, value, "Id"); }
        }

        private int applicationId;
        public int ApplicationId
        {
            get { return applicationId; }
            set { SetField(ref applicationId, value, "ApplicationId"); }
        }

        private int streamId;
        public int StreamId
        {
            get { return streamId; }
            set { SetField(ref streamId, value, "StreamId"); }
        }

        private string name;
        public string Name 
        {
            get { return name; }
            set { SetField(ref name, value, "Name"); }
        }
        
        private Nullable<int> logValue;
        public Nullable<int> LogValue
        {
            get { return logValue; }
            set { SetField(ref logValue, value, "LogValue"); }
        }
        
        private Nullable<int> transmitValue;
        public Nullable<int> TransmitValue
        {
            get { return transmitValue; }
            set { SetField(ref transmitValue, value, "TransmitValue"); }
        }

        public ResultOrder()
        {
        }

    }
}
