/*
 * Holds a data logger time filter as WPF dependency properties, loaded from user settings at
 * construction and saved back by PersistUserSettings. The filter is either a fixed start-end range
 * or a moving window of so many minutes, hours or days ending now. EvalFilterPeriod puts the range
 * in order and raises FilterUpdated; it runs when ApplyCommand executes and from a dispatcher
 * timer, first after one second and then every fifteen seconds, so a moving window keeps sliding
 * forward. Consumers call GetLoggerDataFilter to get the range in UTC.
 */
using System;
using System.Windows;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Windows.Threading;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class DataLoggerFilterViewModel: DependencyObject
    {
		/// <summary>
		/// The moving window values last applied; edits to MovingWindowBase and MovingWindowSpan
		/// take effect only when ApplyCommand copies them here, and these are the values that get
		/// persisted.
		/// </summary>
		private FilterMovingWindowBase _movingWindowBase;
		private int _movingWindowSpan;

		public static readonly DependencyProperty SelectedModeProperty =
			DependencyProperty.Register("SelectedMode", typeof(FilterMode), typeof(DataLoggerFilterViewModel), new UIPropertyMetadata(null));

		public FilterMode SelectedMode 
		{ 
			get { return (FilterMode)GetValue(SelectedModeProperty); }
			set {SetValue(SelectedModeProperty, value); }
		}

		public static readonly DependencyProperty StartingTimeProperty =
			DependencyProperty.Register("StartingTime", typeof(DateTime), typeof(DataLoggerFilterViewModel), new UIPropertyMetadata(null));

		public DateTime StartingTime 
		{ 
			get { return (DateTime)GetValue(StartingTimeProperty); }
			set { SetValue(StartingTimeProperty, value); }
		}

		public static readonly DependencyProperty EndingTimeProperty =
			DependencyProperty.Register("EndingTime", typeof(DateTime), typeof(DataLoggerFilterViewModel), new UIPropertyMetadata(null));

		public DateTime EndingTime 
		{ 
			get { return (DateTime)GetValue(EndingTimeProperty); }
			set { SetValue(EndingTimeProperty, value); }
		}

		public static readonly DependencyProperty MovingWindowBaseProperty =
			DependencyProperty.Register("MovingWindowBase", typeof(FilterMovingWindowBase), typeof(DataLoggerFilterViewModel), new UIPropertyMetadata(null));

		public FilterMovingWindowBase MovingWindowBase 
		{ 
			get { return (FilterMovingWindowBase)GetValue(MovingWindowBaseProperty);}
			set { SetValue(MovingWindowBaseProperty, value); }
		}

		public static readonly DependencyProperty MovingWindowSpanProperty =
			DependencyProperty.Register("MovingWindowSpan", typeof(int), typeof(DataLoggerFilterViewModel), new UIPropertyMetadata(null));

		public int MovingWindowSpan 
		{ 
			get { return (int)GetValue(MovingWindowSpanProperty);}
			set { SetValue(MovingWindowSpanProperty, value);}
		}

		public string SerialNumber 
		{ 
			get;
			internal set;
		}

		internal void SetSerialNumber(string serialNumber)
		{
			if (serialNumber != this.SerialNumber)
			{
				this.SerialNumber = serialNumber;
			}
		}

		public bool IncludeArchive
		{
			get;
			set;
		}

		private DelegateCommand _applyCommad;

		public DelegateCommand ApplyCommand
		{
			get { return _applyCommad; }
		}

		DispatcherTimer _timer = new DispatcherTimer();
		

        public DataLoggerFilterViewModel()
        {
			_applyCommad = new DelegateCommand(x => this.EvalFilterPeriod(true), x => true);
			SelectedMode = Properties.Settings.Default.DataloggerFilterMode;
			StartingTime = Properties.Settings.Default.DataloggerFilterStartTime;
			EndingTime = Properties.Settings.Default.DataloggerFilterEndTime;
			MovingWindowBase = Properties.Settings.Default.DataloggerFilterWindowUnit;
			MovingWindowSpan = Properties.Settings.Default.DataloggerFilterWindowSpan;
			_movingWindowBase = MovingWindowBase;
			_movingWindowSpan = MovingWindowSpan;
			IncludeArchive = true;
			_timer.Interval = TimeSpan.FromSeconds(1);
			_timer.Tick += new EventHandler(_timer_Tick);
			_timer.IsEnabled = true;
        }

		private void _timer_Tick(object sender, EventArgs e)
		{
			try
			{
				// The timer is stopped while evaluating and restarted in finally, so a failing
				// evaluation still leaves the refresh running at the fifteen second interval.
				_timer.IsEnabled = false;
				this.EvalFilterPeriod(false);
			}
			finally
			{
				_timer.Interval = TimeSpan.FromSeconds(15);
				_timer.IsEnabled = true;
			}
		}

		#region FilterUpdatedEvent

		public event EventHandler FilterUpdated;


		private void OnFilterUpdated()
		{
			if(FilterUpdated != null)
			{
				FilterUpdated(this, EventArgs.Empty);
			}
		}
		#endregion

		public LoggerDataFilter GetLoggerDataFilter()
		{
			// ToUniversalTime treats a time of unspecified kind as local.
			return new LoggerDataFilter{
						StartingTime = this.StartingTime.ToUniversalTime(),
						EndingTime = this.EndingTime.ToUniversalTime(),
						IncludeArchive = this.IncludeArchive,
						SerialNumber = SerialNumber};
						
		}

		public override string ToString()
		{
			return String.Format("Start-End='{0}'-'{1}',Id='{2}'", 
				StartingTime.ToString(),
				EndingTime.ToString(),
				SerialNumber);
		}

		private void EvalFilterPeriod(bool updateFilter)
		{
			if (updateFilter)
			{
				_movingWindowBase = MovingWindowBase;
				_movingWindowSpan = MovingWindowSpan;
			}
			// A reversed fixed range is swapped rather than rejected; a moving window overwrites
			// both times right after.
			if(StartingTime > EndingTime)
			{
				//swap time
				var oldEndingTime = EndingTime;
				EndingTime = StartingTime;
				StartingTime = oldEndingTime;
			}
			if (SelectedMode == FilterMode.MovingWindow)
			{
				var window = TimeSpan.Zero;
				// Example: Hour with span 3 gives a three-hour window, so StartingTime is three
				// hours before now; any other unit leaves the window zero and both times at now.
				switch (_movingWindowBase)
				{
					case FilterMovingWindowBase.Minute:
						window = new TimeSpan(0, _movingWindowSpan, 0);
						break;
					case FilterMovingWindowBase.Hour:
						window = new TimeSpan(_movingWindowSpan, 0, 0);
						break;
					case FilterMovingWindowBase.Day:
						window = new TimeSpan(_movingWindowSpan, 0, 0, 0);
						break;
				}
				StartingTime = DateTime.Now - window;
				EndingTime = DateTime.Now;
			}
			// Raised on every evaluation, including each timer tick, even when nothing changed.
			OnFilterUpdated();
		}

		/// <summary>
		/// Sets the times directly without ordering them or raising FilterUpdated; the next timer
		/// tick or apply does that.
		/// </summary>
		public void UpdatePeriod(DateTime startingTime, DateTime endigTime)
		{
			this.StartingTime = startingTime;
			this.EndingTime = endigTime;
		}

		public void PersistUserSettings()
		{
			Properties.Settings.Default.DataloggerFilterMode = SelectedMode;
			Properties.Settings.Default.DataloggerFilterStartTime = StartingTime;
			Properties.Settings.Default.DataloggerFilterEndTime = EndingTime;
			Properties.Settings.Default.DataloggerFilterWindowSpan = _movingWindowSpan;
			Properties.Settings.Default.DataloggerFilterWindowUnit = _movingWindowBase;
			
			Properties.Settings.Default.SaveEx();
		}
    }
}
