/*
 * Backs a data logger alarm table: it builds a filter from the current analyzer's serial number
 * and a span of days ending after the selected date, fetches the alarms off the UI thread and
 * hands them back on the dispatcher. Assigning AlarmDataList enriches every row, turning
 * application and stream IDs into names and filling the alarm text through Resolve. Changing the
 * analyzer, the date or the span reloads, and a version counter lets only the newest load's result
 * land.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Reactive.Linq;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using System.Reactive.Concurrency;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
	public class DLAlarmTableVM : GcViewModel
	{
		public DelegateCommand RefreshCommand { get; set; }

		#region Fields

		private string lastError;
		private bool isLoading;
		/// <summary>
		/// Bumped by every load and every clear; a callback whose captured version no longer
		/// matches belongs to a superseded request and is ignored.
		/// </summary>
		private int loadVersion;

		#endregion

		#region Constructor

		public DLAlarmTableVM()
			: base(false)
		{
			this.RefreshCommand = new DelegateCommand(param => LoadAlarms());
			// Triggers the first load; with no analyzer yet this only sets an empty list.
			this.OnAnalyzerChanged();
		}

		#endregion

		#region Private Methods


		public string Resolve(int alarmCode, string app, string stream, params string[] alarmParams)
		{
			try
			{
				var alarmTextAccessor = this.CurrentAnalyzer.AlarmText;

				var text = alarmTextAccessor.GetText(alarmCode);

				// Fills nine slots: application name, stream name, then the first seven alarm
				// parameters; fewer than seven parameters throws and lands in the catch.
				var value = alarmTextAccessor.CompleteText(text, new string[] { app, stream, alarmParams[0], alarmParams[1], alarmParams[2], alarmParams[3], alarmParams[4], alarmParams[5], alarmParams[6] });

				return value;
			}
			catch (Exception ex)
			{
				this.CS3Trace().Error(Msg => ex.Message);
				// Any failure, including a missing analyzer or alarm text, shows as a question
				// mark instead of stopping the table fill.
				return "?";
			}
		}

		#endregion

		#region Properties


		public string LastError
		{
			get { return lastError; }
			set { this.SetField(ref lastError, value, "LastError"); }
		}

		public string DLAddress
        {
			get { return DataloggerAccess.Instance.SelectedDatalogger; }
        }

		public string SNO
        {
			get { return this.CurrentAnalyzer.SystemSettings.SystemControlSettings.SerialNumber; }
        }

        protected override void OnAnalyzerChanged()
        {
            LoadAlarms();
        }

        public bool IsLoading
		{
			get { return isLoading; }
			set { this.SetField(ref isLoading, value, "IsLoading"); }
		}

        #endregion


        #region LoadObservable
        public void LoadAlarms()
        {
			var tr = this.CS3Trace();

			// With no analyzer (none connected yet, or disconnected) there is no serial number, and
			// with no date chosen no span, to ask for: the table is emptied, and a load still
			// running is dropped.
			if (this.CurrentAnalyzer == null || this.SelectedDate == null)
			{
				++this.loadVersion;
				AlarmDataList = new List<AlarmData>();
				this.IsLoading = false;
				return;
			}

			var filter = new LoggerDataFilter
			{
				SerialNumber = this.SNO,
				StartingTime = this.DateTimeFrom,
				EndingTime = this.DateTimeTo
			};
			this.IsLoading = true;
			var version = ++this.loadVersion;
			// Observable.Start runs the service call on a background scheduler;
			// ObserveOnDispatcher brings the result to the UI thread, where AlarmDataList and
			// IsLoading are set.
			Observable.Start(() => Service<IDataLoggerDataContract>.CallSafe(DLAddress, svc => svc.GetAlarmDataCollection(filter)))
			.ObserveOnDispatcher()
			.Subscribe((r) => {
				// Example: a date change starts version 5 while version 4 is still running; when 4
				// returns, 4 != 5, so it is dropped and clearing IsLoading is left to version 5.
				if (version != this.loadVersion)
				{
					return;
				}
				if (r.Error != null)
				{
					AlarmDataList = new List<AlarmData>();
					tr.Error1(ServiceError => r.Error);
				}
				else
				{
					// Newest entries first.
					AlarmDataList = r.Value.OrderByDescending(a => a.LogTime).ToList();

				}
				tr.Log(1, AlarmCount => AlarmDataList.Count);
				this.IsLoading = false;
			});
		}

		List<AlarmData> alarmDataList;
		public List<AlarmData> AlarmDataList
		{
			get { return alarmDataList; }
			set
			{
				alarmDataList = value;

				if (alarmDataList != null)
				{
					GcApplicationInfo app;

					foreach (AlarmData alarmData in alarmDataList)
					{
						
						// Numeric IDs are the fallback names, kept when the ID is zero or no
						// matching application or stream is found.
						alarmData.ApplicationName = alarmData.ApplicationId.ToString();
						alarmData.StreamName = alarmData.StreamId.ToString();
						

						if (alarmData.ApplicationId != 0)
						{
							app = CurrentAnalyzer.ApplicationInfoList.GetApplicationInfoById(alarmData.ApplicationId);
							if (app != null)
							{
								alarmData.ApplicationName  = app.Name;
								if (alarmData.StreamId != 0)
								{
									var stream = app.Application.StreamList.FirstOrDefault(str => str.Id == alarmData.StreamId);
									if (stream != null)
									{
										alarmData.StreamName = stream.Name;
									}
								}
							}
							
						}
						

						alarmData.AlarmText = this.Resolve(alarmData.AlarmCode,alarmData.ApplicationName, alarmData.StreamName,
							alarmData.Param3, alarmData.Param4, alarmData.Param5, alarmData.Param6, alarmData.Param7, alarmData.Param8, alarmData.Param9);  
					}
				}

				RaisePropertyChanged("AlarmDataList");
			}
		}

		#endregion

		#region DateTimeProperties


		/// <summary>
		/// Example: a span of 1 gives From at the midnight starting the selected day and To at the
		/// next midnight; a span of 3 also takes in the two days before.
		/// </summary>
		public DateTime DateTimeFrom => this.DateTimeTo.AddDays(-this.TimeSpanInDays);

		/// <summary>
		/// Midnight after the selected date, so that whole day is included. A null SelectedDate
		/// makes this throw; LoadAlarms does not read it then.
		/// </summary>
		public DateTime DateTimeTo => this.SelectedDate.Value.AddDays(1.0);

		private DateTime? selectedDate = DateTime.Today;
		public DateTime? SelectedDate
		{
			get { return selectedDate; }
			set
			{
				if (selectedDate != value)
				{
					this.SetField(ref selectedDate, value, "SelectedDate");
					LoadAlarms();
				}
			}
		}

		int timeSpanInDays = 1;
		public int TimeSpanInDays
		{
			get { return timeSpanInDays; }
			set
			{
				if (timeSpanInDays != value)
				{
					// Values above 365 are capped; the comparison uses the raw value, so setting
					// 400 when already at 365 still reloads.
					var span = Math.Min(value, 365);
					this.SetField(ref timeSpanInDays, span, "TimeSpanInDays");
					LoadAlarms();
				}
			}
		}
		#endregion
	}
}
