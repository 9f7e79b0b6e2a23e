/*
 * Code-behind and view model for the train list of the current application. The control creates
 * its own view model as its data context. When the application changes, the view model exposes the
 * application's train list and wraps it in a data grid collection view, or clears both. Setting
 * the current train also loads that train's assigned modules, and changing the selection
 * re-evaluates whether Delete is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Csla;
using Microsoft.Practices.Composite.Presentation;
using Microsoft.Practices.Composite.Presentation.Commands;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Xceed.Wpf.DataGrid;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for TrainUC.xaml
    /// </summary>
    public partial class TrainUC : UserControl
    {
        public TrainUC()
        {
            InitializeComponent();
            // The control always builds its own view model rather than inheriting a data context
            // from its parent.
            this.DataContext = new TrainVM();
        }
    }

    public class TrainVM : PresentationLogic.BaseUserControls.GcViewModel
    {
        private GcTrainList trains;
        private IEnumerable<object> selectedItems;
        private GcTrain currentItem;
        private GcTrainElement[] currentTrainElements;

        public DelegateCommand AddCommand { get; private set; }
        public DelegateCommand DeleteCommand { get; private set; }

        public TrainVM()
            : base(true)
        {
            AddCommand = new DelegateCommand(delegate(object x)
            {
                // Assigning through the CurrentItem setter makes the new train current and also
                // loads its assigned modules.
                CurrentItem = CurrentApplication.TrainList.AddItem();
            
            }, delegate(object x) { return CurrentApplication != null; });

            DeleteCommand = new DelegateCommand(delegate(object x)
            {
                // The selection is copied to an array first, since deleting trains may change
                // SelectedItems while it is being walked. Each element is cast to GcTrain in the
                // loop.
                var iList = SelectedItems.ToArray();
                foreach (GcTrain vrc in iList)
                {
                    CurrentApplication.DeleteTrain(vrc);
                }
            }, delegate(object x) { return CurrentApplication != null && SelectedItems != null && SelectedItems.Count() > 0; });
        }

        protected override void OnApplicationChanged()
        {
            if (CurrentApplication != null)
            {
                Trains = CurrentApplication.TrainList;

                Xceed.Wpf.DataGrid.DataGridCollectionViewSource dgcv = new DataGridCollectionViewSource();
                dgcv.Source = Trains;
                CollectionViewSource = dgcv;
            }
            else
            {
                Trains = null;
                CollectionViewSource = null;
                // The filter is reset only in this branch, when no application is set.
                CollectionViewSourceFilter = null;
            }

            // Add's enabled state depends on CurrentApplication, so it is refreshed on every
            // application change.
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }
        }

        public GcTrainList Trains
        {
            get { return trains; }
            set { SetField(ref trains, value, "Trains"); }
        }

        public IEnumerable<object> SelectedItems
        {
            get
            {
                return selectedItems;
            }
            set
            {
                SetField(ref selectedItems, value, "SelectedItems");
                // Delete's predicate counts SelectedItems, so every assignment re-evaluates it.
                DeleteCommand.RaiseCanExecuteChanged();
            }
        }

        public GcTrain CurrentItem
        {
            get { return currentItem; }
            set
            {
                SetField(ref currentItem, value, "CurrentItem");

                // A null current train gives null elements; otherwise the elements are the train's
                // assigned modules.
                this.CurrentTrainElements = (CurrentItem == null) ? null : CurrentItem.AssignedModules();
            }
        }

        public GcTrainElement[] CurrentTrainElements
        {
            get { return currentTrainElements; }
            set { SetField(ref currentTrainElements, value, "CurrentTrainElements"); }
        }
    }
}
