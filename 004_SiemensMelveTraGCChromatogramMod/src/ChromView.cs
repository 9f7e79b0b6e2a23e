using Microsoft.Practices.Composite.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using UiCommon.Views;
using System.Windows.Forms.Integration;
using Siemens.MelveTra.GC.ChartControl;
using System.Drawing;
using System.Windows.Threading;
using Siemens.MelveTra.GC.CustomControl;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.CommonUtilities;
using Common;
using System.Windows.Forms;
using Utils;
using Siemens.MelveTra.GC.ChromatogramModule.Properties;
using System.ComponentModel;

namespace Siemens.MelveTra.GC.ChromatogramModule
{
	/// <summary>
	/// ChromView.xaml 的交互逻辑
	/// </summary>
	public partial class ChromView : UserControlBase
	{
		/// <summary>
		/// Holds a single rectangle, created in InitCurrentItemRectAnnotation, that marks the
		/// selected peak window or smoothing range. A null list means InitChromatogram has not run
		/// yet, and both Dispose and ShowCurrentItemRectAnnotationList rely on that.
		/// </summary>
		private List<RectAnnotationWithCenterLines> _currentItemRectAnnotationList;

		private NamedPeak _currentPeak;
		private Group _currentGroup;
		private SmoothItem _currentSmoothItem;
		/// <summary>
		/// While this is true, the current-peak, current-group and smooth-item handlers ignore
		/// incoming events. This is so a value written back from the chart is not also taken in
		/// again as a new selection.
		/// </summary>
		private bool _changingCurrentItem;
		private bool _keepZoomOnUpdateChromatograms = true;

		private DataCursorType _dataCursorType = DataCursorType.Both;

		private Common.IntegrationType _intEventType = Common.IntegrationType.SetPeakWidth;
		private ContextMenu _cmAdd;

		/// <summary>
		/// This is the state of point picking on the chart. -1 means idle, so a click only
		/// publishes ChromatogramClick. 0 means the view waits for the start point and 1 means it
		/// waits for the end point. Single-point events begin at 1, so their first click completes
		/// them.
		/// </summary>
		private int _mouseClickCount = -1;

		private string _peakContextMenuText = string.Empty;
		private string _groupContextMenuText = string.Empty;

		private ImageButton _btnZoomChartMessage;

		/// <summary>
		/// This is the first picked point, kept in display time units. It becomes the start time
		/// once the second click arrives.
		/// </summary>
		private double _lastMouseClickDataX;
		private double _lastMouseClickDataY;

		private IBaseApplicationSettingsService _appSettingsService;

		/// <summary>
		/// The view is bound to one application and one detector. The region name decides which
		/// selection events it follows and which toolbar and menu items it gets.
		/// </summary>
		public ChromView(IRegion region, int appId, int detId)
		{
			InitializeComponent();

			Region = region;
			ApplicationId = appId;
			DetectorId = detId;

			_appSettingsService = ServiceManager.GetApplicationSettingsService();
			_appSettingsService.PropertyChanged += OnAppSettingsPropertyChanged;

			GcApplication app = AnalyzerContext.GetApplication(appId);
			// If the application has no chromatograms yet, the latest ones are requested so the
			// chart has something to show when it loads.
			if (app != null)
			{
				if (!app.ChromatogramArray.HasChromatograms)
				{
					//显示最近的chrom
					app.ChromatogramArray.LoadLatestChromatogramsFromAnalyzer(-1);
				}
			}

			// Event subscriptions and chart setup wait until Loaded, because InitChromatogram
			// needs the hosted chart and Region to be ready.
			this.Loaded += ChromView_Loaded;
			ServiceManager.EventService.GetEvent<GenericEvent<Settings>>().Subscribe(OnChromAnnotationOptionChanged);
		}



		public string Title
		{
			get;
			private set;
		}

		public IRegion Region
		{
			get;
			private set;
		}

		public int ApplicationId
		{
			get;
			private set;
		}

		public int DetectorId
		{
			get;
			private set;
		}

		public bool KeepZoomOnUpdateChromatograms
		{
			get { return _keepZoomOnUpdateChromatograms; }
			set { _keepZoomOnUpdateChromatograms = value; }
		}

		/// <summary>
		/// Redraws the chart from the current chromatogram data. When KeepZoomOnUpdateChromatograms
		/// is set and the chart was zoomed, the zoom is kept.
		/// </summary>
		public void UpdateChromatograms()
		{
			GcApplication app = AnalyzerContext.GetApplication(this.ApplicationId);
			if (app != null)
			{
				Chart chart = this.ZoomView.ZoomChart;
				bool wasZoomed = chart.IsZoomed;
				// The zoom rectangle must be taken before the update, because updating and
				// ZoomToFull both replace DataAxisRect.
				FRect zoomingDataRect = new FRect(0, 0, 0, 0);
				if (this.KeepZoomOnUpdateChromatograms == true)
				{
					if (wasZoomed == true)
					{
						zoomingDataRect.Left = chart.DataAxisRect.Left;
						zoomingDataRect.Right = chart.DataAxisRect.Right;
						zoomingDataRect.Top = chart.DataAxisRect.Top; ;
						zoomingDataRect.Bottom = chart.DataAxisRect.Bottom;
					}
				}

				bool updated = this.UpdateChromatogram(chart, this.ApplicationId, this.DetectorId);
				if (updated == true)
				{
					// The overview is rebuilt against the full data range first. The saved zoom is
					// put back only after that, so the overview still shows the whole
					// chromatogram.
					if (this.ZoomView.ZoomOverviewVisible == true)
					{
						this.ZoomView.UpdateZoomOverview();
						chart.ZoomToFull();
					}

					if (this.KeepZoomOnUpdateChromatograms == true)
					{
						if (wasZoomed == true)
						{
							chart.DataAxisRect = zoomingDataRect;
						}
					}
				}
			}
		}

		/// <summary>
		/// Redraws only the annotations, using the first chromatogram in the list whose DetectorId
		/// matches this view.
		/// </summary>
		public void UpdateChromatogramAnnotations()
		{
			GcApplication app = AnalyzerContext.GetApplication(ApplicationId);
			if (app != null)
			{
				Chromatogram chrom = app.ChromatogramArray.ChromatogramList.FirstOrDefault(p => p.DetectorId == DetectorId) as Chromatogram;

				ChromatogramService.UpdateChromatogramAnnotations(this.ZoomView.ZoomChart, chrom);
			}
		}

		internal void Zoom(float startTime, float endTime, bool autoScaleYAxis)
		{
			this.ZoomView.ZoomChart.Zoom(startTime, endTime, autoScaleYAxis);
		}

		internal void Pan(float centerTime, bool autoScaleYAxis)
		{
			this.ZoomView.ZoomChart.PanX(centerTime, autoScaleYAxis);
		}

		/// <summary>
		/// The first two handlers are always attached in the constructor, so they are always
		/// detached here. The rest were attached only by InitChromatogram. A non-null annotation
		/// list shows that it ran, so they are removed only then.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			_appSettingsService.PropertyChanged -= OnAppSettingsPropertyChanged;

			ServiceManager.EventService.GetEvent<GenericEvent<Settings>>().Unsubscribe(OnChromAnnotationOptionChanged);

