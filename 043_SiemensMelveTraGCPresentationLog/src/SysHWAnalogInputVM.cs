using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// View model of the system analog input page: the current analyzer's system analog inputs,
    /// the selected one, and adding or removing a channel. To add, it raises AddHardwareEvent;
    /// the page answers with the channel the user entered (or none).
    /// </summary>
    public class SysHWAnalogInputVM : GcViewModel
    {
        private GcSystemAnalogInput _currentItem;

        public event EventHandler<AddHardWareEventArgs> AddHardwareEvent;

        public DelegateCommand AddCommand { get; private set; }
        public DelegateCommand RemoveCommand { get; private set; }

        public SysHWAnalogInputVM()
            : base(true)
        {
            AddCommand = new DelegateCommand(x => AddItem(), x => CurrentAnalyzer != null);
            RemoveCommand = new DelegateCommand(x => SystemAnalogInputList.Remove(CurrentItem),
                x => CurrentAnalyzer != null && CurrentItem != null);
        }

        /// <summary>
        /// The current analyzer's system analog inputs; null without an analyzer.
        /// </summary>
        public GcSystemAnalogInputList SystemAnalogInputList
        {
            get { return CurrentAnalyzer == null ? null : CurrentAnalyzer.SystemHardware.SystemAnalogInputList; }
        }

        public GcSystemAnalogInput CurrentItem
        {
            get { return _currentItem; }
            set
            {
                SetField(ref _currentItem, value, "CurrentItem");
                if (RemoveCommand != null)
                {
                    RemoveCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Selects the first input of the list (none when the list is empty or missing).
        /// </summary>
        public void SetCurrentItem()
        {
            var list = SystemAnalogInputList;
            CurrentItem = list == null ? null : list.FirstOrDefault();
        }

        protected override void OnAnalyzerChanged()
        {
            base.OnAnalyzerChanged();
            OnPropertyChanged("SystemAnalogInputList");
            if (AddCommand != null)
            {
                SetCurrentItem();
                AddCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Asks for the new channel (analog inputs only) and adds it to the list as the current
        /// item. Nothing is added when no handler answers.
        /// </summary>
        private void AddItem()
        {
            var args = new AddHardWareEventArgs
            {
                HardwareChannelTypes = new List<HardwareChannelType> { HardwareChannelType.AI, HardwareChannelType.AIx }
            };
            var handler = AddHardwareEvent;
            if (handler != null)
            {
                handler(this, args);
            }
            if (args.Result == null)
            {
                return;
            }

            var specialData = new SystemHardwareIoSpecialData();
            SystemHardwareIoData.PrepareForSavingIoData(args.Result, specialData, CurrentAnalyzer.RemoteAnalyzerList);
            GcSystemAnalogInput input = GcSystemAnalogInput.CreateObject(CurrentAnalyzer, specialData.HardwareId, specialData.Type);
            this.CS3Trace().InfoHigh(buttonPressed => "[Add] AI in UI");
            SystemAnalogInputList.Add(input);
            input.ValidationCheckRules();
            CurrentItem = input;
        }
    }
}
