/*
 * Modal dialog for picking a stream that has a stored chromatogram for one GC application, from
 * the latest, archived or simulation data. Radio buttons set ChromSource, which raises change
 * notifications for the bound view source and the import button state, then refreshes which grid
 * columns are shown. The latest and simulation views over the analyzer's stream table are built on
 * first request and cached, and are filtered to this application's streams that have a matching
 * row in the corresponding chromatogram table. Import or a row double-click copies the current
 * row's stream id or cycle time into StreamId or CycleTime before setting DialogResult, so callers
 * read those properties after the dialog closes.
 */
using System.ComponentModel;
using Xceed.Wpf.DataGrid;
using System.Data;
using DataRow = System.Data.DataRow;
using System.Linq;

namespace Siemens.MelveTra.GC.PresentationLogic.ApplicationView
{
	/// <summary>
	/// Interaction logic for ChromImportDlg.xaml
	/// </summary>
	public partial class ChromImportDlg : System.Windows.Window, INotifyPropertyChanged
	{
		/// <summary>
		/// Latest is the enum's default value, so the dialog starts on it until a radio button
		/// changes the source.
		/// </summary>
		public enum ChromSourceType
		{
			Latest,
			Archived,
			Simulation
		}
		private ChromSourceType _chromSource;
		private GcModel.GcApplication _gcApplication;

		/// <summary>
		/// DataContext is set to the dialog itself so the XAML bindings resolve against its own
		/// properties; the column layout is applied once the window has loaded.
		/// </summary>
		public ChromImportDlg(GcModel.GcApplication app)
		{
			InitializeComponent();
			Title = string.Format(
				"Import chromatogram from {0} - {1}({2})",
				Siemens.MelveTra.GC.GcModel.AnalyzerContext.Analyzer.Name,
				app.Name,
				app.Id
			);
			_gcApplication = app;
			Owner = System.Windows.Application.Current.MainWindow;
			DataContext = this;

			Loaded += new System.Windows.RoutedEventHandler(ChromImportDlg_Loaded);
		}

		public ChromSourceType ChromSource
		{
			get { return _chromSource; }
			set {
				// Re-selecting the current source raises no notifications and does not refresh the
				// columns.
				if (_chromSource != value) {
					_chromSource = value;
					OnPropertyChanged("ChromCollectionViewSource");
					OnPropertyChanged("EnableImportButton");
					Update();
				}
			}
		}

		public bool EnableImportButton
		{
			get
			{
				// False when the current source has no view source, or when its view has no
				// current item.
				return ChromCollectionViewSource != null && ChromCollectionViewSource.View.CurrentItem != null;
			}
		}

		private DataGridCollectionViewSource _latestChromCollectionViewSource;
		private DataGridCollectionViewSource _archivedChromCollectionViewSource;
		private DataGridCollectionViewSource _simulationChromCollectionViewSource;
		public DataGridCollectionViewSource ChromCollectionViewSource
		{
			get
			{
				switch (ChromSource)
				{
					case ChromSourceType.Latest:
                        if (_latestChromCollectionViewSource == null) {
                            _latestChromCollectionViewSource = new DataGridCollectionViewSource();
                            _latestChromCollectionViewSource.Source = GcModel.AnalyzerContext.Analyzer.DbConnection.stream;
                            // A stream row with this application's id and stream_id 3 passes only
                            // if the chromatogram table holds a row with the same application id
                            // and stream_id 3.
                            _latestChromCollectionViewSource.View.Filter = item =>
                                StreamHasChromatogram(item as DataRowView, GcModel.AnalyzerContext.Analyzer.DbConnection.chromatogram);
                        }
					    return _latestChromCollectionViewSource;

					case ChromSourceType.Archived:
						return _archivedChromCollectionViewSource;

					case ChromSourceType.Simulation:
                        if (_simulationChromCollectionViewSource == null) {
                            _simulationChromCollectionViewSource = new DataGridCollectionViewSource();
                            _simulationChromCollectionViewSource.Source = GcModel.AnalyzerContext.Analyzer.DbConnection.stream;
                            _simulationChromCollectionViewSource.View.Filter = item =>
                                StreamHasChromatogram(item as DataRowView, GcModel.AnalyzerContext.Analyzer.DbConnection.sim_chrom);
                        }
					    return _simulationChromCollectionViewSource;

					default:
						break;
				}
				return null;
			}
		}