			if (this._currentItemRectAnnotationList != null)
			{
				ServiceManager.EventService.GetEvent<GenericEvent<int>>().Unsubscribe(OnChromatogramLoaded);
				ServiceManager.EventService.GetEvent<GenericEvent<Common.AnalysisInfo>>().Unsubscribe(OnAnalysisCompleted);
				ServiceManager.EventService.GetEvent<GenericEvent<ChromAnnotation>>().Unsubscribe(OnChromAnnotationChanged);

				this.ZoomView.ZoomChart.AnnotationEvent -= ChromatogramService.OnChromAnnotationEvent;

				// These region cases must match the subscriptions made in InitChromatogram.
				switch (Region.Name)
				{
					case "PeakListChromatogramRegion":
						ServiceManager.EventService.GetEvent<GenericEvent<NamedPeak>>().Unsubscribe(this.OnCurrentPeakChanged);
						ServiceManager.EventService.GetEvent<GenericEvent<KeyValuePair<int, int>>>().Unsubscribe(this.OnCurrentPeakNotAvailable);
						break;
					case "GroupListChromatogramRegion":
						ServiceManager.EventService.GetEvent<GenericEvent<Group>>().Unsubscribe(this.OnCurrentGroupChanged);
						break;
					case "SmoothingConfigurationChromatogramRegion":
						ServiceManager.EventService.GetEvent<GenericEvent<SmoothItem>>().Unsubscribe(this.OnCurrentSmoothItemChanged);
						break;
					default:
						break;
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// The int event carries an application id. Only reloads for this view's application
		/// refresh the chart.
		/// </summary>
		private void OnChromatogramLoaded(EventParameters<int> e)
		{
			if (e.EventName == EventNames.ChromatogramLoaded)
			{
				int appId = e.EventInfo;
				if (appId == this.ApplicationId)
				{
					this.UpdateChromatograms();
				}
			}
		}

		private void OnAnalysisCompleted(EventParameters<Common.AnalysisInfo> e)
		{
			if (e.EventName == EventNames.AnalysisCompleted)
			{
				Common.AnalysisInfo info = e.EventInfo;

				if (info.ApplicationId == this.ApplicationId)
				{
					UpdateChromatogramAnnotations();
				}
			}
		}

		/// <summary>
		/// The annotation's ancestors identify the chromatogram and application it belongs to.
		/// Changes for any other application or detector are ignored.
		/// </summary>
		private void OnChromAnnotationChanged(EventParameters<ChromAnnotation> e)
		{
			ChromAnnotation chromAnnotation = e.EventInfo;
			Chromatogram chrom = chromAnnotation.GetAncestor(typeof(Chromatogram)) as Chromatogram;
			GcApplication app = chromAnnotation.GetAncestor(typeof(GcApplication)) as GcApplication;
			if (chromAnnotation != null && chrom != null && app != null && app.Id == this.ApplicationId && chrom.DetectorId == DetectorId)
			{
				UpdateChromatogramAnnotations();
			}
		}

		/// <summary>
		/// A selected peak is shown only if it belongs to this detector's peak array. The rectangle
		/// is then placed on its expected RT window.
		/// </summary>
		private void OnCurrentPeakChanged(EventParameters<Siemens.MelveTra.GC.GcModel.NamedPeak> e)
		{
			if (_changingCurrentItem == false)
			{
				NamedPeak peak = e.EventInfo;
				NamedPeakArray peakArray = peak.GetAncestor(typeof(NamedPeakArray)) as NamedPeakArray;
				if (peakArray.DetectorId == this.DetectorId)
				{
					_currentPeak = peak;
					ShowCurrentItemRectAnnotationList(true);
				}
			}
		}

		/// <summary>
		/// The pair carries the application id as Key and the detector id as Value. The marker is
		/// hidden only when both match this view.
		/// </summary>
		private void OnCurrentPeakNotAvailable(EventParameters<KeyValuePair<int, int>> e)
		{
			KeyValuePair<int, int> appDetId = e.EventInfo;

			if (appDetId.Key == ApplicationId)
			{
				if (e.EventInfo.Value == DetectorId)
				{
					ShowCurrentItemRectAnnotationList(false);
				}
			}
		}

		/// <summary>
		/// The group is only remembered here. It enables the "Add Group Element To Current Group"
		/// menu entry, and nothing is drawn for it.
		/// </summary>
		private void OnCurrentGroupChanged(EventParameters<Group> e)
		{
			if (_changingCurrentItem == false)
			{
				Group group = e.EventInfo;
				GroupArray groupArray = group.GetAncestor(typeof(GroupArray)) as GroupArray;
				if (groupArray.DetectorId == this.DetectorId)
				{
					_currentGroup = group;
				}
			}
		}

		private void OnCurrentSmoothItemChanged(EventParameters<SmoothItem> e)
		{
			if (_changingCurrentItem == false)
			{
				SmoothItem group = e.EventInfo;
				SmoothArray groupArray = group.GetAncestor(typeof(SmoothArray)) as SmoothArray;
				if (groupArray.DetectorId == this.DetectorId)
				{
					_currentSmoothItem = group;
					ShowCurrentItemRectAnnotationList(true);
				}
			}
		}

		/// <summary>
		/// Handles the current-item rectangle in the peak list region. A resize writes the
		/// rectangle's center and width back to the selected peak. A drag shows a cross cursor and
		/// a center line, and both are undone on EndDrag.
		/// </summary>
		private void ZoomChart_AnnotationEvent(object sender, AnnotationEventArgs e)
		{
			switch (e.EventType)
			{
				case AnnotationEventType.Changed:
					if (e.Annotation == this._currentItemRectAnnotationList[0])
					{
						switch (Region.Name)
						{
							case "PeakListChromatogramRegion":
								if (this._currentPeak != null)
								{
									// The flag stays set while ExpectedRT and ExpectedRTWindow are
									// assigned. This keeps any resulting peak-changed event from
									// moving the rectangle again in the middle of the edit.
									_changingCurrentItem = true;
									// The chart works in display time, so the values are converted
									// back to seconds. For example, a rectangle centered at 1.5
									// with width 0.2, in minutes, gives ExpectedRT 90 s and a
									// window of 12 s.
									_currentPeak.ExpectedRT = (float)Common.DisplayValueConversion.DisplayTimeToSeconds(this._currentItemRectAnnotationList[0].Rect.CenterX);
									_currentPeak.ExpectedRTWindow = (float)Common.DisplayValueConversion.DisplayTimeToSeconds(this._currentItemRectAnnotationList[0].Rect.Width);
									_changingCurrentItem = false;
								}
								break;
							case "GroupListChromatogramRegion":
								if (this._currentGroup != null)
								{
									_changingCurrentItem = true;
									_changingCurrentItem = false;
								}
								break;
						}
					}
					break;

				case AnnotationEventType.MouseDown:
					if (Region.Name == "PeakListChromatogramRegion" && e.Annotation == this._currentItemRectAnnotationList[0])
					{
						// The user's cursor type is saved here so that EndDrag can put it back
						// after the drag is over.
						_dataCursorType = this.ZoomView.ZoomChart.DataCursorType;
						this.ZoomView.ZoomChart.DataCursorType = DataCursorType.Both;
						_currentItemRectAnnotationList[0].ShowVerticalCenterLine = true;
						this.ZoomView.ZoomChart.Invalidate();
					}
					break;

				case AnnotationEventType.MouseUp:
					if (Region.Name == "PeakListChromatogramRegion" && e.Annotation == this._currentItemRectAnnotationList[0])
					{
						this.ZoomView.ZoomChart.DataCursorType = _dataCursorType;
						_currentItemRectAnnotationList[0].ShowVerticalCenterLine = false;
					}
					break;

				default:
					break;
			}
		}

		private void AddIntEventButton_Click(object sender, EventArgs e)
		{
			Control btn = sender as Control;
			this._cmAdd.Show(btn, new Point(0, btn.Bottom));
		}

		/// <summary>
		/// The menu is rebuilt on each popup, so clearing it first keeps entries from piling up.
		/// Each item's Tag holds the IntegrationType that GraphicalIntEvent_Click reads.
		/// </summary>
		private void AddIntEventContextMenu_Popup(object sender, EventArgs e)
		{
			this._cmAdd.MenuItems.Clear();

			MenuItemEx mi = new MenuItemEx("Set Peak Width");
			mi.Tag = Common.IntegrationType.SetPeakWidth;
			mi.Click += GraphicalIntEvent_Click;
			this._cmAdd.MenuItems.Add(mi);

			mi = new MenuItemEx("Set Threshold");
			mi.Tag = Common.IntegrationType.SetThreshold;
			mi.Click += GraphicalIntEvent_Click;
			this._cmAdd.MenuItems.Add(mi);

			mi = new MenuItemEx("Set Shoulder Sensitivity");
			mi.Tag = Common.IntegrationType.SetShoulderSensitivity;
			mi.Click += GraphicalIntEvent_Click;
			this._cmAdd.MenuItems.Add(mi);

			mi = new MenuItemEx("Turn Integration Off");
			mi.Tag = Common.IntegrationType.TurnIntegrationOff;
			mi.Click += GraphicalIntEvent_Click;
			this._cmAdd.MenuItems.Add(mi);

			mi = new MenuItemEx("Set Valley to Valley");
			mi.Tag = Common.IntegrationType.SetValleyToValley;
			mi.Click += GraphicalIntEvent_Click;
			this._cmAdd.MenuItems.Add(mi);

			mi = new MenuItemEx("Set Horizontal Baseline");
			mi.Tag = Common.IntegrationType.SetHorizontalBaseline;
			mi.Click += GraphicalIntEvent_Click;
			this._cmAdd.MenuItems.Add(mi);

			mi = new MenuItemEx("Set Backward Horizontal Baseline");
			mi.Tag = Common.IntegrationType.SetBackwardHorizontalBaseline;
			mi.Click += GraphicalIntEvent_Click;
			this._cmAdd.MenuItems.Add(mi);

			mi = new MenuItemEx("Set Tangent Skim");
			mi.Tag = Common.IntegrationType.SetTangentSkim;
			mi.Click += GraphicalIntEvent_Click;
			this._cmAdd.MenuItems.Add(mi);

			mi = new MenuItemEx("Set Front Tangent Skim");
			mi.Tag = Common.IntegrationType.SetFrontTangentSkim;
			mi.Click += GraphicalIntEvent_Click;
			this._cmAdd.MenuItems.Add(mi);

			mi = new MenuItemEx("Set Minimium Area");
			mi.Tag = Common.IntegrationType.SetMinimumArea;
			mi.Click += GraphicalIntEvent_Click;
			this._cmAdd.MenuItems.Add(mi);

			mi = new MenuItemEx("Turn On Negative Peak");
			mi.Tag = Common.IntegrationType.TurnOnNegativePeak;
			mi.Click += GraphicalIntEvent_Click;
			this._cmAdd.MenuItems.Add(mi);

			mi = new MenuItemEx("Disable Peak End Detection");
			mi.Tag = Common.IntegrationType.DisablePeakEndDetection;
			mi.Click += GraphicalIntEvent_Click;
			this._cmAdd.MenuItems.Add(mi);

			mi = new MenuItemEx("Set Manual Baseline");
			mi.Tag = Common.IntegrationType.SetManualBaseline;
			mi.Click += GraphicalIntEvent_Click;
			this._cmAdd.MenuItems.Add(mi);

			mi = new MenuItemEx("Set Manual Peak");
			mi.Tag = Common.IntegrationType.SetManualPeak;
			mi.Click += GraphicalIntEvent_Click;
			this._cmAdd.MenuItems.Add(mi);

			mi = new MenuItemEx("Split Compound Peak");
			mi.Tag = Common.IntegrationType.SplitCompoundPeak;
			mi.Click += GraphicalIntEvent_Click;
			this._cmAdd.MenuItems.Add(mi);

			mi = new MenuItemEx("Force Peak Start");
			mi.Tag = Common.IntegrationType.ForcePeakStart;
			mi.Click += GraphicalIntEvent_Click;
			this._cmAdd.MenuItems.Add(mi);
			mi = new MenuItemEx("Force Peak Stop");
			mi.Tag = Common.IntegrationType.ForcePeakStop;
			mi.Click += GraphicalIntEvent_Click;
			this._cmAdd.MenuItems.Add(mi);
			mi = new MenuItemEx("Reset Baseline");
			mi.Tag = Common.IntegrationType.ResetBaseline;
			mi.Click += GraphicalIntEvent_Click;
			this._cmAdd.MenuItems.Add(mi);
			mi = new MenuItemEx("Reset Baseline at Next Valley");
			mi.Tag = Common.IntegrationType.ResetBaselineAtNextValley;
			mi.Click += GraphicalIntEvent_Click;
			this._cmAdd.MenuItems.Add(mi);
		}

		/// <summary>
		/// Starts point picking for an integration event. The sender is either a menu item or a
		/// toolbar button, and in both cases the event type is taken from its Tag.
		/// </summary>
		private void GraphicalIntEvent_Click(object sender, EventArgs e)
		{
			MenuItemEx menuItem = sender as MenuItemEx;
			if (menuItem == null)
			{
				Control btn = sender as Control;
				this._intEventType = (Common.IntegrationType)btn.Tag;
			}
			else
			{
				this._intEventType = (Common.IntegrationType)menuItem.Tag;
			}

			// Both texts are cleared so ZoomChart_MouseClick takes the integration-event branch
			// rather than the group or peak branch.
			_peakContextMenuText = string.Empty;
			_groupContextMenuText = string.Empty;
			this._btnZoomChartMessage.Visible = true;
			this._mouseClickCount = 0;

			switch (this._intEventType)
			{
				case IntegrationType.SetPeakWidth:
					this._btnZoomChartMessage.Text = "Select peak start point";
					break;
				case IntegrationType.SetThreshold:
				case IntegrationType.SetShoulderSensitivity:
					this._btnZoomChartMessage.Text = "Select start of baseline segment";
					break;
				case IntegrationType.TurnIntegrationOff:
					this._btnZoomChartMessage.Text = "Select start of integration off";
					break;
				case IntegrationType.SetValleyToValley:
					this._btnZoomChartMessage.Text = "Select start of valley to valley";
					break;
				case IntegrationType.SetHorizontalBaseline:
					this._btnZoomChartMessage.Text = "Select start of horizontal baseline";
					break;
				case IntegrationType.SetBackwardHorizontalBaseline:
					this._btnZoomChartMessage.Text = "Select start of backward horizontal baseline";
					break;
				case IntegrationType.SetTangentSkim:
					this._btnZoomChartMessage.Text = "Select start of tangent skim";
					break;
				case IntegrationType.SetFrontTangentSkim:
					this._btnZoomChartMessage.Text = "Select start of front tangent skim";
					break;
				case IntegrationType.SetMinimumArea:
					this._btnZoomChartMessage.Text = "Select start of smallest peak";
					break;
				case IntegrationType.TurnOnNegativePeak:
					this._btnZoomChartMessage.Text = "Select start of negative peak region";
					break;
				case IntegrationType.DisablePeakEndDetection:
					this._btnZoomChartMessage.Text = "Select start of disable peak end detection";
					break;
				case IntegrationType.SetManualBaseline:
					this._btnZoomChartMessage.Text = "Select start of manual baseline";
					break;
				case IntegrationType.SetManualPeak:
					this._btnZoomChartMessage.Text = "Select start of manual peak";
					break;
				case IntegrationType.SplitCompoundPeak:
					this._btnZoomChartMessage.Text = "Select peak split point";
					// This event needs only one time point, so the count starts at 1 and the next
					// click completes it.
					this._mouseClickCount = 1;
					break;
				case IntegrationType.ForcePeakStart:
					this._btnZoomChartMessage.Text = "Select peak start point";
					this._mouseClickCount = 1;
					break;
				case IntegrationType.ForcePeakStop:
					this._btnZoomChartMessage.Text = "Select peak stop point";
					this._mouseClickCount = 1;
					break;
				case IntegrationType.ResetBaseline:
					this._btnZoomChartMessage.Text = "Select the reset baseline point";
					this._mouseClickCount = 1;
					break;
				case IntegrationType.ResetBaselineAtNextValley:
					this._btnZoomChartMessage.Text = "Select the reset baseline at next valley point";
					this._mouseClickCount = 1;
					break;
				default:
					break;
			}

			this.ZoomView.ZoomChart.UpdateCustomControlLocation();
			// Annotation hit testing is turned off while points are picked, so a click lands on
			// the chart and does not grab or move an annotation. It is turned back on when picking
			// completes.
			this.ZoomView.ZoomChart.HitTestEnabled = false;
		}

		/// <summary>
		/// Starts two-point picking for a group. The menu item's text later chooses which group
		/// service call is made, so it must match the case labels in ZoomChart_MouseClick.
		/// </summary>
		private void GroupContextMenu_Click(object sender, EventArgs e)
		{
			MenuItemEx menuItem = sender as MenuItemEx;
			this._groupContextMenuText = menuItem.Text;

			_peakContextMenuText = string.Empty;
			this._btnZoomChartMessage.Visible = true;
			this._btnZoomChartMessage.Text = "Select start time";
			this._mouseClickCount = 0;
			this.ZoomView.ZoomChart.UpdateCustomControlLocation();
			this.ZoomView.ZoomChart.HitTestEnabled = false;
		}

		/// <summary>
		/// Left clicks inside the axis area drive point picking, or they publish a
		/// ChromatogramClick when the view is idle.
		/// </summary>
		private void ZoomChart_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (this.ZoomView.ZoomChart.ClientPointInAxis(e.X, e.Y) == true)
				{
					double doubleDataX = this.ZoomView.ZoomChart.ScreenToDataX(e.X);
					// The click counts only if the mouse-up X equals the mouse-down X. This tells
					// a click apart from a drag or zoom gesture, which would have moved.
					if (MathEx.DoubleCompare(doubleDataX, this.ZoomView.ZoomChart.LastMouseDownDataX) == 0)
					{
						double doubleDataY = this.ZoomView.ZoomChart.ScreenToDataY(e.Y);
						if (MathEx.DoubleCompare(doubleDataX, this.ZoomView.ZoomChart.LastMouseDownDataX) == 0)
						{
							// Services take times in seconds, while the chart gives display time.
							float timeInSeconds = (float)Common.DisplayValueConversion.DisplayTimeToSeconds(doubleDataX);

							if (this._mouseClickCount >= 0 && this._mouseClickCount <= 1)
							{
								float previousTimeInSeconds = (float)Common.DisplayValueConversion.DisplayTimeToSeconds(_lastMouseClickDataX);

								// The group text is checked first, then the peak text, and
								// otherwise the click belongs to an integration event. Each menu
								// handler clears the other texts so that only one of these
								// branches applies.
								if (string.IsNullOrEmpty(this._groupContextMenuText) == false)
								{
									if (this._mouseClickCount == 1)
									{
										GcApplication app = AnalyzerContext.GetApplication(this.ApplicationId);
										Method method = app.DefaultMethod;

										IGroupService groupService = ServiceManager.GetGroupService();

										this.ZoomView.ZoomChart.HitTestEnabled = true;

										switch (this._groupContextMenuText)
										{
											case "Add Uncalibrated Group":
												// The first click gives the start time and the
												// current click gives the stop time. The two are
												// passed in click order and are not sorted.
												groupService.AddUncalibratedRangeGroup(app.Id, method.Id, this.DetectorId, previousTimeInSeconds, timeInSeconds);
												break;

											case "Add Calibrated Group":
												groupService.AddCalibratedRangeGroup(app.Id, method.Id, this.DetectorId, previousTimeInSeconds, timeInSeconds);
												break;

											case "Add Peak Group":
												groupService.AddNamedPeakGroup(app.Id, method.Id, this.DetectorId, previousTimeInSeconds, timeInSeconds);
												break;

											case "Add Group Element To Current Group":
												groupService.AddGroupElementToCurrentGroup(previousTimeInSeconds, timeInSeconds);
												break;

											default:
												break;
										}

										// After a pair is completed, the view returns to idle (-1)
										// and hides the prompt.
										this._btnZoomChartMessage.Visible = false;
										this._mouseClickCount = -1;
									}
									else
									{
										_lastMouseClickDataX = doubleDataX;
										_lastMouseClickDataY = doubleDataY;
										this._mouseClickCount += 1;
										this._btnZoomChartMessage.Text = "Select stop time";
									}
								}
								else if (string.IsNullOrEmpty(this._peakContextMenuText) == false)
								{
									if (this._mouseClickCount == 1)
									{
										GcApplication app = AnalyzerContext.GetApplication(this.ApplicationId);
										Method method = app.DefaultMethod;

										IPeakService peakService = ServiceManager.GetPeakService();

										this.ZoomView.ZoomChart.HitTestEnabled = true;

										switch (this._peakContextMenuText)
										{
											case "Add Detected Peaks":
												peakService.AddDetectedPeaks(app.Id, method.Id, this.DetectorId, previousTimeInSeconds, timeInSeconds);
												break;
											default:
												break;
										}

										this._btnZoomChartMessage.Visible = false;
										this._mouseClickCount = -1;
									}
									else
									{
										_lastMouseClickDataX = doubleDataX;
										_lastMouseClickDataY = doubleDataY;
										this._mouseClickCount += 1;
										this._btnZoomChartMessage.Text = "Select stop time";
									}
								}
								else
								{
									if (this._mouseClickCount == 1)
									{
										GcApplication app = AnalyzerContext.GetApplication(this.ApplicationId);
										Method method = app.DefaultMethod;

										IIntegrationEventService intEventService = ServiceManager.GetIntegrationEventService();

										// The current-item rectangle is hidden before the chart is
										// redrawn.
										this._currentItemRectAnnotationList[0].Visible = false;
										this.ZoomView.ZoomChart.Invalidate();
										this.ZoomView.ZoomChart.HitTestEnabled = true;

										switch (this._intEventType)
										{
											case IntegrationType.SetPeakWidth:
											case IntegrationType.SetThreshold:
											case IntegrationType.SetShoulderSensitivity:
											case IntegrationType.TurnIntegrationOff:
											case IntegrationType.SetValleyToValley:
											case IntegrationType.SetHorizontalBaseline:
											case IntegrationType.SetBackwardHorizontalBaseline:
											case IntegrationType.SetTangentSkim:
											case IntegrationType.SetFrontTangentSkim:
											case IntegrationType.SetMinimumArea:
											case IntegrationType.TurnOnNegativePeak:
											case IntegrationType.DisablePeakEndDetection:
											case IntegrationType.SetManualBaseline:
											case IntegrationType.SetManualPeak:
												// Range events pass the first click as the start
												// time and the current click as the end time.
												intEventService.AddIntEvent(app.Id, method.Id, this.DetectorId, this._intEventType, previousTimeInSeconds, timeInSeconds);
												break;

											case IntegrationType.SplitCompoundPeak:
											case IntegrationType.ForcePeakStart:
											case IntegrationType.ForcePeakStop:
											case IntegrationType.ResetBaseline:
											case IntegrationType.ResetBaselineAtNextValley:
												// Single-point events pass the current click time
												// and 0 as the unused end time.
												intEventService.AddIntEvent(app.Id, method.Id, this.DetectorId, this._intEventType, timeInSeconds, 0.0f);
												break;
										}
										this._btnZoomChartMessage.Visible = false;
										this._mouseClickCount = -1;
									}
									else
									{
										_lastMouseClickDataX = doubleDataX;
										_lastMouseClickDataY = doubleDataY;
										this._mouseClickCount += 1;

										switch (this._intEventType)
										{
											case IntegrationType.SetPeakWidth:
												this._btnZoomChartMessage.Text = "Select peak end point";
												break;
											case IntegrationType.SetThreshold:
											case IntegrationType.SetShoulderSensitivity:
												this._btnZoomChartMessage.Text = "Select end of baseline segment";
												break;
											case IntegrationType.TurnIntegrationOff:
												this._btnZoomChartMessage.Text = "Select end of integration off";
												break;
											case IntegrationType.SetValleyToValley:
												this._btnZoomChartMessage.Text = "Select end of valley to valley";
												break;
											case IntegrationType.SetHorizontalBaseline:
												this._btnZoomChartMessage.Text = "Select end of horizontal baseline";
												break;
											case IntegrationType.SetBackwardHorizontalBaseline:
												this._btnZoomChartMessage.Text = "Select end of backward horizontal baseline";
												break;
											case IntegrationType.SetTangentSkim:
												this._btnZoomChartMessage.Text = "Select end of tangent skim";
												break;
											case IntegrationType.SetFrontTangentSkim:
												this._btnZoomChartMessage.Text = "Select end of front tangent skim";
												break;
											case IntegrationType.SetMinimumArea:
												this._btnZoomChartMessage.Text = "Select end of smallest peak";
												break;
											case IntegrationType.TurnOnNegativePeak:
												this._btnZoomChartMessage.Text = "Select end of negative peak region";
												break;
											case IntegrationType.DisablePeakEndDetection:
												this._btnZoomChartMessage.Text = "Select end of disable peak end detection";
												break;
											case IntegrationType.SetManualBaseline:
												this._btnZoomChartMessage.Text = "Select end of manual baseline";
												break;
											case IntegrationType.SetManualPeak:
												this._btnZoomChartMessage.Text = "Select end of manual peak";
												break;
											default:
												break;
										}
									}
								}
							}
							else
							{
								// When no picking is active, the click is published with the
								// application, the detector, the time in seconds and the raw Y
								// data value.
								ChromatogramClickInfo info = new ChromatogramClickInfo(
									this.ApplicationId,
									this.DetectorId,
									timeInSeconds,
									doubleDataY);

								ExtensionServices.PublishEvent(info, EventNames.ChromatogramClick);
							}
						}
					}
				}
			}
		}

