/*
 * Backs a dialog that edits the data logger's archive directory. The constructor loads the current
 * configuration from the service at the local address. If that call reports an error, it uses the
 * locally held DataLoggerConfiguration copy instead. Commands change Path through the view via
 * QueryArchivePath, reset it to the default, or save it. Saving stores the config locally, pushes
 * it to the service, then raises CloseWindow. Every edit goes through Path into the single DLC
 * object, so the object saved is the one that was loaded.
 */
using System;
using Siemens.MelveTra.GC.PresentationLogic.Properties;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.Model;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.Network;
using Siemens.MelveTra.GC.Network.DataLogger;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;

namespace Siemens.MelveTra.GC.PresentationLogic {
	public class ConfigureDataLoggerDialogVM : INPC {
		public class MyData {
			public string ArchivesDirectory;
			public bool Ok;
		}

		public DelegateCommand ChangeArchiveDirectoryCmd {
			get;
			private set;
		}

		public DelegateCommand SetDefaultValuesCmd {
			get;
			private set;
		}

		public DelegateCommand OkCmd {
			get;
			private set;
		}

		public event Action<MyData> QueryArchivePath;
		public event Action CloseWindow;

		private DataLoggerConfig DLC {
			get;
			set;
		}

		public ConfigureDataLoggerDialogVM() {
			DLC = LoadDataloggerConfig();

			ChangeArchiveDirectoryCmd = new DelegateCommand(
				x => {
					// The view gets the current directory and fills in Ok and ArchivesDirectory;
					// Path changes only when Ok is true, so cancelling leaves the config
					// untouched.
					MyData md = new MyData() { ArchivesDirectory = DLC.ArchivesDirectory };
					QueryArchivePath(md);
					if (md.Ok) {
						Path = md.ArchivesDirectory;
					}
				},
				x => true);

			SetDefaultValuesCmd = new DelegateCommand(
				x => {
					Path = DataLoggerConfiguration.DefaultArchivesDir;
				},
				x => true);

			OkCmd = new DelegateCommand(
				x => {
					// Any failure is logged inside SaveDataloggerConfig rather than thrown, so the
					// window closes even when saving fails.
					SaveDataloggerConfig(DLC);

					CloseWindow();
				},
				x => true);

		}

		/// <summary>
		/// Writes go straight into DLC, so a change is kept only if OkCmd later saves it.
		/// </summary>
		public string Path {
			get {
				return DLC.ArchivesDirectory;
			}
			set {
				DLC.ArchivesDirectory = value;
				RaisePropertyChanged("Path");
			}
		}

		private void SaveDataloggerConfig(DataLoggerConfig dlc) {
			try {
				// The local copy is set before the remote call, so it holds the new value even if
				// the service call throws.
				DataLoggerConfiguration.DataLoggerConfig = dlc;
				string address = "127.0.0.1";
				Service<IDataLoggerConfigContract>.Call(address, svc => svc.SetDataLoggerConfiguration(dlc));
			} catch (Exception exc) {
				OBJECT.CS3Trace(this).Error1(
						new Func<object, object>(Msg => exc.Message)
						);
			}
		}

		private DataLoggerConfig LoadDataloggerConfig() {
			string address = "127.0.0.1";
			ServiceResult<DataLoggerConfig> result = Service<IDataLoggerConfigContract>.CallSafe(
				address
				, svc => svc.GetDataLoggerConfiguration());

			// Any reported error, such as an unreachable service, falls back to the local copy
			// instead of failing the dialog.
			if (result.Error == null) {
				return result.Value;

			} else {
				return DataLoggerConfiguration.DataLoggerConfig;
			}

		}
	}

}
