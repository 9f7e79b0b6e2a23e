/*
 * View model for network settings. It loads the monitor interval, the probe IP delay and the
 * active FTP mode from two settings stores and a MainProc instance, and exposes them for binding.
 * Edits stay in its fields until Write is called, which saves each store separately. The monitor
 * interval is shown and entered in minutes and is kept between one minute and one day.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.Model.Properties;
using Siemens.MelveTra.GC.Upgrade;
using Siemens.MelveTra.GC.PresentationLogic;

namespace Siemens.MelveTra.GC.PresentationLogic {
	public class NetworkSettingsViewModel : INPC {
		List<DelayOption> _delayOptions = new List<DelayOption>();
		int _selectedDelayOption;
		TimeSpan _monitorInterval;
		string _errorMessage = MessageBuilder.BuildMessage("steMessage_CanNotConvertInput");
		bool _activeFtpMode;

		/// <summary>
		/// Four fixed choices, in this order; 0 is the "no update on startup" entry.
		/// </summary>
		void CreateDelayOptions() {
			_delayOptions.Add(new DelayOption() {
				Label = "Slight delay between units",
				Value = 1500
			});
			_delayOptions.Add(new DelayOption() {
				Label = "Medium delay between units",
				Value = 3000
			});
			_delayOptions.Add(new DelayOption() {
				Label = "Long delay between units",
				Value = 9000
			});
			_delayOptions.Add(new DelayOption() {
				Label = "No update on startup",
				Value = 0
			});
		}

		public NetworkSettingsViewModel() {
			CreateDelayOptions();
			_monitorInterval = Settings.Default.MonitorInterval;

			// Holds the number read from ProbeIpDelay, and Write stores it back unchanged.
			_selectedDelayOption = Siemens.MelveTra.GC.CommonUtilities.Properties.Settings.Default.ProbeIpDelay;
			MainProc processSettings = new MainProc();
			this._activeFtpMode = processSettings.ActiveFtpMode;
		}

		public NetworkSettingsDialog View {
			get;
			set;
		}

		public class DelayOption {
			public string Label {
				get;
				set;
			}
			public int Value {
				get;
				set;
			}

		}

		public List<DelayOption> DelayOptions {
			get {
				return _delayOptions;
			}
		}


		public int SelectedDelayOption {
			get {
				return _selectedDelayOption;
			}
			set {
				this.SetField(ref _selectedDelayOption, value, "SelectedDelayOption");
			}
		}

		/// <summary>
		/// monitoring interval in minutes
		/// </summary>
		public string MonitorInterval {
			get {
				// Example: an interval of 90 seconds is shown as "1.5".
				return _monitorInterval.TotalMinutes.ToString();
			}
			set {
				double sec;
				TimeSpan interval = TimeSpan.Zero;
				// Input is read as minutes: for example, "0.5" gives 30 seconds.
				if (double.TryParse(value, out sec)) {
					interval = TimeSpan.FromMinutes(sec);
					// Values below 60 seconds or above 86400 seconds (one day) keep the old
					// interval. The change notification is still raised so the view shows the old
					// value again.
					if (interval.TotalSeconds < 60) {
						this.SetField(ref _monitorInterval, _monitorInterval, "MonitorInterval");
						OnPropertyChanged("MonitorInterval");
						return;
					} else if (interval.TotalSeconds > 60 * 60 * 24) {
						this.SetField(ref _monitorInterval, _monitorInterval, "MonitorInterval");
						OnPropertyChanged("MonitorInterval");
						return;
					}
				} else {

					// Non-numeric text throws with the localized conversion message and leaves the
					// interval unchanged.
					throw new ArgumentException(_errorMessage);
				}
				this.SetField(ref _monitorInterval, interval, "MonitorInterval");
			}
		}

		public bool ActiveFtpMode {
			get {
				return _activeFtpMode;
			}
			set {
				this.SetField(ref _activeFtpMode, value, "ActiveFtpMode");
			}
		}

		public void Write() {
			// The model settings are saved first; the FTP mode and probe delay are then written to
			// MainProc and the common settings store, which is saved on its own.
			Model.Properties.Settings.Default.MonitorInterval = _monitorInterval;


			Model.Properties.Settings.Default.SaveEx();
			MainProc processSettings = new MainProc();
			processSettings.ActiveFtpMode = this._activeFtpMode;
			Siemens.MelveTra.GC.CommonUtilities.Properties.Settings.Default.ProbeIpDelay = _selectedDelayOption;
			Siemens.MelveTra.GC.CommonUtilities.Properties.Settings.Default.SaveEx();

		}
	}
}
