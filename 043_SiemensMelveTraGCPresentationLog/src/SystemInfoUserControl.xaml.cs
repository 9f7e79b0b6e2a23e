/*
 * Code-behind for a system info panel that shows pairs of raw digital outputs and offers a flash
 * status reset command. The constructor registers the command handler and builds the output list
 * from the current analyzer of the shared WindowContext singleton. It also subscribes to
 * AnalyzerChanged, so the list is rebuilt each time the analyzer is switched. DoList raises
 * PropertyChanged on every assignment, and that is how bindings learn of each rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaktionslogik für SystemInfoUserControl.xaml
    /// </summary>
    public partial class SystemInfoUserControl : UserControl, INotifyPropertyChanged
    {
        #region Notification

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion Notification

        #region Properties
        /// <summary>
        /// Holds the latest list built by InitDoList; it stays null until the constructor's first
        /// build.
        /// </summary>
        private IEnumerable<RawDigitalOutputInfoPair> _doList = null;
        public IEnumerable<RawDigitalOutputInfoPair> DoList {
            get
            {
                return _doList;
            }
            set
            {
                _doList = value;
                OnPropertyChanged("DoList");
            }
        }
        #endregion

        public static RoutedUICommand FlashResetCommand
        {
            get { return flashResetCommand; }
        }
        /// <summary>
        /// Static, so every instance of the control shares one command; bound buttons reach the
        /// handler that each constructor registers on its own CommandBindings.
        /// </summary>
        private static RoutedUICommand flashResetCommand = new RoutedUICommand("Reset", "Reset", typeof(SystemInfoUserControl));

        public SystemInfoUserControl()
        {
            InitializeComponent();
            //Register commands
            this.CommandBindings.Add(new CommandBinding(FlashResetCommand, (sender, e) =>
            {
                // The trace object logs the button press before the reset is sent.
                var p = this.CS3Trace();
                WindowContext wc = Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.WindowContext.Instance;
                if (wc != null)
                {
                    GcSystemSettings settings = wc.CurrentAnalyzer.SystemSettings;
                    if (settings != null)
                    {
                        p.InfoHigh(buttonPressed => "[FlashStatusResetCommand] in UI");
                        // Asks the current analyzer's settings to reset the flash status to
                        // UnknownOrComplete. Nothing is sent when the WindowContext or its system
                        // settings are null.
                        settings.FlashStatusReset(wc.CurrentAnalyzer, FlashStatusType.UnknownOrComplete);
                    }
                }
            }));
            // This is the initial build; later rebuilds come from Instance_AnalyzerChanged.
            InitDoList();
            Siemens.MelveTra.GC.PresentationLogic.BaseUserControls.WindowContext.Instance.AnalyzerChanged += new EventHandler(Instance_AnalyzerChanged);
        }

        void Instance_AnalyzerChanged(object sender, EventArgs e)
        {
            InitDoList();
        }

        private void InitDoList()
        {
            // The list is built from the current analyzer together with additional entries;
            // assigning it through the property notifies bindings.
            DoList = RawDigitalOutputInfoPair.BuildListWithAdditional(WindowContext.Instance.CurrentAnalyzer);
        }
    }
}
