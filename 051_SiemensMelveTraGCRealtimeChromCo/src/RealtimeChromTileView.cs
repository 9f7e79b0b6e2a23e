/*
 * Shows one realtime chromatogram view per detector of an application as chart tiles, with a
 * toolbar that starts, stops, pauses, resumes and clears them as a group. The detector list and
 * the toolbar are built on the first resize. Init reads app_detector for the application id and
 * keys a RealtimeChromView by each detector id. Group actions loop over every view, then recompute
 * which buttons are enabled from the views' statuses; a view's PropertyChanged triggers the same
 * recompute. One master setting is edited in dialogs, and each view is handed its own ShallowCopy
 * of it.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.DbAccess;
using Siemens.MelveTra.GC.CustomControl;
using Siemens.MelveTra.GC.ChartControl;
using Siemens.MelveTra.GC.CompositeChartControl;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.ComponentModel;


namespace Siemens.MelveTra.GC.RealtimeChromControl
{
	public class RealtimeChromTileView: ChartTileView
	{
		private bool _useSimulation = false;
		/// <summary>
		/// Set only at the end of Init, so OnResize runs the detector query and toolbar setup once.
		/// </summary>
		private bool _initialized = false;
		private RtrdbConnection _connection = null;
		/// <summary>
		/// Null until Init runs; the same rows are later passed to the Start dialog so the user can
		/// pick detectors.
		/// </summary>
		private DataTable _app_detector = null;
		private int _appId = -1;
		/// <summary>
		/// The master setting, replaced by the dialog's result on OK; views and dialogs receive
		/// ShallowCopy results of it.
		/// </summary>
		private RealtimeChromSetting _setting = new RealtimeChromSetting();

		private ImageButton _ibStart = new ImageButton("Start...");
		private ImageButton _ibStopAll = new ImageButton("Stop All");
		private ImageButton _ibPauseAll = new ImageButton("Pause All");
		private ImageButton _ibResumeAll = new ImageButton("Resume All");
		private ImageButton _ibClearAll = new ImageButton("Clear All");

		/// <summary>
		/// Empty until Init, so Stop and the group actions do nothing before the first resize.
		/// </summary>
		private Dictionary<int, RealtimeChromView> _realtimeChroms = new Dictionary<int, RealtimeChromView>();
		private List<int> _selectedDetectorIdList;

		public RealtimeChromTileView(RtrdbConnection connection, int appId)
		{
			_connection = connection;
			_appId = appId;
			this.BackColor = Color.White;
		}

		/// <summary>
		/// A view that shows the tiles of the detectors in detIdList only; null shows them all.
		/// </summary>
		public RealtimeChromTileView(RtrdbConnection connection, int appId, List<int> detIdList)
			: this(connection, appId)
		{
			_selectedDetectorIdList = detIdList;
		}

		/// <summary>
		/// The detectors whose tiles are shown; null shows every detector's tile.
		/// </summary>
		public List<int> SelectedDetectorIdList
		{
			get { return _selectedDetectorIdList; }
			set
			{
				_selectedDetectorIdList = value;
				// Re-applies visibility at once; before Init no views exist yet, but the grid
				// layout is still updated.
				ShowSelectedDetectors();
			}
		}

		private void ShowSelectedDetectors()
		{
			foreach (KeyValuePair<int, RealtimeChromView> pair in _realtimeChroms)
			{
				// Views are hidden, not removed: with a list of {3, 5} and detectors 3, 4 and 5,
				// detector 4 is hidden but still reached by StopAll, PauseAll and Start.
				pair.Value.Visible = _selectedDetectorIdList == null || _selectedDetectorIdList.Contains(pair.Key);
			}
			Grid.UpdateLayout();
		}

		public void Stop()
		{
			// Unlike StopAll, this leaves the toolbar buttons as they are.
			foreach(RealtimeChromView rchromView in _realtimeChroms.Values)
			{
				rchromView.Stop();
			}
		}

		protected override void OnResize(EventArgs e)
		{
			if(!_initialized)
			{
				// Deferring Init to the first resize means a UseSimulation value set after
				// construction but before the first resize still reaches the views.
				Init();
			}
			base.OnResize (e);

		}

		public int ApplicationId
		{
			get
			{
				return _appId;
			}
		}

		/// <summary>
		/// Read only when Init creates the views; changing it afterwards does not affect views that
		/// already exist.
		/// </summary>
		public bool UseSimulation
		{
			get
			{
				return _useSimulation;
			}
			set
			{
				_useSimulation = value;
			}
		}

		private void StartButton_Click(object sender, EventArgs e)
		{
			Start();
		}

		private void StartButton_KeyDown(object sender, KeyEventArgs e)
		{
			// Return on a focused button runs the same action as a click, and Handled keeps the
			// key from further processing.
			if(e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				
				Start();
			}
		}

		private void SettingButton_Click(object sender, EventArgs e)
		{
			ShowSettingDlg();
		}

		private void SettingButton_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				
				ShowSettingDlg();
			}
		}

		private void StopAllButton_Click(object sender, EventArgs e)
		{
			StopAll();
		}

		private void StopAllButton_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				
				StopAll();
			}
		}

		private void PauseAllButton_Click(object sender, EventArgs e)
		{
			PauseAll();
		}

		private void PauseAllButton_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				
				PauseAll();
			}
		}

		private void ResumeAllButton_Click(object sender, EventArgs e)
		{
			ResumeAll();
		}

		private void ResumeAllButton_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				
				ResumeAll();
			}
		}

		private void ClearAllButton_Click(object sender, EventArgs e)
		{
			ClearAll();
		}

		private void ClearAllButton_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				
				ClearAll();
			}
		}

		private void RealtimeChrom_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Any single view's change recomputes every button from the status of all views.
			UpdateToolBarButtons();

			InvalidateToolbarControls();
		}

		private void Init()
		{
			
			string sql = "select application_id, id, name from app_detector where application_id = " + _appId.ToString();
			_app_detector = _connection.CreateStaticTable(sql);

			int detectorId;
			string name;
			RealtimeChromView realtimeChromView;
			foreach(DataRow dr in _app_detector.Rows)
			{
				// A null id makes this cast throw; a null name becomes an empty string. A duplicate detector id makes the
				// dictionary Add below throw after the view has already been added to the tile.
				detectorId = (int)dr["id"];
				// A null id makes the cast throw; a null name becomes an empty string.
				name = Convert.ToString(dr["name"]);

				realtimeChromView = new RealtimeChromView(_connection, _appId, detectorId, name);
				realtimeChromView.ZoomChart.BackColor = this.BackColor;
				// The simulation flag is copied once at creation.
				realtimeChromView.UseSimulation = this.UseSimulation;

				realtimeChromView.PropertyChanged += new PropertyChangedEventHandler(RealtimeChrom_PropertyChanged);
				
				this.Add(realtimeChromView, false);

				_realtimeChroms.Add(detectorId, realtimeChromView);
			}

			// Applies a detector list given to the constructor now that the views exist.
			ShowSelectedDetectors();

			this.ToolBar.BackColor = Color.LightBlue;

			{
				ImageButton ib;
				ib = new ImageButton("|");
				ib.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
				// A label-only separator placed before the action buttons.
				ib.IsUsedAsLabel = true;
				this.ToolBar.Controls.Add(ib);

				_ibStart.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
				_ibStart.Click += new EventHandler(StartButton_Click);
				_ibStart.KeyDown += new KeyEventHandler(StartButton_KeyDown);
				this.ToolBar.Controls.Add(_ibStart);

				ib = new ImageButton("Settings...");
				ib.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
				ib.Click += new EventHandler(SettingButton_Click);
				ib.KeyDown += new KeyEventHandler(SettingButton_KeyDown);
				this.ToolBar.Controls.Add(ib);

				_ibStopAll.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
				_ibStopAll.Click += new EventHandler(StopAllButton_Click);
				_ibStopAll.KeyDown += new KeyEventHandler(StopAllButton_KeyDown);
				// No view is running yet, so Stop All, Pause All and Resume All start disabled,
				// while Start and Clear All stay enabled.
				_ibStopAll.Enabled = false;
				this.ToolBar.Controls.Add(_ibStopAll);

				_ibPauseAll.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
				_ibPauseAll.Click += new EventHandler(PauseAllButton_Click);
				_ibPauseAll.KeyDown += new KeyEventHandler(PauseAllButton_KeyDown);
				_ibPauseAll.Enabled = false;
				this.ToolBar.Controls.Add(_ibPauseAll);

				_ibResumeAll.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
				_ibResumeAll.Click += new EventHandler(ResumeAllButton_Click);
				_ibResumeAll.KeyDown += new KeyEventHandler(ResumeAllButton_KeyDown);
				_ibResumeAll.Enabled = false;
				this.ToolBar.Controls.Add(_ibResumeAll);

				_ibClearAll.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
				_ibClearAll.Click += new EventHandler(ClearAllButton_Click);
				_ibClearAll.KeyDown += new KeyEventHandler(ClearAllButton_KeyDown);
				this.ToolBar.Controls.Add(_ibClearAll);

				


				_initialized = true;
			}
		}

		private void Start()
		{
			// This dialog gets the detector table so the user can choose which detectors to start;
			// the other dialog, in ShowSettingDlg, gets only the setting.
			RealtimeChromSettingDlg dlg = new RealtimeChromSettingDlg(_setting.ShallowCopy(), _app_detector);
			if(dlg.ShowDialog() == DialogResult.OK)
			{
				_setting = dlg.Setting;
				// Stays false when the user selects no detector, and then the toolbar is left
				// unchanged.
				bool ok = false;

				foreach(RealtimeChromView rchromView in _realtimeChroms.Values)
				{
					if(dlg.SelectedDetectorIdList.Contains(rchromView.DetectorId))
					{
						rchromView.Setting = _setting.ShallowCopy();
						rchromView.Start();

						ok = true;
					}
				}

				if(ok)
				{
					// Set directly rather than through UpdateToolBarButtons: after a start nothing
					// is paused, so Resume All is off.
					_ibStart.Enabled = false;
					_ibStopAll.Enabled = true;
					_ibPauseAll.Enabled = true;
					_ibResumeAll.Enabled = false;

					InvalidateToolbarControls();
				}
			}
		}

		private void ShowSettingDlg()
		{
			RealtimeChromSettingDlg dlg = new RealtimeChromSettingDlg(_setting.ShallowCopy());
			if(dlg.ShowDialog() == DialogResult.OK)
			{
				_setting = dlg.Setting;
				foreach(RealtimeChromView rchromView in _realtimeChroms.Values)
				{
					// Every view gets the new setting, including hidden and running ones, but none
					// is started or stopped here.
					rchromView.Setting = _setting.ShallowCopy();
				}
			}

		}

		private void StopAll()
		{
			foreach(RealtimeChromView rchromView in _realtimeChroms.Values)
			{
				rchromView.Stop();
			}

			UpdateToolBarButtons();

			InvalidateToolbarControls();
		}
		
		private void PauseAll()
		{
			foreach(RealtimeChromView rchromView in _realtimeChroms.Values)
			{
				rchromView.Pause();
			}

			UpdateToolBarButtons();

			InvalidateToolbarControls();
		}

		private void ResumeAll()
		{
			foreach(RealtimeChromView rchromView in _realtimeChroms.Values)
			{
				rchromView.Resume();
			}

			UpdateToolBarButtons();

			InvalidateToolbarControls();
		}

		private void ClearAll()
		{
			DialogResult dr = MessageBox.Show("Clear realtime chromatogram buffer will stop all active realtime chromatogram display "
				+ "on all computers.", 
				"Realtime Chromatograms", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			// Cancel leaves the views and the buffers untouched.
			if(dr != DialogResult.OK)
			{
				return ;
			}

			// stop local views
			foreach(RealtimeChromView rchromView in _realtimeChroms.Values)
			{
				rchromView.Stop();
			}

			// Local views are stopped first, then the buffers are cleared through the shared
			// connection; no UpdateToolBarButtons call follows here.
			RealtimeChrom.ClearAllRealtimeBuffers(_connection);
		}

		private void UpdateToolBarButtons()
		{
			// hasStopped becomes true when any view has Started status. For views that are Started
			// and Paused, Pause All, Stop All and Resume All are enabled while Start and Clear All
			// are disabled. When no view is Started or Paused, only Start and Clear All are
			// enabled.
			bool hasStopped = false;
			bool hasPaused = false;
			foreach(RealtimeChromView rchromView in _realtimeChroms.Values)
			{
				if(rchromView.Status == RealtimeChromStatus.Paused)
				{
					hasPaused = true;
				}
				else if(rchromView.Status == RealtimeChromStatus.Started)
				{
					hasStopped = true;
				}
			}

			_ibPauseAll.Enabled = hasStopped;
			_ibResumeAll.Enabled = hasPaused;
			_ibStopAll.Enabled = hasStopped;

			_ibStart.Enabled = !hasPaused && !hasStopped;
			_ibClearAll.Enabled = !hasPaused && !hasStopped;
		}

		private void InvalidateToolbarControls()
		{
			// Invalidates every toolbar control so that changes to Enabled are redrawn right away.
			foreach(object o in this.ToolBar.Controls)
			{
				(o as Control).Invalidate();
			}
		}
	}
}
