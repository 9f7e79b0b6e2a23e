/*
 * A WPF dialog edits an ActivationModeFlags value through a private data object bound as its
 * DataContext. Callers read and write ActivationMode through the dialog, and the OK button ends it
 * with DialogResult true. SelectAll maps the flags to a three-state check box: All is checked,
 * None is cleared, and any other mix shows as indeterminate.
 */
using System;
using System.Linq;
using Siemens.MelveTra.GC.CommonUtilities;

using System.Windows;
using System.Windows.Controls;

using Microsoft.Win32;


using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Common;

namespace Siemens.MelveTra.GC.CycleEventsModule.Views
{
    /// <summary>
    /// Interaction logic for ActivationModeDlg.xaml
    /// </summary>
    public partial class ActivationModeDlg : Window
    {
        /// <summary>
        /// Goes through _dialogData so that setting it raises change notifications and the bound
        /// controls refresh.
        /// </summary>
        public ActivationModeFlags ActivationMode
        {
            get { return _dialogData.ActivationMode; }
            set { _dialogData.ActivationMode = value; }
        }

        DialogData _dialogData = new DialogData();

        public ActivationModeDlg()
        {
            InitializeComponent();
            this.DataContext = _dialogData;
        }

        void _btnOk_Click(object sender, RoutedEventArgs e)
        {
            // In WPF, setting DialogResult on a modal window closes it and makes ShowDialog return
            // true.
            this.DialogResult = true;
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox cbox = sender as CheckBox;
            // A three-state box cycling to indeterminate is forced to false, so users can only
            // check or clear it; indeterminate appears only through binding.
            if (!cbox.IsChecked.HasValue) cbox.IsChecked = false;
        }


        #region INotifyPropertyChanged Helper Class

        class DialogData : System.ComponentModel.INotifyPropertyChanged
        {
            /// <summary>
            /// The dialog starts with every mode selected unless the caller sets ActivationMode.
            /// </summary>
            private ActivationModeFlags _activationMode = ActivationModeFlags.All;

            public ActivationModeFlags ActivationMode
            {
                get
                {
                    return _activationMode;
                }
                set
                {
                    _activationMode = value;
                    // An empty property name tells WPF bindings that all properties changed, so
                    // SelectAll is re-read along with ActivationMode.
                    Notify("");
                }
            }

            public bool? SelectAll
            {
                get
                {
                    bool? _selectAll = null;
                    // Any combination other than exactly All or None leaves null, which shows the
                    // indeterminate state.
                    if (ActivationMode == ActivationModeFlags.All)
                    {
                        _selectAll = true;
                    }
                    else if (ActivationMode == ActivationModeFlags.None)
                    {
                        _selectAll = false;
                    }

                    return _selectAll;
                }

                set
                {
                    // Null is ignored, so an indeterminate value from the box never changes the
                    // flags.
                    if (value == true)
                    {
                        ActivationMode = ActivationModeFlags.All;
                    }
                    else if (value == false)
                    {
                        ActivationMode = ActivationModeFlags.None;
                    }
                }
            }

            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
            private void Notify(string prop)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(prop));
                }
            }
        }

        #endregion INotifyPropertyChanged Helper Class

    }
}