		private void ChromView_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
			InitChromatogram();
		}

		/// <summary>
		/// A change to annotation options refreshes both the legend and the annotations, so the two
		/// stay consistent.
		/// </summary>
		private void OnChromAnnotationOptionChanged(EventParameters<Settings> e)
		{
			if (e.EventName == EventNames.ChromAnnotationOptionChanged)
			{
				ChromatogramService.UpdateChromatogramAnnotationLegend(this.ZoomView.ZoomChart);
				//refresh annotations
				UpdateChromatogramAnnotations();
			}
		}

		private void OnAppSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				// The time unit changed, so the old zoom rectangle is in the old unit. Keeping the
				// zoom is switched off for this one update and then restored, so the chart redraws
				// at full range in the new unit.
				case "TimeUnit":
					UpdateCurrentItemRectAnnotationList();
					bool oldValue = KeepZoomOnUpdateChromatograms;
					KeepZoomOnUpdateChromatograms = false;
					UpdateChromatograms();
					KeepZoomOnUpdateChromatograms = oldValue;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// This can run more than once, because WPF may raise Loaded again when the view is
		/// re-attached. The non-null annotation list marks it as done, so the subscriptions and
		/// chart handlers are attached only once.
		/// </summary>
		private void InitChromatogram()
		{
			if (this._currentItemRectAnnotationList != null)
				return;

			ServiceManager.EventService.GetEvent<GenericEvent<int>>().Subscribe(OnChromatogramLoaded);
			ServiceManager.EventService.GetEvent<GenericEvent<Common.AnalysisInfo>>().Subscribe(OnAnalysisCompleted);
			ServiceManager.EventService.GetEvent<GenericEvent<ChromAnnotation>>().Subscribe(OnChromAnnotationChanged);

			switch (Region.Name)
			{
				case "PeakListChromatogramRegion":
					ServiceManager.EventService.GetEvent<GenericEvent<NamedPeak>>().Subscribe(OnCurrentPeakChanged);
					ServiceManager.EventService.GetEvent<GenericEvent<KeyValuePair<int, int>>>().Subscribe(OnCurrentPeakNotAvailable);
					// Only regions that pick points on the chart get the prompt label. Code that
					// writes to _btnZoomChartMessage therefore assumes one of these regions.
					this.AddZoomChartMessageControl();
					break;
				case "GroupListChromatogramRegion":
					ServiceManager.EventService.GetEvent<GenericEvent<Group>>().Subscribe(OnCurrentGroupChanged);
					this.AddZoomChartMessageControl();
					break;
				case "IntEventListChromatogramRegion":
					this.AddZoomChartMessageControl();
					this.InitIntEventControls();
					break;
				case "SmoothingConfigurationChromatogramRegion":
					ServiceManager.EventService.GetEvent<GenericEvent<SmoothItem>>().Subscribe(OnCurrentSmoothItemChanged);
					break;
				default:
					break;
			}

			Chart chart = this.ZoomView.ZoomChart;

			this.UpdateChromatogram(chart, this.ApplicationId, this.DetectorId);

			// The tag gives shared ChromatogramService handlers the region, application and
			// detector of this chart.
			chart.Tag = new Dictionary<string, object>
			{
				{ "RegionName", this.Region.Name },
				{ "ApplicationId", this.ApplicationId },
				{ "DetectorId", this.DetectorId }
			};

			chart.ShowDataSeriesLegend = true;
			chart.ShowDataAnnotationLegend = true;
			chart.LegendTextColor = Color.Olive;

			ChromatogramService.UpdateChromatogramAnnotationLegend(chart);

			chart.AnnotationEvent += ChromatogramService.OnChromAnnotationEvent;

			// The shared service builds the common menu first, and then this view adds its
			// region-specific items.
			chart.ContextMenuPopupEvent += (s, e) =>
			{
				ChromatogramService.OnChromChartContextMenuPopupEvent(s, e);
				InsertViewSpecificChromChartContextMenu(s, e);
			};

			InitCurrentItemRectAnnotation(chart);
			chart.AnnotationEvent += ZoomChart_AnnotationEvent;
			chart.MouseClick += ZoomChart_MouseClick;

			
				ChromatogramService.ApplyChartToolBarStyle(this.ZoomView.ZoomToolBar, Color.FromArgb(153, 153, 153));
			
		}