        	/// <summary>
        	/// Written only by UpdateReturnProperties; callers read it after the dialog closes.
        	/// </summary>
        	public int StreamId
	        {
		        get; set;
	        }

            public System.DateTime CycleTime
            {
                get; set;
            }

		private void ChromImportDlg_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
			Update();
		}

		private void RadioButton_Checked(object sender, System.Windows.RoutedEventArgs e)
		{
			// The switch matches on the control's Name, so the XAML names must equal these
			// strings, and any other name is ignored.
			switch ((sender as System.Windows.Controls.RadioButton).Name)
			{
				case "_rbLatest":
					ChromSource = ChromSourceType.Latest;
					break;
				case "_rbArchived":
					ChromSource = ChromSourceType.Archived;
					break;
				case "_rbSimulation":
					ChromSource = ChromSourceType.Simulation;
					break;
				default:
					break;
			}
		}

		private void _btnImport_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			UpdateReturnProperties();
			// Setting DialogResult to true closes a dialog opened with ShowDialog and reports
			// acceptance to the caller.
			DialogResult = true;
		}

		private void DataRow_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			UpdateReturnProperties();
			DialogResult = true;
		}

		#region property changed
		public event PropertyChangedEventHandler PropertyChanged;
		private void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
        #endregion

        #region private method
		/// <summary>
		/// Both columns are unboxed with (int), so a non-int value or DBNull throws. The whole
		/// chromatogram table is scanned once for each stream row that is tested.
		/// </summary>
		private bool StreamHasChromatogram(DataRowView streamRow, DataTable chromTable)
		{
			return (int)streamRow["application_id"] == _gcApplication.Id
				&& chromTable.AsEnumerable().Any(chromRow =>
					(int)chromRow["application_id"] == _gcApplication.Id
					&& (int)chromRow["stream_id"] == (int)streamRow.Row["stream_id"]);
		}

		/// <summary>
		/// Latest shows the stream, alarm, warning and cycle columns plus the label options;
		/// Simulation keeps only the stream name and id; Archived shows only the archive columns.
		/// </summary>
		private void Update()
		{
			switch (ChromSource)
			{
				case ChromSourceType.Latest:
					_dgcStreamName.Visible = true;
					_dgcStreamId.Visible = true;
					_dgcAlarm.Visible = true;
					_dgcWarning.Visible = true;
					_dgcCycleTime.Visible = true;
					_dgcArchiveDate.Visible = false;
					_dgcArchiveSource.Visible = false;
					_chromLabelOptions.Visibility = System.Windows.Visibility.Visible;
					break;
				case ChromSourceType.Archived:
					_dgcStreamName.Visible = false;
					_dgcStreamId.Visible = false;
					_dgcAlarm.Visible = false;
					_dgcWarning.Visible = false;
					_dgcCycleTime.Visible = false;
					_dgcArchiveDate.Visible = true;
					_dgcArchiveSource.Visible = true;
					_chromLabelOptions.Visibility = System.Windows.Visibility.Collapsed;
					break;
				case ChromSourceType.Simulation:
					_dgcStreamName.Visible = true;
					_dgcStreamId.Visible = true;
					_dgcAlarm.Visible = false;
					_dgcWarning.Visible = false;
					_dgcCycleTime.Visible = false;
					_dgcArchiveDate.Visible = false;
					_dgcArchiveSource.Visible = false;
					_chromLabelOptions.Visibility = System.Windows.Visibility.Collapsed;
					break;
				default:
					break;
			}
		}

        /// <summary>
        /// Only one result property is written per call, Latest and Simulation setting StreamId and
        /// Archived setting CycleTime, so the other property keeps whatever value it had before.
        /// </summary>
        private void UpdateReturnProperties()
        {
			switch (_chromSource) {
				case ChromSourceType.Latest:
				case ChromSourceType.Simulation:
					DataRow latestChrominfo = (ChromCollectionViewSource.View.CurrentItem as DataRowView).Row;
					StreamId = (int)latestChrominfo["stream_id"];
					break;
				case ChromSourceType.Archived:
					DataRow archivedChrominfo = (ChromCollectionViewSource.View.CurrentItem as DataRowView).Row;
					CycleTime = (System.DateTime)archivedChrominfo["cycle_time"];
					break;
				default:
					break;
			}
        }
        #endregion
    }
}
