/*
 * Toolbar view model that tells bound views to re-read CurrentLogAll and CurrentLogReduced
 * whenever the analyzer changes or the shared data logger instance reports new AnalyzerConfigs.
 */
using System;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.PresentationLogic.BaseUserControls;
using Siemens.MelveTra.GC.Model;

namespace Siemens.MelveTra.GC.PresentationLogic {
	public class DLConfigToolBarVM : INPC {

		public DataloggerAccess DLInstance {
			get {
				return DataloggerAccess.Instance;
			}
		}

		public DLConfigToolBarVM() {
			WindowContext.Instance.AnalyzerChanged += (s, ev) => {
				Update();
			};

			// Other property changes on the shared instance are ignored.
			DLInstance.PropertyChanged += (s, ev) => {
				if (ev.PropertyName == "AnalyzerConfigs") {
					Update();
				}
			};
		}

		private void Update() {
			RaisePropertyChanged("CurrentLogAll", "CurrentLogReduced");
		}
	}
}