		/// <summary>
		/// Creates the single current-item rectangle. It is hidden until an item is selected, moves
		/// only along X, and is hit-tested only while Control is held.
		/// </summary>
		private void InitCurrentItemRectAnnotation(Chart chart)
		{
			if (this._currentItemRectAnnotationList == null)
			{
				this._currentItemRectAnnotationList = new List<RectAnnotationWithCenterLines>();
			}
			else
			{
				this._currentItemRectAnnotationList.Clear();
			}

			RectAnnotationWithCenterLines rectAnno = chart.CreateRectAnnotationWithCenterLines(null, false);
			rectAnno.UseControlKeyForHitTest = true;
			rectAnno.CenterLineColor = Color.Red;

			chart.CustomAnnotationList.Add(rectAnno);
			this._currentItemRectAnnotationList.Add(rectAnno);

			rectAnno.Visible = false;
			rectAnno.HitTestEnabled = true;
			rectAnno.XMovable = true;
			rectAnno.YMovable = false;
			rectAnno.ShowResizeHandles = false;
			rectAnno.LineColor = Color.Blue;
			rectAnno.Fill = false;
			// X uses data coordinates so the rectangle follows retention time. Y uses view
			// coordinates, so its vertical extent does not depend on the signal scale.
			rectAnno.XCoordinateType = CoordinateType.Data;
			rectAnno.YCoordinateType = CoordinateType.View;
			rectAnno.Rect = new FRect(0, 0, 1, 0);
		}

