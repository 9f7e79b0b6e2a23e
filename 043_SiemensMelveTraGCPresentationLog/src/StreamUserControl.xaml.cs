/*
 * Code-behind and view model for editing the streams of the current application in a master-detail
 * grid. The view model wraps the application's stream list in a data grid collection view and
 * rebuilds it whenever the application changes. After that it recomputes the list of selectable
 * valves. Add creates a stream and makes it current, and Delete removes the selected streams the
 * user confirms. Command availability is refreshed when the application or the selection changes.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using System.Linq;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for StreamUserControl.xaml
    /// </summary>
     public partial class StreamUserControl : UserControl
    {
        public StreamUserControl()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// StreamUserControlVM
    /// </summary>
    internal class StreamUserControlVM : GcMasterDetailVM<GcStream>
    {

        #region DelegateCommands
        public DelegateCommand AddCommand { get; private set; }

        public DelegateCommand DeleteCommand { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Parameterless constructor of VM.
        /// </summary>
        public StreamUserControlVM()
        {
            // This runs before the commands are assigned, which is why the overrides below check
            // the command for null before refreshing it.
            InitDgcv();

            // * Add Commandobject and Assigment
            // ***************************************************************
            this.AddCommand = new DelegateCommand(delegate(object x)
            {
                // The can-execute predicate below only enables this command when
                // CurrentApplication is set.
                GcStream newStream = CurrentApplication.StreamList.AddItem();
                // Moving the view's current item to the new stream makes it the current item of
                // the master-detail view.
                this.CollectionView.MoveCurrentTo(newStream);
            },
            delegate(object x)
            {
                return (this.CurrentApplication != null);
            });

            // * Delete Commandobject and Assigment
            // ***************************************************************
            this.DeleteCommand = new DelegateCommand(delegate(object x)
            {
                GcStreamList collection = this.CollectionView.SourceCollection as GcStreamList;
                // Confirmed streams are gathered first and removed only after the loop, so the
                // stream list is not changed while SelectedItems is still being enumerated.
                var toDelete = new List<GcStream>();
                foreach (var relationalField in this.SelectedItems)
                {
                    // The question is asked once for each selected stream. With three rows
                    // selected the user sees three dialogs, and only the rows answered Yes are
                    // collected.
                    var confirmationResult = MessageDialog.Show(MessageDialog.MessageDialogType.YesNo, "steMessage_StreamDelete_Main", "steMessage_StreamDelete_Detail");

                    if (confirmationResult == System.Windows.MessageBoxResult.Yes)
                    {
                        var field = relationalField as GcStream;
                        // Items that are not streams, or that are no longer in the bound list, are
                        // skipped.
                        if ((field != null) && (collection.Contains(field)))
                        {
                            toDelete.Add(field);
                        }
                    }
                }

                foreach (var field in toDelete)
                {
                    collection.Remove(field);
                }
            },
            delegate(object x)
            {
                // Delete is enabled only when an application is set and at least one row is
                // selected.
                return (this.CurrentApplication != null) && (this.SelectedItems != null) && (this.SelectedItems.Count() > 0);
            });
        }

        /// <summary>
        /// Initializes the dgcv.
        /// </summary>
        public void InitDgcv()
        {
            // A new view source is built on every call, so the grid is rebound rather than updated
            // in place. With no application the source is null and the grid shows nothing.
            var myDgcv = new Xceed.Wpf.DataGrid.DataGridCollectionViewSource();

            if (this.CurrentApplication != null)
            {
                myDgcv.Source = this.CurrentApplication.StreamList;
            }
            else
            {
                myDgcv.Source = null;
            }

            this.InitDgcv(myDgcv);
        }


        /// <summary>
        /// Evaluate Selection Changed
        /// </summary>
        protected override void EvaluateSelectionChanged()
        {
            base.EvaluateSelectionChanged();

            // Delete's predicate depends on SelectedItems, so its enabled state is re-evaluated on
            // every selection change.
            if (this.DeleteCommand != null)
            {
                this.DeleteCommand.RaiseCanExecuteChanged();
            }
        }


        /// <summary>
        /// Evaluates the state of the application changed.
        /// </summary>
        protected override void OnApplicationChanged()
        {
            base.OnApplicationChanged();
            // The grid is rebound to the new application's streams before EvaluateNewCollection
            // recomputes the valve list.
            this.InitDgcv();
            this.EvaluateNewCollection();
        }

        /// <summary>
        /// Evaluate New Collection
        /// </summary>
        protected override void EvaluateNewCollection()
        {
            base.EvaluateNewCollection();
            this.EvaluateAvailableValves();
        }

        private void EvaluateAvailableValves()
        {
            if ((this.CurrentApplication != null) && (this.CurrentApplication != null))
            {
                var valveList = this.CurrentApplication.ApplicationHardware.DigitalOutputList;
                var placeholder = GcDigitalOutput.BuildPlaceholder();

                // Keeps only valves not owned by the controller, sorted by Id, with the
                // placeholder inserted first. For example, outputs with Ids 5, 2 and 7, where 7 is
                // controller-owned, give the list placeholder, 2, 5.
                var tmpList = valveList.Where(obj => obj.IsControllerOwned() == false).OrderBy(obj => obj.Id).ToList();
                tmpList.Insert(0, placeholder);
                this.AvailableValves = tmpList;
            }
            else
            {
                // Without an application there are no valves to offer, so the choice list is
                // cleared.
                this.AvailableValves = null;
            }
        }

        private IList<GcDigitalOutput> _availableValves;
        /// <summary>
        /// The setter goes through SetField with the property name, so bound controls can be
        /// notified when the whole list is replaced.
        /// </summary>
        public IList<GcDigitalOutput> AvailableValves
        {
            get
            {
                return this._availableValves;
            }

            set
            {
                // ReSharper disable once ExplicitCallerInfoArgument
                this.SetField(ref this._availableValves, value, "AvailableValves");
            }
        }
        #endregion
    }
}
