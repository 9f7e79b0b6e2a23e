/*
 * Provides a WPF toolbar whose view model exposes two nullable cycle-logging switches for the
 * analyzer currently selected in WindowContext. The view model reads and writes these switches
 * through the DataloggerAccess singleton, keyed by the analyzer's IP address text, serial number
 * and name. Both properties are raised together whenever the current analyzer changes,
 * DataloggerAccess reports a change to AnalyzerConfigs, or either switch is set, so bound controls
 * re-read both.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for DLConfigToolBar.xaml
    /// </summary>
    public partial class DLConfigToolBar : ToolBar
    {
        #region public methods

        public DLConfigToolBar()
        {
            InitializeComponent();
            // Each toolbar creates its own view model, and its bindings resolve against that
            // instance.
            this.DataContext = new DLConfigToolBarVM();
        }
        #endregion

        #region private methods

        /// <summary>
        /// Return and Tab are consumed here so the combo box does not act on them. Focus moves to
        /// the next element instead, and if it could not move (the element is still focused),
        /// keyboard focus is cleared entirely.
        /// </summary>
        private void ComboBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var focusedElem = e.OriginalSource as UIElement;
            if ((e.Key == Key.Return) || (e.Key == Key.Tab))
            {
                e.Handled = true;
                focusedElem.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                if (focusedElem.IsFocused)
                {
                    Keyboard.ClearFocus();
                }
            }
        }

        #endregion

    }

    public class DLConfigToolBarVM : INPC
    {

        public DataloggerAccess DLInstance { get { return DataloggerAccess.Instance; } }

        public DLConfigToolBarVM()
        {
            // Both subscriptions lead to Update, so a change of analyzer or of the logger's
            // analyzer configurations refreshes both switches.
            WindowContext.Instance.AnalyzerChanged += (s, ev) => Update();
            DLInstance.PropertyChanged += (s,ev) => { if (ev.PropertyName == "AnalyzerConfigs") Update(); };
        }

        private void Update()
        {
            RaisePropertyChanged("CurrentLogAll", "CurrentLogReduced");
        }

        private GcAnalyzer GetAnalyzer()
        {
            var ana = WindowContext.Instance.CurrentAnalyzer;
            // An analyzer without a non-blank serial number or without an IP address counts as
            // none, because both values go into every DataloggerAccess call below.
            if (ana == null || string.IsNullOrWhiteSpace(ana.SerialNumber) || ana.IpAddress == null)
                return null;

            return ana;
        }

        public bool? CurrentLogAll
        {
            get 
            {
                var ana = GetAnalyzer();
                // With no usable analyzer this getter gives null, while CurrentLogReduced gives
                // false in the same case.
                if (ana == null) return null;
                return DLInstance.IsCycleLoggingAll(ana.IpAddress.ToString(), ana.SerialNumber, ana.Name);
            }

            set
            {
                var ana = GetAnalyzer();
                // A null value coming from the binding is ignored, and no change is raised.
                if (ana == null || !value.HasValue)
                    return;
                DLInstance.SetCycleLoggingAll(ana.IpAddress.ToString(), ana.SerialNumber, ana.Name, value.Value);
                Update();
            }
        }

        public bool? CurrentLogReduced
        {
            get 
            {
                var ana = GetAnalyzer();
                if (ana == null)
                    return false;
                return DLInstance.IsCycleLoggingReduced(ana.IpAddress.ToString(), ana.SerialNumber, ana.Name);
            }
            
            set
            {
                var ana = GetAnalyzer();
                if (ana == null || !value.HasValue)
                    return;
                DLInstance.SetCycleLoggingReduced(ana.IpAddress.ToString(), ana.SerialNumber, ana.Name, value.Value);
                Update(); 
            }
        }
    }
    
}