		/// <summary>
		/// Builds the "Add" dropdown button and one image button per integration event. Each
		/// button's Tag carries the IntegrationType that GraphicalIntEvent_Click reads.
		/// </summary>
		private void InitIntEventControls()
		{
			ImageButton btn = new ImageButton("Add");
			this.ZoomView.CustomToolBar.Add(btn);
			btn.AutoButtonSizeMode = AutoImageButtonSizeMode.FlipBackImageWidthWithCheckedState;
			this.ZoomView.ToolTip.SetToolTip(btn, "Add Integration Event");
			btn.Click += AddIntEventButton_Click;

			this._cmAdd = new ContextMenu();
			this._cmAdd.Popup += AddIntEventContextMenu_Popup;

			btn = new ImageButton();
			this.ZoomView.CustomToolBar.Add(btn);
			btn.AutoButtonSizeMode = AutoImageButtonSizeMode.FlipBackImageWidthWithCheckedState;
			btn.NormalImage = Resources.Peak_Width.ToBitmap();
			this.ZoomView.ToolTip.SetToolTip(btn, "Set Peak Width");
			btn.Tag = Common.IntegrationType.SetPeakWidth;
			btn.Click += GraphicalIntEvent_Click;

			btn = new ImageButton();
			this.ZoomView.CustomToolBar.Add(btn);
			btn.AutoButtonSizeMode = AutoImageButtonSizeMode.FlipBackImageWidthWithCheckedState;
			btn.NormalImage = Resources.Peak_Threshold.ToBitmap();
			this.ZoomView.ToolTip.SetToolTip(btn, "Set Threshold");
			btn.Tag = Common.IntegrationType.SetThreshold;
			btn.Click += GraphicalIntEvent_Click;

			btn = new ImageButton();
			this.ZoomView.CustomToolBar.Add(btn);
			btn.AutoButtonSizeMode = AutoImageButtonSizeMode.FlipBackImageWidthWithCheckedState;
			btn.NormalImage = Resources.Shoulder_Sensitivity.ToBitmap();
			this.ZoomView.ToolTip.SetToolTip(btn, "Set Shoulder Sensitivity");
			btn.Tag = Common.IntegrationType.SetShoulderSensitivity;
			btn.Click += GraphicalIntEvent_Click;

			btn = new ImageButton();
			this.ZoomView.CustomToolBar.Add(btn);
			btn.AutoButtonSizeMode = AutoImageButtonSizeMode.FlipBackImageWidthWithCheckedState;
			btn.NormalImage = Resources.Turn_Integration_Off.ToBitmap();
			this.ZoomView.ToolTip.SetToolTip(btn, "Turn Integration Off");
			btn.Tag = Common.IntegrationType.TurnIntegrationOff;
			btn.Click += GraphicalIntEvent_Click;

			btn = new ImageButton();
			this.ZoomView.CustomToolBar.Add(btn);
			btn.AutoButtonSizeMode = AutoImageButtonSizeMode.FlipBackImageWidthWithCheckedState;
			btn.NormalImage = Resources.Valley_To_Valley.ToBitmap();
			this.ZoomView.ToolTip.SetToolTip(btn, "Set Valley to Valley");
			btn.Tag = Common.IntegrationType.SetValleyToValley;
			btn.Click += GraphicalIntEvent_Click;

			btn = new ImageButton();
			this.ZoomView.CustomToolBar.Add(btn);
			btn.AutoButtonSizeMode = AutoImageButtonSizeMode.FlipBackImageWidthWithCheckedState;
			btn.NormalImage = Resources.Horizotal_Baseline.ToBitmap();
			this.ZoomView.ToolTip.SetToolTip(btn, "Set Horizontal Baseline");
			btn.Tag = Common.IntegrationType.SetHorizontalBaseline;
			btn.Click += GraphicalIntEvent_Click;

			btn = new ImageButton();
			this.ZoomView.CustomToolBar.Add(btn);
			btn.AutoButtonSizeMode = AutoImageButtonSizeMode.FlipBackImageWidthWithCheckedState;
			btn.NormalImage = Resources.Backward_Horizotal_Baseline.ToBitmap();
			this.ZoomView.ToolTip.SetToolTip(btn, "Set Backward Horizontal Baseline");
			btn.Tag = Common.IntegrationType.SetBackwardHorizontalBaseline;
			btn.Click += GraphicalIntEvent_Click;

			btn = new ImageButton();
			this.ZoomView.CustomToolBar.Add(btn);
			btn.AutoButtonSizeMode = AutoImageButtonSizeMode.FlipBackImageWidthWithCheckedState;
			btn.NormalImage = Resources.Tangent_Skimming.ToBitmap();
			this.ZoomView.ToolTip.SetToolTip(btn, "Set Tangent Skim");
			btn.Tag = Common.IntegrationType.SetTangentSkim;
			btn.Click += GraphicalIntEvent_Click;

			btn = new ImageButton();
			this.ZoomView.CustomToolBar.Add(btn);
			btn.AutoButtonSizeMode = AutoImageButtonSizeMode.FlipBackImageWidthWithCheckedState;
			btn.NormalImage = Resources.Front_Tangent_Skimming.ToBitmap();
			this.ZoomView.ToolTip.SetToolTip(btn, "Set Front Tangent Skim");
			btn.Tag = Common.IntegrationType.SetFrontTangentSkim;
			btn.Click += GraphicalIntEvent_Click;

			btn = new ImageButton();
			this.ZoomView.CustomToolBar.Add(btn);
			btn.AutoButtonSizeMode = AutoImageButtonSizeMode.FlipBackImageWidthWithCheckedState;
			btn.NormalImage = Resources.Select_Minimum_Area.ToBitmap();
			this.ZoomView.ToolTip.SetToolTip(btn, "Set Minimium Area");
			btn.Tag = Common.IntegrationType.SetMinimumArea;
			btn.Click += GraphicalIntEvent_Click;

			btn = new ImageButton();
			this.ZoomView.CustomToolBar.Add(btn);
			btn.AutoButtonSizeMode = AutoImageButtonSizeMode.FlipBackImageWidthWithCheckedState;
			btn.NormalImage = Resources.Turn_On_Negative_Peak.ToBitmap();
			this.ZoomView.ToolTip.SetToolTip(btn, "Turn On Negative Peak");
			btn.Tag = Common.IntegrationType.TurnOnNegativePeak;
			btn.Click += GraphicalIntEvent_Click;

			btn = new ImageButton();
			this.ZoomView.CustomToolBar.Add(btn);
			btn.AutoButtonSizeMode = AutoImageButtonSizeMode.FlipBackImageWidthWithCheckedState;
			btn.NormalImage = Resources.Disable_Peak_End_Detection.ToBitmap();
			this.ZoomView.ToolTip.SetToolTip(btn, "Disable Peak End Detection");
			btn.Tag = Common.IntegrationType.DisablePeakEndDetection;
			btn.Click += GraphicalIntEvent_Click;

			btn = new ImageButton();
			this.ZoomView.CustomToolBar.Add(btn);
			btn.AutoButtonSizeMode = AutoImageButtonSizeMode.FlipBackImageWidthWithCheckedState;
			btn.NormalImage = Resources.Manual_Baseline.ToBitmap();
			this.ZoomView.ToolTip.SetToolTip(btn, "Set Manual Baseline");
			btn.Tag = Common.IntegrationType.SetManualBaseline;
			btn.Click += GraphicalIntEvent_Click;

			btn = new ImageButton();
			this.ZoomView.CustomToolBar.Add(btn);
			btn.AutoButtonSizeMode = AutoImageButtonSizeMode.FlipBackImageWidthWithCheckedState;
			btn.NormalImage = Resources.Manual_Peak.ToBitmap();
			this.ZoomView.ToolTip.SetToolTip(btn, "Set Manual Peak");
			btn.Tag = Common.IntegrationType.SetManualPeak;
			btn.Click += GraphicalIntEvent_Click;

			btn = new ImageButton();
			this.ZoomView.CustomToolBar.Add(btn);
			btn.AutoButtonSizeMode = AutoImageButtonSizeMode.FlipBackImageWidthWithCheckedState;
			btn.NormalImage = Resources.Split_Peak.ToBitmap();
			this.ZoomView.ToolTip.SetToolTip(btn, "Split Compound Peak");
			btn.Tag = Common.IntegrationType.SplitCompoundPeak;
			btn.Click += GraphicalIntEvent_Click;

			btn = new ImageButton();
			this.ZoomView.CustomToolBar.Add(btn);
			btn.AutoButtonSizeMode = AutoImageButtonSizeMode.FlipBackImageWidthWithCheckedState;
			btn.NormalImage = Resources.Force_Peak_Start.ToBitmap();
			this.ZoomView.ToolTip.SetToolTip(btn, "Force Peak Start");
			btn.Tag = Common.IntegrationType.ForcePeakStart;
			btn.Click += GraphicalIntEvent_Click;

			btn = new ImageButton();
			this.ZoomView.CustomToolBar.Add(btn);
			btn.AutoButtonSizeMode = AutoImageButtonSizeMode.FlipBackImageWidthWithCheckedState;
			btn.NormalImage = Resources.Force_Peak_Stop.ToBitmap();
			this.ZoomView.ToolTip.SetToolTip(btn, "Force Peak Stop");
			btn.Tag = Common.IntegrationType.ForcePeakStop;
			btn.Click += GraphicalIntEvent_Click;

			btn = new ImageButton();
			this.ZoomView.CustomToolBar.Add(btn);
			btn.AutoButtonSizeMode = AutoImageButtonSizeMode.FlipBackImageWidthWithCheckedState;
			btn.NormalImage = Resources.Reset_Baseline.ToBitmap();
			this.ZoomView.ToolTip.SetToolTip(btn, "Reset Baseline");
			btn.Tag = Common.IntegrationType.ResetBaseline;
			btn.Click += GraphicalIntEvent_Click;

			btn = new ImageButton();
			this.ZoomView.CustomToolBar.Add(btn);
			btn.AutoButtonSizeMode = AutoImageButtonSizeMode.FlipBackImageWidthWithCheckedState;
			btn.NormalImage = Resources.Reset_Baseline_At_Next_Valley.ToBitmap();
			this.ZoomView.ToolTip.SetToolTip(btn, "Reset Baseline at Next Valley");
			btn.Tag = Common.IntegrationType.ResetBaselineAtNextValley;
			btn.Click += GraphicalIntEvent_Click;

			this.ZoomView.CustomToolBarVisible = true;

			ChromatogramService.ApplyChartToolBarStyle(this.ZoomView.CustomToolBar, Color.FromArgb(230, 230, 230));
		}

