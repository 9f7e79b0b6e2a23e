/*
 * Shows a live chromatogram for one detector by feeding a RealtimeChrom source into a single green
 * chart series. The first Start creates the series and the source together. Later Starts clear the
 * series and restart the source. Start, Stop, Pause and Resume set which of the four toolbar
 * buttons are enabled and publish Status through PropertyChanged. While running, the source's
 * "XData" and "YData" notifications are copied into the series; while paused, the series points at
 * snapshot lists so the trace stays frozen. The toolbar and the chart handlers are set up in Init
 * on the first resize, and a left click or a zoom box change on the chart pauses the display.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Siemens.MelveTra.GC.ChartControl;
using Siemens.MelveTra.GC.CompositeChartControl;
using Siemens.MelveTra.GC.CustomControl;
using Siemens.MelveTra.GC.DbAccess;
using Stopwatch = System.Diagnostics.Stopwatch;

namespace Siemens.MelveTra.GC.RealtimeChromControl
{
	public class RealtimeChromView : ChartZoomView, INotifyPropertyChanged
	{
		private RealtimeChromStatus 
			_status;

		/// <summary>
		/// Both stay -1 until the constructor assigns them.
		/// </summary>
		private int
			_appId = -1,
			_detId = -1;

		private RealtimeChromSetting 
			_setting = new RealtimeChromSetting();

		private Stopwatch
			_stopWatch = new Stopwatch();

		private RealtimeChrom
			_realtimeChrom = null;

		private bool 
			_useSimulation = false;

		private RtrdbConnection
			_connection = null;

		private string
			_detName = string.Empty;

		private ImageButton
			_ibStart = new ImageButton("Start"),
			_ibStop = new ImageButton("Stop"),
			_ibPause = new ImageButton("Pause"),
			_ibResume = new ImageButton("Resume");

		/// <summary>
		/// Created on the first Start together with _realtimeChrom and reused afterwards, so a
		/// non-null series implies a non-null source.
		/// </summary>
		private DataSeries
			_dataSeries = null;

		/// <summary>
		/// True only from Pause until Resume or Stop; while set, live updates from the source are
		/// ignored.
		/// </summary>
		private bool
			_paused = false;

		/// <summary>
		/// Snapshot lists, created on first use by PauseXData and PauseYData and reused by every
		/// later pause.
		/// </summary>
		private List<float>
			_pauseXData = null,
			_pauseYData = null;

		/// <summary>
		/// Makes sure Init adds the buttons and handlers only once.
		/// </summary>
		private bool _initialized = false;

		#region Constructors & Destructors

		/// <summary>
		/// Only stores the arguments; the toolbar and titles are built later in Init.
		/// </summary>
		public RealtimeChromView(RtrdbConnection connection, int appId, int detId, string detName)
		{
			_connection = connection;
			_appId = appId;
			_detId = detId;
			_detName = detName;
			ZoomChart.BackColor = Color.White;
		}

		#endregion

		#region Methods

		public void Start()
		{
			// Does nothing while the source is already running, including while paused.
			if (_realtimeChrom == null || !_realtimeChrom.IsStarted)
			{
				_ibStart.Enabled = false;
				_ibStop.Enabled = true;
				_ibPause.Enabled = true;
				_ibResume.Enabled = false;
				InvalidateCustomToolbarControls();
				if (_dataSeries == null)
				{
					_dataSeries = ZoomChart.CreateDataSeries();
					_dataSeries.LineStyle.Color = Color.Green;
					_realtimeChrom = new RealtimeChrom(_connection, _appId, _detId);
					_realtimeChrom.UseSimulation = UseSimulation;
					_realtimeChrom.PropertyChanged += _realtimeChrom_PropertyChanged;
				}
				else
				{
					// On a restart after Stop, the series drops the old trace before the source
					// begins again.
					_dataSeries.XData = null;
					_dataSeries.YData = null;
				}
				// Applied on every Start, so a MaxDisplayTimeS changed while no source existed
				// takes effect here.
				_realtimeChrom.MaxDisplayTimeS = _setting.MaxDisplayTimeS;
				_realtimeChrom.Start();
				Status = RealtimeChromStatus.Started;
			}
		}

		public void Stop()
		{
			if (_realtimeChrom != null)
			{
				_realtimeChrom.Stop();
				// Clears the paused flag so that Pause works again after the next Start.
				_paused = false;
				_ibStart.Enabled = true;
				_ibStop.Enabled = false;
				_ibPause.Enabled = false;
				_ibResume.Enabled = false;
				InvalidateCustomToolbarControls();
				Status = RealtimeChromStatus.Stopped;
			}
		}

		public void Pause()
		{
			if (_realtimeChrom != null && _realtimeChrom.IsStarted && !_paused)
			{
				// Clears the snapshot lists before AddRange so the previous snapshot is not
				// appended to. The series then holds this private copy, which later source updates
				// do not change.
				PauseXData.Clear();
				PauseYData.Clear();
				PauseXData.AddRange(_realtimeChrom.XData);
				PauseYData.AddRange(_realtimeChrom.YData);
				_dataSeries.XData = PauseXData;
				_dataSeries.YData = PauseYData;
				_ibPause.Enabled = false;
				_ibResume.Enabled = true;
				InvalidateCustomToolbarControls();
				_paused = true;
				Status = RealtimeChromStatus.Paused;
			}
		}

		public void Resume()
		{
			if (_realtimeChrom != null && _realtimeChrom.IsStarted && _paused)
			{
				_ibPause.Enabled = true;
				_ibResume.Enabled = false;
				InvalidateCustomToolbarControls();
				_paused = false;
				// Resets scaling from _setting and turns X autoscale back on, which undoes any
				// zoom made while paused, before the series is pointed back at the live source
				// lists.
				ZoomOverviewVisible = false;
				if (_setting.AutoScaleYAxis)
					ZoomChart.AutoScaleYAxis = true;
				else
					ZoomChart.YAxisLimits = new float[] { _setting.YAxisMin, _setting.YAxisMax };
				ZoomChart.AutoScaleXAxis = true;
				_dataSeries.XData = _realtimeChrom.XData;
				_dataSeries.YData = _realtimeChrom.YData;
				Status = RealtimeChromStatus.Started;
			}
		}

		public int ApplicationId { get { return _appId; } }

		public int DetectorId { get { return _detId; } }

		public RealtimeChromSetting Setting
		{
			get { return _setting; }
			set
			{
				if (_setting != value)
				{
					// Touches the chart only if the autoscale flag changes or, in manual mode, a
					// limit changes. For example, old manual 0..10 and new manual 0..5 gives
					// YAxisLimits {0, 5}; two autoscale settings with different limits leave the
					// chart alone.
					if (_setting.AutoScaleYAxis != value.AutoScaleYAxis
						|| (!value.AutoScaleYAxis && (_setting.YAxisMin != value.YAxisMin || _setting.YAxisMax != value.YAxisMax)))
					{
						if (value.AutoScaleYAxis)
							ZoomChart.AutoScaleYAxis = true;
						else
							ZoomChart.YAxisLimits = new float[] { value.YAxisMin, value.YAxisMax };
					}
					// Forwarded only when a source exists; otherwise Start applies it.
					if (_setting.MaxDisplayTimeS != value.MaxDisplayTimeS && _realtimeChrom != null)
					{
						_realtimeChrom.MaxDisplayTimeS = value.MaxDisplayTimeS;
					}
					_setting = value;
				}
			}
		}

		public RealtimeChromStatus Status
		{
			get { return _status; }
			private set
			{
				// PropertyChanged("Status") is raised only on a real change, so repeated Stop
				// calls notify once.
				if (_status != value)
				{
					_status = value;
					OnPropertyChanged("Status");
				}
			}
		}

		public bool UseSimulation { get { return _useSimulation; } set { _useSimulation = value; } }

		protected override void OnResize(EventArgs e)
		{
			// Init runs before the base resize handling, on the first resize only.
			if (!_initialized)
				Init();
			base.OnResize(e);
		}

		private void StartButton_Click(object sender, EventArgs e)
		{
			Start();
		}

		private void StartButton_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter on a focused button does the same as a click and is marked handled.
			if (e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				Start();
			}
		}

		private void StopButton_Click(object sender, EventArgs e)
		{
			Stop();
		}

		private void StopButton_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				Stop();
			}
		}

		private void PauseButton_Click(object sender, EventArgs e)
		{
			Pause();
		}

		private void PauseButton_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				Pause();
			}
		}

		private void ResumeButton_Click(object sender, EventArgs e)
		{
			Resume();
		}

		private void ResumeButton_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				Resume();
			}
		}

		private void SettingButton_Click(object sender, EventArgs e)
		{
			ShowSettingDlg();
		}

		private void SettingButton_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				ShowSettingDlg();
			}
		}

		private void _realtimeChrom_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// While paused the series keeps the snapshot, so updates are dropped here; Resume
			// reconnects both lists at once.
			if (_paused)
				return;
			// Each notification replaces only its own axis, so X and Y can briefly differ in
			// length between the two events.
			if (e.PropertyName == "YData")
			{
				_dataSeries.YData = _realtimeChrom.YData;
			}
			else if (e.PropertyName == "XData")
			{
				_dataSeries.XData = _realtimeChrom.XData;
			}
		}

		private void ZoomChart_MouseDown(object sender, MouseEventArgs e)
		{
			// Pressing the left button on the chart freezes the trace through Pause.
			if (e.Button == MouseButtons.Left && !_paused)
				Pause();
		}

		private void ZoomChart_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Drawing a zoom box also pauses, so the zoomed region is taken from the frozen data.
			if (e.PropertyName == "ZoomBoxDataRect" && !_paused)
				Pause();
		}

		#endregion

		#region Events

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Raised on the UI thread of whatever called the Status setter.
		/// </summary>
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, e);
		}

		#endregion

		private void Init()
		{
			CustomToolBarDock = DockStyle.Top;
			ZoomToolBar.BackColor = Color.LightBlue;
			CustomToolBar.BackColor = Color.LightBlue;
			// With an empty _detName and _detId 3 the title is "Unnamed(3)"; the same string
			// becomes Text.
			ZoomChart.Title = string.Format("{0}({1})", string.IsNullOrEmpty(_detName) ? "Unnamed" : _detName, _detId);
			ZoomChart.XLabel = "Time (sec)";
			ZoomChart.YLabel = "Volt";
			ZoomChart.DataCursorType = DataCursorType.Both;
			ZoomChart.DataCursorFollowMouse = true;
			CustomToolBar.Add(_ibStart);
			_ibStart.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
			_ibStart.Click += StartButton_Click;
			_ibStart.KeyDown += StartButton_KeyDown;
			ToolTip.SetToolTip(_ibStart, "Start realtime chromatogram");
			CustomToolBar.Add(_ibStop);
			_ibStop.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
			_ibStop.Click += StopButton_Click;
			_ibStop.KeyDown += StopButton_KeyDown;
			// Stop, Pause and Resume start disabled to match the state before the first Start.
			_ibStop.Enabled = false;
			ToolTip.SetToolTip(_ibStop, "Stop realtime chromatogram");
			CustomToolBar.Add(_ibPause);
			_ibPause.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
			_ibPause.Click += PauseButton_Click;
			_ibPause.KeyDown += PauseButton_KeyDown;
			_ibPause.Enabled = false;
			ToolTip.SetToolTip(_ibPause, "Pause realtime chromatogram");
			CustomToolBar.Add(_ibResume);
			_ibResume.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
			_ibResume.Click += ResumeButton_Click;
			_ibResume.KeyDown += ResumeButton_KeyDown;
			_ibResume.Enabled = false;
			ToolTip.SetToolTip(_ibResume, "Resume realtime chromatogram");
			// The settings button is not kept in a field because its enabled state never changes.
			var ibSetting = new ImageButton("Settings...");
			CustomToolBar.Add(ibSetting);
			ibSetting.AutoButtonSizeMode = AutoImageButtonSizeMode.GrowAndShrink;
			ibSetting.Click += SettingButton_Click;
			ibSetting.KeyDown += SettingButton_KeyDown;
			ToolTip.SetToolTip(ibSetting, "Change realtime chromatogram settings");
			CustomToolBarVisible = true;
			Text = ZoomChart.Title;
			// Tag holds a two-element array: the marker "RealtimeChrom" and the detector id.
			Tag = new object[] { "RealtimeChrom", DetectorId };
			ZoomChart.MouseDown += ZoomChart_MouseDown;
			ZoomChart.PropertyChanged += ZoomChart_PropertyChanged;
			_initialized = true;
		}

		private void ShowSettingDlg()
		{
			// The dialog edits the ShallowCopy result rather than _setting, and the result is
			// applied through the Setting setter only on OK.
			RealtimeChromSettingDlg dlg = new RealtimeChromSettingDlg(_setting.ShallowCopy());
			if (dlg.ShowDialog() == DialogResult.OK)
				Setting = dlg.Setting;
		}

		private void PreparePauseXYdata()
		{
			if (_pauseXData == null)
			{
				_pauseXData = new List<float>();
				_pauseYData = new List<float>();
			}
		}

		private List<float> PauseXData
		{ 
			get
			{
				// Created on first access, so Pause never sees a null list.
				if (_pauseXData == null)
					_pauseXData = new List<float>();
				return _pauseXData;
			}
		}

		private List<float> PauseYData
		{ 
			get
			{
				if (_pauseYData == null)
					_pauseYData = new List<float>();
				return _pauseYData;
			}
		}

		private void InvalidateCustomToolbarControls()
		{
			// Repaints every toolbar control so that the changed Enabled states become visible.
			foreach (var control in CustomToolBar.Controls)
				(control as Control).Invalidate();
		}
	}
}
