using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

using Xceed.Wpf.DataGrid;

using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// <para>
    /// ViewModel class for External Results data.
    /// Holds the external result items and contains some editing features.
    /// </para>
    /// <para>
    /// Derives from the GcViewModel base class.
    /// </para>
    /// </summary>
    public class ExternalResultsVM : GcViewModel
    {
        #region constructor
        public ExternalResultsVM()
            : base(false)
        {
            /* fire base constructor without connecting to the CommandMonitor control */
            #region add and delete commands

            AddCommand = new DelegateCommand( x =>
            {
                // The add action dereferences CurrentAnalyzer without a check. It relies on the
                // CanExecute condition, and the new item becomes the current item.
                CurrentItem = CurrentAnalyzer.ExternalResultList.AddItem();
            }
            , x => CurrentAnalyzer != null);

            DeleteCommand = new DelegateCommand( x =>
            {
                // The snapshot keeps the loop stable while removal changes the selection. Elements
                // that are not GcExternalResult throw InvalidCastException.
                foreach (GcExternalResult item in SelectedItems.ToArray())
                {
                    CurrentAnalyzer.ExternalResultList.Remove(item);
                }
            }
            , x => CurrentAnalyzer != null && SelectedItems != null && SelectedItems.Any());

            // This runs after both commands are created, so the view and the unique field flag
            // match any analyzer present at construction.
            OnAnalyzerChanged();
            #endregion
        }

        #endregion

        #region public functions

        protected override void OnAnalyzerChanged()
        {
            if (CurrentAnalyzer != null)
            {

                DataGridCollectionViewSource dgcv = new DataGridCollectionViewSource();
                dgcv.Source = CurrentAnalyzer.ExternalResultList;
                // A new source is made for each analyzer. With no analyzer the view is cleared and
                // the unique fields are hidden.
                CollectionViewSource = dgcv;

                if (CurrentAnalyzer.Capabilities.Capabilities.RequiresAdditionalUniqueFieldsInExternalResults)
                {
                    ShowUniqueFields = true;
                }
                else
                {
                    ShowUniqueFields = false;
                }
            }
            else
            {
                CollectionViewSource = null;
                ShowUniqueFields = false;
            }
            // Add depends on the current analyzer.
            if (AddCommand != null)
                AddCommand.RaiseCanExecuteChanged();
        }

        #endregion

        #region properties

        #region Unique Fields

        private bool _showUniqueFields;
        public bool ShowUniqueFields
        {
            get { return _showUniqueFields; }
            set
            {
                SetField<bool>(ref _showUniqueFields, value, "ShowUniqueFields");
            }
        }

        #endregion

        #region selected items

        /// <summary>
        /// Holds the User Control's current Selected Items collection.
        /// This collection must exactly contain the same items that the user is currently
        /// selecting with the mouse.
        /// </summary>
        private IEnumerable<object> _selectedItems;

        public IEnumerable<object> SelectedItems
        {
            get { return _selectedItems; }
            set
            {
                SetField<IEnumerable<object>>(ref _selectedItems, value, "SelectedItems");
                /* Note: This is extremely important! Otherwise the enable/disable states of
                 * buttons will not work. */

                // command states
                DeleteCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

#region Current Item properties

        /// <summary>
            /// Holds the current item.
            /// </summary>
            private GcExternalResult _currentItem;
            public GcExternalResult CurrentItem
            {
                get { return _currentItem; }
                set
                {
                    // Clearing the field and announcing CurrentItemVM first makes bindings see a
                    // null view model before the new item's view model appears.
                    _currentItem = null;
                    OnPropertyChanged("CurrentItemVM");

                    SetField<GcExternalResult>(ref _currentItem, value, "CurrentItem");

                    OnPropertyChanged("CurrentItemVM");
                }
            }
        
            /// <summary>
            /// Holds an instance of a valueChangeHandler-enabled CHVM using the current item
            /// as Model (allows for change tracking on CH properties and description)
            /// </summary>
            public ExternalResultVM CurrentItemVM
            {
                get
                {
                    if (CurrentItem == null) { return null; }
                    // Each read creates a new ExternalResultVM, so two reads return different
                    // instances wrapping the same model.
                    return new ExternalResultVM() { Model = CurrentItem };
                }
            }
        #endregion

        #region Add and Delete Commands

        public DelegateCommand AddCommand { get; private set; }

        public DelegateCommand DeleteCommand { get; private set; }
        #endregion

        #endregion
    }

}