		private void AddZoomChartMessageControl()
		{
			this._btnZoomChartMessage = new ImageButton();//Select point on Chromatogram
			this.ZoomView.ZoomChart.AddCustomControl(this._btnZoomChartMessage, CustomControlLocation.ChartCenter);
			this._btnZoomChartMessage.ForeColor = Color.Blue;
			this._btnZoomChartMessage.IsUsedAsLabel = true;
			this._btnZoomChartMessage.AutoButtonSizeMode = AutoImageButtonSizeMode.FlipBackImageWidthWithCheckedState;
			this._btnZoomChartMessage.Visible = false;
		}

		/// <summary>
		/// Sets the title only when the service reports that the chart was updated. The title
		/// combines the source name with the chromatogram title.
		/// </summary>
		private bool UpdateChromatogram(Chart chart, int appId, int detId)
		{
			bool updated = ChromatogramService.UpdateChromatogram(chart, appId, detId);
			if (updated == true)
			{
				GcApplication app = AnalyzerContext.GetApplication(appId);
				chart.Title = app.ChromatogramArray.SourceName + " - " + ChromatogramService.GetChromTitle(appId, detId);
			}

			return updated;
		}

		/// <summary>
		/// ClearContextMenu removes the items and returns the extension items. These are added back
		/// at the end, after a separator, so they always follow the view's own entries.
		/// </summary>
		private void InsertViewSpecificChromChartContextMenu(object sender, EventArgs e)
		{
			ContextMenu cm = sender as ContextMenu;
			Chart chart = cm.SourceControl as Chart;
			List<MenuItem> extensionMenuItems = ChromatogramService.ClearContextMenu(cm);

			switch (Region.Name)
			{
				case "SmoothingConfigurationChromatogramRegion":
					break;
				case "PeakListChromatogramRegion":
					this.InsertPeakContextMenu(chart, cm);
					ChromatogramService.InsertContextMenuSeparator(cm);
					ChromatogramService.InsertGoToGroupListViewContextMenu(chart, cm);
					ChromatogramService.InsertGoToIntEventListViewContextMenu(chart, cm);
					break;
				case "GroupListChromatogramRegion":
					this.InsertAddGroupContextMenu(chart, cm);
					ChromatogramService.InsertContextMenuSeparator(cm);
					ChromatogramService.InsertGoToPeakListViewContextMenu(chart, cm);
					ChromatogramService.InsertGoToIntEventListViewContextMenu(chart, cm);
					break;
				case "IntEventListChromatogramRegion":
					ChromatogramService.InsertGoToPeakListViewContextMenu(chart, cm);
					ChromatogramService.InsertGoToGroupListViewContextMenu(chart, cm);
					break;
				default:
					ChromatogramService.InsertGoToPeakListViewContextMenu(chart, cm);
					ChromatogramService.InsertGoToGroupListViewContextMenu(chart, cm);
					ChromatogramService.InsertGoToIntEventListViewContextMenu(chart, cm);
					break;
			}

			if (extensionMenuItems.Count > 0)
			{
				ChromatogramService.InsertContextMenuSeparator(cm);

				foreach (MenuItem mi in extensionMenuItems)
				{
					cm.MenuItems.Add(mi);
				}
			}
		}

