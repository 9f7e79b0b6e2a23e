/*
 * Drives a master-detail grid of GcProgramParameter items for the current analyzer. InitDgcv wraps
 * the analyzer's ProgramParameterList in a new DataGridCollectionViewSource and rebuilds it
 * whenever the analyzer changes, and the Add and Delete commands edit that same list. When the
 * current item or one of its properties changes, EvaluateCurrentItem updates the stream choices
 * and the two visibility flags the view binds to. Selection and analyzer changes refresh the
 * enabled state of the commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.BusinessLogic.Interfaces;
using Xceed.Wpf.DataGrid;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class ProgramParameterVM : GcMasterDetailVM<GcProgramParameter>
    {
        public ICommand AddCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        /// <summary>
        /// These are the bound application choices, and they are rebuilt from the current analyzer
        /// each time a new collection is evaluated.
        /// </summary>
        List<AppInfoPair> _installedApplications = new List<AppInfoPair>();
        List<StreamInfoPair> _streams = new List<StreamInfoPair>();
        /// <summary>
        /// Starts true, and EvaluateCurrentItem then sets it from the current item's application
        /// and stream.
        /// </summary>
        private bool _showStreamSelection = true;
        private bool _showIdInTable;

        public ProgramParameterVM()
        {
            // Builds the view before the commands exist, and with no analyzer yet the grid source
            // is null.
            InitDgcv();

            AddCommand = new DelegateCommand(
                x =>
                {
                    #region AddCommand

                    // AddItem returns the new parameter, which is made current so the detail view
                    // shows it at once.
                    var l = CurrentAnalyzer.ProgramParameterList.AddItem();
                    CollectionView.MoveCurrentTo(l);

                    #endregion

                },
                x => CurrentAnalyzer != null
                );

            DeleteCommand = new DelegateCommand(
                x =>
                {
                    #region DeleteCommand

                    var l = CurrentAnalyzer.ProgramParameterList;

                    // Matches are collected first and removed afterwards, so the loop over
                    // SelectedItems never runs while the list is being changed. Entries that are
                    // not GcProgramParameter, or are no longer in the list, are skipped.
                    var toDelete = new List<GcProgramParameter>();
                    foreach (var item in SelectedItems)
                    {
                        var log = item as GcProgramParameter;
                        if (log != null && l.Contains(log))
                        {
                            toDelete.Add(log);
                        }
                    }

                    foreach (var item in toDelete)
                    {
                        l.Remove(item);
                    }

                    #endregion

                },
                x =>
                    CurrentAnalyzer != null
                    && SelectedItems != null && SelectedItems.Count() > 0
                );
        }


        protected override void OnAnalyzerChanged()
        {
            base.OnAnalyzerChanged();
            // Rebuilt after the base handling so the grid points at the new analyzer's list, or at
            // nothing when the analyzer is null.
            InitDgcv();

            // Add depends on the current analyzer.
            if (AddCommand != null)
                ((DelegateCommand)AddCommand).RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Each call creates a fresh view source instead of changing the Source of the old one, and
        /// passes it to the base class.
        /// </summary>
        public void InitDgcv()
        {

            DataGridCollectionViewSource dgcv = new DataGridCollectionViewSource();
            if (CurrentAnalyzer != null)
            {
                dgcv.Source = CurrentAnalyzer.ProgramParameterList;
            }
            else
            {
                dgcv.Source = null;
            }

            base.InitDgcv(dgcv);
        }

        public List<AppInfoPair> InstalledApplications
        {
            get
            {
                return _installedApplications;
            }
            set
            {
                // The name string given to SetField must match the property name, or bindings will
                // not see the change.
                SetField<List<AppInfoPair>>(ref _installedApplications, value, "InstalledApplications");
            }
        }

        public List<StreamInfoPair> AppStreams
        {
            get
            {
                return _streams;
            }
            set
            {
                SetField<List<StreamInfoPair>>(ref _streams, value, "AppStreams");
            }
        }

        public bool ShowStreamSelection
        {
            get
            {
                return _showStreamSelection;
            }
            set
            {
                SetField<bool>(ref _showStreamSelection, value, "ShowStreamSelection");
            }


        }

        public bool ShowIdInTable
        {
            get
            {
                return this._showIdInTable;
            }
            set
            {
                SetField<bool>(ref this._showIdInTable, value, "ShowIdInTable");
            }
        }

        protected override void EvaluateNewCollection()
        {
            base.EvaluateNewCollection();

            // Recomputed after the base step so the application choices match the analyzer whose
            // list was just loaded.
            InstalledApplications = AppInfoPair.BuildListWithAdditional(this.CurrentAnalyzer);
        }

        /// <summary>
        /// An empty PropertyName means the whole item is new, so both handlers run. Otherwise only
        /// the handler for the changed property runs; for example, a change to ApplicationId leaves
        /// ShowIdInTable untouched.
        /// </summary>
        protected override void EvaluateCurrentItem(EvaluateCurrentItemArgument argument)
        {
            // With no current item, the stream list is cleared and both optional sections are
            // hidden.
            if (Current == null)
            {
                AppStreams = null;
                ShowIdInTable = false;
                ShowStreamSelection = false;
                return;
            }
            if (argument.PropertyName == GcProgramParameter.applicationIdProperty.Name || argument.PropertyName == string.Empty)
            {
                this.CurrentApplicationIdChanged();
            }
            if (argument.PropertyName == GcProgramParameter.tableToQueryProperty.Name || argument.PropertyName == string.Empty)
            {
                this.CurrentTableToQueryChanged();
            }
        }

        protected override void EvaluateSelectionChanged()
        {
            base.EvaluateSelectionChanged();
            // Delete's enabled state depends on SelectedItems, so it is re-queried on every
            // selection change.
            var deleteCommand = this.DeleteCommand as DelegateCommand;
            if (deleteCommand != null)
            {
                deleteCommand.RaiseCanExecuteChanged();
            }

        }

        private void CurrentApplicationIdChanged()
        {
            #region StreamCombobox
            // A null result means the current item's ApplicationId matches no application of the
            // current analyzer.
            GcApplication application = this.CurrentAnalyzer.GetApplicationById(Current.ApplicationId);
            if (application != null)
            {
                var l = StreamInfoPair.BuildListWithAdditional(application);

                ShowStreamSelection = true;
                AppStreams = l;
            }
            else
            {
                if (!Current.IsNew && Current.StreamId == -1) // the application is removed but the streamid points to a deleted stream
                {
                    ShowStreamSelection = true;

                    //this is a hack to generate the -1 entry (StreamID) of the list at the correct position (not at the end)
                    //it is essential that this entry (-1,? ) must be in the list when displaying the saved program parameter
                    var l = StreamInfoPair.BuildListWithAdditional(null);
                    AppStreams = l;

                }
                else
                {
                    // A new item, or one whose StreamId is not -1, gets an empty, hidden stream
                    // list.
                    ShowStreamSelection = false;

                    AppStreams = new List<StreamInfoPair>();
                }
            }
            #endregion

        }

        private void CurrentTableToQueryChanged()
        {
            if (Current.TableToQuery == ProgramParameterTableToQueryType.NULL || Current.TableToQuery == ProgramParameterTableToQueryType.Unknown)
            {
                // query or continuous aggregates --> "ID in table" is not needed
                this.ShowIdInTable = false;
            }
            else
            {
                // state, interval or timestamp aggregates --> "ID in table" is needed
                this.ShowIdInTable = true;
            }
        }
    }
}
