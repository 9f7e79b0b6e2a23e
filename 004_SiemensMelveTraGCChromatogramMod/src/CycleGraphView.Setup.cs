/*
 * Hosts a Windows Forms cycle event chart inside a WPF user control and draws tick marks and
 * timelines for the Cycle set as Model. The constructor builds the layout first, then wires chart
 * and aggregator events, and Dispose detaches each of those subscriptions again. Setting Model
 * moves the PropertyChanged subscription to the new Cycle and calls Update, which redraws the tick
 * mark chart and then the timeline chart. When the cycle start or stop time changes, the x-axis
 * limits of every chart are recomputed with padding, and each timeline tile is rebuilt from the
 * event stored in its first series' Tag. Chromatogram and analysis notifications are acted on only
 * when their application id matches the model's parent application.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Threading;
using System.Xaml;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Csla;
using Xceed.Wpf.DataGrid;
using Common;
using Siemens.MelveTra.GC.ChartControl;
using Siemens.MelveTra.GC.CompositeChartControl;
using Siemens.MelveTra.GC.CustomControl;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using UiCommon.Views;

namespace Siemens.MelveTra.GC.ChromatogramModule
{
	/// <summary>
	/// Interaction logic for CycleGraphView.xaml
	/// </summary>
	public partial class CycleGraphView : UserControlBase, IDataErrorInfo
	{
		/// <summary>
		/// Backing field for Model; it is read directly by OnModelPropertyChanged, which runs only
		/// while the view is subscribed to this instance.
		/// </summary>
		private Cycle _model;
		private ICycleEvent _currentCycleEvent;
		private bool _changingCurrentCycleEvent;
		private bool _addingChroms;
		/// <summary>
		/// Resolved from the container once, in the constructor.
		/// </summary>
		private ITrainFilterService _trainFilterService;

		/// <summary>
		/// Created in InitializeComponent; the host becomes the control's Content, and its child is
		/// CycleGraph.
		/// </summary>
		internal WindowsFormsHost CycleGraphHost;
		internal CycleEventChart CycleGraph;

		/// <summary>
		/// Tick marker lists are kept per event kind; the temperature and pressure lists share the
		/// TempPressEvent type.
		/// </summary>
		private readonly List<CycleEventTickMarker<DetectorEvent>> _detectorEventTickMarkerList = new List<CycleEventTickMarker<DetectorEvent>>();
		private readonly List<CycleEventTickMarker<TempPressEvent>> _tempEventTickMarkerList= new List<CycleEventTickMarker<TempPressEvent>>();
		private readonly List<CycleEventTickMarker<TempPressEvent>> _pressEventTickMarkerList = new List<CycleEventTickMarker<TempPressEvent>>();
		private readonly List<CycleEventTickMarker<DoEvent>> _doEventTickMarkerList = new List<CycleEventTickMarker<DoEvent>>();
		private readonly List<CycleEventTickMarker<ProgramEvent>> _programEventTickMarkerList = new List<CycleEventTickMarker<ProgramEvent>>();

		private readonly List<CycleEventTimeline> _detectorEventTimelineList = new List<CycleEventTimeline>();
		private readonly List<CycleEventTimeline> _tempEventTimelineList = new List<CycleEventTimeline>();
		private readonly List<CycleEventTimeline> _pressEventTimelineList = new List<CycleEventTimeline>();
		private readonly List<CycleEventTimeline> _doEventTimelineList = new List<CycleEventTimeline>();
		private readonly List<CycleEventTimeline> _programEventTimelineList = new List<CycleEventTimeline>();
		
		#region Constructor / Destructor

		/// <summary>
		/// InitializeComponent must run first, because every later step dereferences CycleGraph,
		/// which is null until it is built.
		/// </summary>
		public CycleGraphView(IRegion region, int appId, int metId)
		{
			InitializeComponent();
			Region = region;
			ApplicationId = appId;
			MethodId = metId;

			// Initialize services.
			ServiceManager.GetApplicationSettingsService().PropertyChanged += OnAppSettingsPropertyChanged;
			_trainFilterService = ServiceManager.Container.Resolve<ITrainFilterService>();

			// Initialize controls.
			CycleGraph.TickMarkSelectionMenu.Popup += TickMarkSelectionMenu_Popup;

			// Puts the application id on the chart's Tag as a keyed dictionary, so code that is
			// handed only the chart can read the id under "ApplicationId".
			var data = new Dictionary<string, object>() {{"ApplicationId", appId}};
			CycleGraph.TickMarkChart.Tag = data;
			// Both handlers go on the same multicast event and are invoked in subscription order,
			// so ChromatogramService's handler runs before this view's handler.
			CycleGraph.TickMarkChart.AnnotationEvent += ChromatogramService.OnChromAnnotationEvent;
			CycleGraph.TickMarkChart.AnnotationEvent += TickMarkChart_AnnotationEvent;
			CycleGraph.TickMarkChart.ContextMenuPopupEvent += ChromatogramService.OnTickMarkChartContextMenuPopupEvent;

			// React to Chromatogram and analysis result updates.
			ServiceManager.EventService.GetEvent<GenericEvent<int>>().Subscribe(OnChromatogramLoaded);
			ServiceManager.EventService.GetEvent<GenericEvent<AnalysisInfo>>().Subscribe(OnAnalysisCompleted);
			ServiceManager.EventService.GetEvent<GenericEvent<DetectorEvent>>().Subscribe(OnDetetcorEvent);
			ServiceManager.EventService.GetEvent<GenericEvent<TempPressEvent>>().Subscribe(OnTempPressEvent);
			ServiceManager.EventService.GetEvent<GenericEvent<DoEvent>>().Subscribe(OnDoEvent);
			ServiceManager.EventService.GetEvent<GenericEvent<ProgramEvent>>().Subscribe(OnProgramEvent);
			ServiceManager.EventService.GetEvent<GenericEvent<ICycleEvent>>().Subscribe(OnCycleEvent);

			Loaded += CycleGraphView_Loaded;
		}

		/// <summary>
		/// Update all graphical updates of this view.
		/// </summary>
		public void Update()
		{
			// The tick mark chart is redrawn before the timeline chart.
			UpdateTickMarkChart();
			UpdateTimelineChart();
		}

		#endregion
		#region Layout

		/// <summary>
		/// Builds the layout: a Windows Forms host that holds the cycle event chart.
		/// </summary>
		private void InitializeComponent()
		{
			CycleGraph = new CycleEventChart();
			CycleGraphHost = new WindowsFormsHost();
			CycleGraphHost.Child = CycleGraph;
			Content = CycleGraphHost;
		}

		/// <summary>
		/// The explicit interface member forwards to the private builder, so a caller using
		/// IComponentConnector gets the same code-built layout.
		/// </summary>
		void System.Windows.Markup.IComponentConnector.InitializeComponent()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The layout is built in code, so no markup element carries a connection id to hand on.
		/// </summary>
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
		{
		}

		#endregion
		#region Properties

		/// <summary>
		/// Gets or set the region that this view is located in.
		/// </summary>
		public IRegion Region { get; private set; }

		/// <summary>
		/// Gets or sets the application id.
		/// </summary>
		public int ApplicationId { get; private set; }

		/// <summary>
		/// Gets or sets the method id.
		/// </summary>
		public int MethodId { get; private set; }

		/// <summary>
		/// Gets or sets the <see cref="Cycle"/> object that is being shown/edited in this view.
		/// </summary>
		public Cycle Model
		{
			get { return _model; }
			set
			{
				// A reference equal to the current model is ignored, so re-assigning the same
				// Cycle neither redraws nor raises PropertyChanged.
				if (_model != value)
				{
					// Called before the field is overwritten, because it needs the old instance to
					// detach its handler.
					OnModelChanged(_model, value);
					_model = value;
					// Runs after the assignment so the redraw reads the new model.
					Update();
					OnPropertyChanged("Model");
				}
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Reverses the constructor's wiring and detaches from the current model before the base
		/// class disposes.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Release services.
			ServiceManager.GetApplicationSettingsService().PropertyChanged -= OnAppSettingsPropertyChanged;

			// Release controls.
			CycleGraph.TickMarkSelectionMenu.Popup -= TickMarkSelectionMenu_Popup;
			CycleGraph.TickMarkChart.AnnotationEvent -= ChromatogramService.OnChromAnnotationEvent;
			CycleGraph.TickMarkChart.AnnotationEvent -= TickMarkChart_AnnotationEvent;
			CycleGraph.TickMarkChart.ContextMenuPopupEvent -= ChromatogramService.OnTickMarkChartContextMenuPopupEvent;

			// Stop reacting to Chromatogram and analysis result updates.
			ServiceManager.EventService.GetEvent<GenericEvent<int>>().Unsubscribe(OnChromatogramLoaded);
			ServiceManager.EventService.GetEvent<GenericEvent<AnalysisInfo>>().Unsubscribe(OnAnalysisCompleted);
			ServiceManager.EventService.GetEvent<GenericEvent<DetectorEvent>>().Unsubscribe(OnDetetcorEvent);
			ServiceManager.EventService.GetEvent<GenericEvent<TempPressEvent>>().Unsubscribe(OnTempPressEvent);
			ServiceManager.EventService.GetEvent<GenericEvent<DoEvent>>().Unsubscribe(OnDoEvent);
			ServiceManager.EventService.GetEvent<GenericEvent<ProgramEvent>>().Unsubscribe(OnProgramEvent);
			ServiceManager.EventService.GetEvent<GenericEvent<ICycleEvent>>().Unsubscribe(OnCycleEvent);

			if (Model != null)
				Model.PropertyChanged -= OnModelPropertyChanged;
                
			base.Dispose(disposing);
		}

		#endregion

		#region Event Handlers 

		private void OnAppSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Moves the property change subscription from the old to the new model.
		/// </summary>
		/// <param name="oldValue">Instance of the old <see cref="Cycle"/> object.</param>
		/// <param name="newValue">Instance of the new <see cref="Cycle"/> object.</param>
		private void OnModelChanged(Cycle oldValue, Cycle newValue)
		{
			// Either side may be null, which covers the first assignment and clearing the model.
			if (oldValue != null)
			{
				oldValue.PropertyChanged -= OnModelPropertyChanged;
			}
			if (newValue != null)
			{
				newValue.PropertyChanged += OnModelPropertyChanged;
			}
		}
		/// <summary>
		/// OnPropertyChanged event handler for the model.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only the two cycle time properties affect the axes; any other model property change
			// is ignored here.
			if ("CycleStartTime" == e.PropertyName || "CycleStopTime" == e.PropertyName)
			{
				// Padding is 5% of the cycle length on each side; for example, start 0 and stop
				// 100 give padding 5 and limits of -5 and 105.
				var padding = 0.05 * (_model.CycleStopTime - _model.CycleStartTime);
				var limits = new[] {(float)(_model.CycleStartTime - padding), (float)(_model.CycleStopTime + padding)};
				Chart chart = CycleGraph.TickMarkChart;
				// If the tick mark chart already shows these limits, the method returns before
				// touching the timeline tiles, so they are not rebuilt either.
				if (MathEx.DoubleCompare(limits[0], chart.XAxisLimits[0]) == 0 &&
				    MathEx.DoubleCompare(limits[1], chart.XAxisLimits[1]) == 0)
				{
				    return;
				}
				// The tick mark chart gets the new limits first, and then each timeline tile
				// receives the same limits.
				chart.XAxisLimits = limits;
				foreach (var o in CycleGraph.TimelineTileView.TileControls)
				{
					chart = o as Chart;
					chart.XAxisLimits = limits;

					// The Tag of a tile's first series tells which event the tile shows; a tile
					// with no series or no Tag keeps its data and gets only the new limits.
					var firstSeries = chart.DataCollection.FirstOrDefault();
					if(firstSeries != null && firstSeries.Tag != null)
					{
						// The match uses the exact runtime type, so a Tag whose type derives from
						// one of these event classes falls through every branch.
						Type type = firstSeries.Tag.GetType();
						if (typeof (DetectorEvent) == type)
						{
							// The series are cleared before the timeline is added again, so the
							// rebuilt tile does not hold the old series beside the new ones.
							chart.DataCollection.Clear();
							AddDetectorEventTimeline(firstSeries.Tag as DetectorEvent, chart);
						}
						else if (typeof(TempPressEvent) == type)
						{
							chart.DataCollection.Clear();
							AddTempPressEventTimeline(firstSeries.Tag as TempPressEvent, chart);
						}
						else if (typeof(DoEvent) == type)
						{
							chart.DataCollection.Clear();
							AddDoEventTimeline(firstSeries.Tag as DoEvent, chart);
						}
						else if (typeof(ProgramEvent) == type)
						{
							chart.DataCollection.Clear();
							AddProgramEventTimeline(firstSeries.Tag as ProgramEvent, chart);
						}
					}
				}
			}
		}

		/// <summary>
		/// Handles popup events for the TickMark chart menu.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TickMarkSelectionMenu_Popup(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// OnChromatogramLoaded event handler for the EventAggregator.
		/// </summary>
		/// <param name="e"></param>
		private void OnChromatogramLoaded(EventParameters<int> e)
		{
			// The model's parent application decides whether a notification concerns this view.
			var parentApplication = AnalyzerContext.GetParentApplication(Model);
			// Requires the ChromatogramLoaded event name and an event id equal to the parent
			// application's id; the chromatogram title is set before the chromatograms are
			// redrawn.
			if (e.EventName == EventNames.ChromatogramLoaded && parentApplication != null && parentApplication.Id == e.EventInfo)
			{
				CycleGraph.ChromatogramTitle = parentApplication.ChromatogramArray.SourceName;
				UpdateChromatograms();
			}
		}

		/// <summary>
		/// OnAnalysisCompleted event handler for the EventAggregator.
		/// </summary>
		/// <param name="e"></param>
		private void OnAnalysisCompleted(EventParameters<AnalysisInfo> e)
		{
			var parentApplication = AnalyzerContext.GetParentApplication(Model);
			// The application id is carried inside the AnalysisInfo payload, and a match redraws
			// only the tick mark chart.
			if (e.EventName == EventNames.ChromatogramLoaded && parentApplication != null && parentApplication.Id == e.EventInfo.ApplicationId)
			{
				UpdateTickMarkChart();
			}
		}

		#endregion
	}
}