		/// <summary>
		/// "Add Peak At Mouse Position" uses the mouse-down X of the right click that opened the
		/// menu. "Add Detected Peaks" starts two-point picking instead.
		/// </summary>
		private void InsertPeakContextMenu(Chart chart, ContextMenu cm)
		{
			MenuItemEx mi = new MenuItemEx("Add Peak At Mouse Position");
			cm.MenuItems.Add(mi);
			mi.Click += (s, e) =>
			{
				GcApplication app = AnalyzerContext.GetApplication(this.ApplicationId);
				if (app != null)
				{
					Method method = app.DefaultMethod;
					if (method != null)
					{
						IPeakService peakService = ServiceManager.GetPeakService();
						float peakTime = (float)Common.DisplayValueConversion.DisplayTimeToSeconds(chart.LastMouseDownDataX);
						peakService.AddPeak(this.ApplicationId, method.Id, this.DetectorId, peakTime);
					}
				}
			};

			mi = new MenuItemEx("Add Detected Peaks");
			cm.MenuItems.Add(mi);
			mi.Click += (s, e) =>
			{
				this._peakContextMenuText = mi.Text;
				this._groupContextMenuText = string.Empty;
				this._btnZoomChartMessage.Visible = true;
				this._btnZoomChartMessage.Text = "Select start time";
				this._mouseClickCount = 0;
				this.ZoomView.ZoomChart.UpdateCustomControlLocation();
				this.ZoomView.ZoomChart.HitTestEnabled = false;
			};
		}

