/*
 * Runs a WPF dialog where the user moves peak annotation options between an available list and a
 * selected list by flipping each option's Show flag. Both collection view sources wrap the same
 * PeakAnnotationOptionList, and their filters split it by Show, so changing the flag and
 * refreshing both views moves an item from one list to the other. Add and Remove enable Apply.
 * Apply calls Save on the option object and disables itself again. DecimalsVisibility is
 * recomputed and announced whenever the selected list's selection changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.ComponentModel;

namespace Siemens.MelveTra.GC.ChromatogramModule
{
    /// <summary>
    /// Interaction logic for ChromAnnotationOptionDlg.xaml
    /// </summary>
    public partial class ChromAnnotationOptionDlg : Window, INotifyPropertyChanged
    {
        #region Private fields

        /// <summary>
        /// Option object passed in by the caller; Add and Remove change its list items in place.
        /// </summary>
        ChromAnnotationOption _chromAnnotationOption;

        #endregion Private fields

        #region Construct and Loaded method

        public ChromAnnotationOptionDlg(ChromAnnotationOption option)
        {
            InitializeComponent();
            _chromAnnotationOption = option;

            // Both views share one list, and the filters use Show == false and Show == true, so
            // every option appears in exactly one of the two lists.
            _avaliablePeakAnnotations.Source = _chromAnnotationOption.PeakAnnotationOptionList;
            _avaliablePeakAnnotations.View.Filter = PeakAnnotationFilterAvailable;
            _selectedPeakAnnotations.Source = _chromAnnotationOption.PeakAnnotationOptionList;
            _selectedPeakAnnotations.View.Filter = PeakAnnotationFilterSelected;

            // Keeps bindings to DecimalsVisibility current, since that property has no setter to
            // raise change notices.
            SelectedPeakAnnotationListBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(SelectedPeakAnnotationListBox_SelectionChanged);

            // Lets XAML bindings reach this window's properties, such as the two view sources and
            // DecimalsVisibility.
            this.DataContext = this; //to bind this window and the top UI object

        }

        #endregion Construct and Loaded method

        #region Get/Set properties

        public ChromAnnotationOption ChromAnnotationOption
        {
            get { return _chromAnnotationOption; }
            set { _chromAnnotationOption = value; }
        }

        CollectionViewSource _avaliablePeakAnnotations = new System.Windows.Data.CollectionViewSource();
        public CollectionViewSource AvaliablePeakAnnotations
        {
            get { return _avaliablePeakAnnotations; }
            set { _avaliablePeakAnnotations = value; }
        }

        CollectionViewSource _selectedPeakAnnotations = new System.Windows.Data.CollectionViewSource();
        public CollectionViewSource SelectedPeakAnnotations
        {
            get { return _selectedPeakAnnotations; }
            set { _selectedPeakAnnotations = value; }
        }

        #endregion Get/Set properties

        #region Visibility Get Properties



        /// <summary>
        /// Visible only when an item is selected in the selected list and its Decimals is zero or
        /// more. For example, Decimals 2 gives Visible, while -1 or no selection gives Hidden,
        /// which keeps the control's layout space.
        /// </summary>
        public Visibility DecimalsVisibility
        {
            get
            {
                PeakAnnotationOption item = (PeakAnnotationOption)SelectedPeakAnnotationListBox.SelectedItem;
                if (item != null)
                {
                    if (item.Decimals >= 0)
                        return Visibility.Visible;
                    else
                        return Visibility.Hidden;
                }
                else
                    return Visibility.Hidden;
            }
        }
       
        #endregion Visibility Get Properties


        #region Events Handler
       

        /// <summary>
        /// Setting Show does not make a view re-run its filter, so both views are refreshed by hand
        /// to move the items across.
        /// </summary>
        void Add_Click(object sender, RoutedEventArgs e)
        {
            if (AvailablePeakAnnotationListBox.SelectedItems.Count > 0)
            {
                foreach (object item in AvailablePeakAnnotationListBox.SelectedItems)
                {
                    (item as PeakAnnotationOption).Show = true;
                }
                _avaliablePeakAnnotations.View.Refresh();
                _selectedPeakAnnotations.View.Refresh();
                _btnApply.IsEnabled = true;

            }

        }
        /// <summary>
        /// Mirrors Add_Click: Show false returns the selected items to the available view.
        /// </summary>
        void Remove_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedPeakAnnotationListBox.SelectedItems.Count > 0)
            {
                foreach (object item in SelectedPeakAnnotationListBox.SelectedItems)
                {
                    (item as PeakAnnotationOption).Show = false;
                }
                _avaliablePeakAnnotations.View.Refresh();
                _selectedPeakAnnotations.View.Refresh();
                _btnApply.IsEnabled = true;
            }
        }

        private void SelectedPeakAnnotationListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OnPropertyChanged("DecimalsVisibility");
        }

        /// <summary>
        /// Setting DialogResult closes a dialog opened with ShowDialog, and the caller receives
        /// true.
        /// </summary>
        private void _btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        /// <summary>
        /// Apply stays disabled until the next Add or Remove makes a change.
        /// </summary>
        private void _btnApply_Click(object sender, RoutedEventArgs e)
        {
            ChromAnnotationOption.Save();
            _btnApply.IsEnabled = false;
        }


        /// <summary>
        /// Cast assumes every list item is a PeakAnnotationOption.
        /// </summary>
        private bool PeakAnnotationFilterAvailable(object item)
        {
            PeakAnnotationOption option = (PeakAnnotationOption)item;
            if (option.Show == false)
                return true;
            else
                return false;
        }

        private bool PeakAnnotationFilterSelected(object item)
        {
            PeakAnnotationOption option = (PeakAnnotationOption)item;
            if (option.Show == true)
                return true;
            else
                return false;
        }

        #endregion Events Handler


        #region INotifyPropertyChanged implement

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copying nothing, it checks for subscribers before raising, since the event is null when
        /// no binding is attached.
        /// </summary>
        private void OnPropertyChanged(string prop)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }

        #endregion INotifyPropertyChanged implement

      
     


    }//End of class
}
