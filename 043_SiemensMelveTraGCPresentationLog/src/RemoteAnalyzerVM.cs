/*
 * View model for editing the current analyzer's remote analyzer list in a sorted master-detail
 * grid. The constructor builds the grid view source and the Add and Delete commands, and both
 * commands act on CurrentAnalyzer.RemoteAnalyzerList. When the base class reports a new analyzer,
 * the view source is rebuilt and Add is re-evaluated. A selection change re-evaluates Delete.
 */
using System.Linq;
using Microsoft.Practices.Composite.Presentation.Commands;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using System.Net;
using Xceed.Wpf.DataGrid;


namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// VM for the RemoteAnalyzer 
    /// </summary>
    public class RemoteAnalyzerVM : GcMasterDetailVM<GcRemoteAnalyzer>
    {
        #region public methods
        
        public DelegateCommand AddCommand { get; private set; }
        public DelegateCommand DeleteCommand { get; private set; }
              
        private GcRemoteAnalyzerList _remoteanalyzerList;

        /// <summary>
        /// Create a new instance of RemoteAnalyzerVM
        /// </summary>
        public RemoteAnalyzerVM()
            : base()
        {
            // The commands are still null at this point, and the overrides below test them for
            // null before raising CanExecuteChanged.
            InitDgcv();
       
            AddCommand = new DelegateCommand(x =>
            {
                GcRemoteAnalyzer remoteanalyzer = CurrentAnalyzer.RemoteAnalyzerList.AddItem();
                // Makes the item returned by AddItem the current row of the grid.
                CollectionView.MoveCurrentTo(remoteanalyzer);
            }, x => CurrentAnalyzer != null);

            DeleteCommand = new DelegateCommand(x =>
            {
                // The selection is copied first, so the loop never enumerates a collection that
                // the removals may change.
                object[] ItemsToBeDeleted = SelectedItems.ToArray();
                
                // The cast in this loop requires every selected object to be a GcRemoteAnalyzer.
                foreach (GcRemoteAnalyzer analyzer in ItemsToBeDeleted)
                {
                    CurrentAnalyzer.RemoteAnalyzerList.Remove(analyzer);
                }
                 
            },
            x => (CurrentAnalyzer != null) && (SelectedItems != null) && (SelectedItems.Count() > 0));

        }
        #endregion
        #region Public Methods

        public void InitDgcv()
        {
            DataGridCollectionViewSource dgcvsrc = new DataGridCollectionViewSource();
            // Without a current analyzer, the view source is handed to the base with no Source
            // set, so the grid shows no rows.
            if (CurrentAnalyzer != null)
            {
                dgcvsrc.Source = CurrentAnalyzer.RemoteAnalyzerList;
               
                dgcvsrc.SortDescriptions.Clear();
                // Rows are sorted by Id in ascending order by default.
                dgcvsrc.SortDescriptions.Add(new System.ComponentModel.SortDescription("Id", System.ComponentModel.ListSortDirection.Ascending));

                // IpAddress is declared as an IPAddress column sorted through IpAddressComparer
                // instead of the default comparison.
                DataGridItemProperty idxProp = new DataGridItemProperty();
                idxProp.Name = "IpAddress";
                idxProp.SortComparer = new IpAddressComparer();
                idxProp.DataType = typeof(IPAddress);
                dgcvsrc.ItemProperties.Add(idxProp);
                
                dgcvsrc.View.MoveCurrentToFirst();
            }
            base.InitDgcv(dgcvsrc);
        }

        protected override void OnAnalyzerChanged()
        {
            base.OnAnalyzerChanged();
            // Rebuilds the view source so the grid shows the new analyzer's list.
            InitDgcv();
            // Add depends on the current analyzer.
            if (AddCommand != null)
                AddCommand.RaiseCanExecuteChanged();
        }

        protected override void EvaluateSelectionChanged()
        {
            base.EvaluateSelectionChanged();
            if (DeleteCommand != null)
            {
                DeleteCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion
                          
        #region Public Properties

        public GcRemoteAnalyzerList RemoteAnalyzerList
        {
            get { return _remoteanalyzerList; }
            set
            {
                SetField(ref _remoteanalyzerList, value, "RemoteAnalyzerList");
            }
        }

        #endregion

    }
}