		/// <summary>
		/// The entry for adding to the current group appears only after a group has been selected
		/// in this view.
		/// </summary>
		private void InsertAddGroupContextMenu(Chart chart, ContextMenu cm)
		{
			MenuItemEx mi = null;

			mi = new MenuItemEx("Add Uncalibrated Group");
			cm.MenuItems.Add(mi);
			mi.Click += this.GroupContextMenu_Click;

			mi = new MenuItemEx("Add Calibrated Group");
			cm.MenuItems.Add(mi);
			mi.Click += this.GroupContextMenu_Click;

			mi = new MenuItemEx("Add Peak Group");
			cm.MenuItems.Add(mi);
			mi.Click += this.GroupContextMenu_Click;

			if (this._currentGroup != null)
			{
				ChromatogramService.InsertContextMenuSeparator(cm);

				mi = new MenuItemEx("Add Group Element To Current Group");
				cm.MenuItems.Add(mi);
				mi.Click += this.GroupContextMenu_Click;
			}
		}

		/// <summary>
		/// The chart is refreshed in both cases so that showing or hiding takes effect at once.
		/// Before initialization this does nothing.
		/// </summary>
		private void ShowCurrentItemRectAnnotationList(bool show)
		{
			if (this._currentItemRectAnnotationList != null)
			{
				if (show == true)
				{
					UpdateCurrentItemRectAnnotationList();
				}
				else
				{
					foreach (RectAnnotationWithCenterLines ra in this._currentItemRectAnnotationList)
					{
						ra.Visible = false;
					}
				}
				this.ZoomView.ZoomChart.Refresh();
			}
		}

		private void UpdateCurrentItemRectAnnotationList()
		{
			if (this._currentItemRectAnnotationList != null)
			{
				switch (Region.Name)
				{
					case "PeakListChromatogramRegion":
						if (this._currentPeak != null)
						{
							// The window is centered on the expected RT. For example, ExpectedRT
							// 60 s with a window of 10 s gives 55 s to 65 s, converted to display
							// time.
							double halfWindow = this._currentPeak.ExpectedRTWindow * 0.5;
							double startTimeOfSelectedPeak = Common.DisplayValueConversion.SecondsToDisplayTime(this._currentPeak.ExpectedRT - halfWindow);
							double stopTimeOfSelectedPeak = Common.DisplayValueConversion.SecondsToDisplayTime(this._currentPeak.ExpectedRT + halfWindow);

							this._currentItemRectAnnotationList[0].Rect = new FRect(0, startTimeOfSelectedPeak, 1, stopTimeOfSelectedPeak);
							this._currentItemRectAnnotationList[0].ShowVerticalCenterLine = false;
							// ResizeMode.X0 limits resizing to the X direction, so only the time
							// span can be changed.
							this._currentItemRectAnnotationList[0].ResizeMode = ResizeMode.X0;
							this._currentItemRectAnnotationList[0].Visible = true;
						}
						break;
					case "GroupListChromatogramRegion":
						break;
					case "SmoothingConfigurationChromatogramRegion":
						if (this._currentSmoothItem != null)
						{
							double start = Common.DisplayValueConversion.SecondsToDisplayTime(this._currentSmoothItem.FromTime);
							double stop = Common.DisplayValueConversion.SecondsToDisplayTime(this._currentSmoothItem.ToTime);
							// A smoothing item that covers the whole run spans the current X axis
							// limits, not its stored times.
							if (this._currentSmoothItem.EntireTime)
							{
								start = this.ZoomView.ZoomChart.XAxisLimits[0];
								stop = this.ZoomView.ZoomChart.XAxisLimits[1];
							}

							this._currentItemRectAnnotationList[0].Rect = new FRect(0, start, 1, stop);
							this._currentItemRectAnnotationList[0].ShowVerticalCenterLine = false;
							this._currentItemRectAnnotationList[0].ResizeMode = ResizeMode.X0;
							this._currentItemRectAnnotationList[0].Visible = true;
						}
						break;
					default:
						break;
				}
			}
		}

	}
}
