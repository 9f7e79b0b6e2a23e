/*
 * Registers one shared peak service with the Unity container when this on-demand module loads. The
 * service places peak list views into named regions, loads their data from the analyzer context,
 * and edits a method's named peaks. Each Show method reuses a view already in the region, found by
 * its type name, or adds a new one with its own scoped region manager, then activates the view and
 * sets its model. The most recently created detector peak list view is kept in a field so AddPeak
 * can select a new peak in it. Failures while showing views are logged with readable names instead
 * of being thrown.
 */
using System;
using System.Linq;
using Microsoft.Practices.Composite.Modularity;
using Unity;
using Unity.Lifetime;
using Microsoft.Practices.Composite.Regions;
using Siemens.MelveTra.GC.GcModel;
using Siemens.MelveTra.GC.CommonUtilities;
using System.Windows;
using Common;

namespace Siemens.MelveTra.GC.PeakModule
{
	/// <summary>
	/// The module is loaded only on demand, and only after the module named MethodModule.
	/// </summary>
	[Module(ModuleName = "PeakModule",
			OnDemand = true)]
	[ModuleDependency("MethodModule")]
	public class PeakModule : IModule
	{
		private readonly IUnityContainer _container;

		public PeakModule(IUnityContainer container)
		{
			_container = container;
		}

		public void Initialize()
		{
			// ContainerControlledLifetimeManager makes the container return the same PeakService
			// instance for every IPeakService request, so the view remembered in _detPeakListView
			// is shared by all callers.
			_container.RegisterType<IPeakService, PeakService>(new ContainerControlledLifetimeManager());
		}
	}

	public class PeakService : IPeakService
	{
		private readonly IUnityContainer _container;
		private readonly IRegionManager _regionManager;
		/// <summary>
		/// Holds the last detector peak list view this service created. It stays null until
		/// ShowDetectorPeakListView or ShowChromatogramView first adds one, and only AddPeak reads
		/// it.
		/// </summary>
		DetectorPeakListView _detPeakListView = null;

		public PeakService(IUnityContainer container,
						   IRegionManager regionManager)
		{
			CS3Trace ct = this.CS3Trace();
			ct.Info();

			_container = container;
			_regionManager = regionManager;
			// ChromatogramRegionName is later looked up inside the detector view's own scoped
			// region manager when zooming, not in the shell's region manager.
			ChromatogramRegionName = "PeakListChromatogramRegion";
			CalibrationRegionName = "CalibrationRegion";
		}

		public void ShowDetectorPeakListView(string regionNameForDetectorPeakListView, int appId, int metId, int detId)
		{
			CS3Trace ct = this.CS3Trace();
			ct.Info();

			// The previous override cursor is saved and restored after the try/catch. The wait
			// cursor therefore shows during view creation and data loading, and is reset even when
			// an exception is caught and logged.
			System.Windows.Input.Cursor oldCursor = System.Windows.Input.Mouse.OverrideCursor;
			System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

			try
			{
				IRegion regionForDetectorPeakListView = _regionManager.Regions[regionNameForDetectorPeakListView];
				string name = typeof(DetectorPeakListView).Name;
                // Lookup uses the type name, which matches the name passed to Add below, so
                // repeated calls reuse one view per region instead of stacking new ones.
                DetectorPeakListView detPeakListView = regionForDetectorPeakListView.GetView(name) as DetectorPeakListView;
				if (detPeakListView == null)
				{
					detPeakListView = new DetectorPeakListView();
					bool createRegionManagerScope = true;
					// Passing true gives the view its own region manager scope. The returned
					// manager is stored on the view so that regions inside it, such as the
					// chromatogram region, resolve per view.
					detPeakListView.RegionManager = regionForDetectorPeakListView.Add(detPeakListView, name, createRegionManagerScope);
					
					_detPeakListView = detPeakListView;
				}
				regionForDetectorPeakListView.Activate(detPeakListView);

				// Update data
                Method method = AnalyzerContext.GetMethod(appId, metId);

				// The model becomes the first named peak array whose DetectorId matches, or null
				// if the method has none for that detector.
				detPeakListView.Model =	method.NamedPeakArrayList.FirstOrDefault(p => p.DetectorId == detId);
			}
			catch (Exception ex)
			{
				ct.LogException(ex);
				string appName = "unknown application";
				// Each name falls back to an "unknown" text when its lookup returns null. The log
				// line can therefore still be written when the failure came from a missing
				// application, method or detector.
				GcApplication app = AnalyzerContext.GetApplication(appId);
				if (app != null)
					appName = app.Name;

				string metName = "unknown method";
				Method method = AnalyzerContext.GetMethod(appId, metId);
				if (method != null)
					metName = method.Name;
				string detName = "unknown detector";
				AppDetector appDet = app != null ? app.DetectorList.FirstOrDefault(p => p.Id == detId) : null;
				if (appDet != null)
					detName = appDet.Name;

				ct.LogInformation(string.Format("Problems while showing peak list view for {0}({1})-{2}({3}-{4}({5}))", appName, appId, metName, metId, detName, detId));
			}

			System.Windows.Input.Mouse.OverrideCursor = oldCursor;
		}

		public void ShowAllPeakListView(string regionName, int appId, int metId)
		{
			CS3Trace ct = this.CS3Trace();
			ct.Info();

			System.Windows.Input.Cursor oldCursor = System.Windows.Input.Mouse.OverrideCursor;
			System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

			try
			{
				IRegion region = _regionManager.Regions[regionName];
				string name = typeof(AllPeakListView).Name;
				AllPeakListView view = region.GetView(name) as AllPeakListView;
				if (view == null)
				{
					view = new AllPeakListView();
					bool createRegionManagerScope = true;
					view.RegionManager = region.Add(view, name, createRegionManagerScope);
				}
				region.Activate(view);
                Method method = AnalyzerContext.GetMethod(appId, metId);
				// The overview view is bound to the whole method rather than to one detector's
				// peak array.
				view.Model = method;
			}
			catch (Exception ex)
			{
				ct.LogException(ex);

				string appName = "unknown application";
				GcApplication app = AnalyzerContext.GetApplication(appId);
				if (app != null)
					appName = app.Name;

				string metName = "unknown method";
				Method method = AnalyzerContext.GetMethod(appId, metId);
				if (method != null)
					metName = method.Name;

				ct.LogInformation(string.Format("Problems while showing peak list overview for {0}({1})-{2}({3})", appName, appId, metName, metId));
			}

			System.Windows.Input.Mouse.OverrideCursor = oldCursor;
		}

		public void ShowChromatogramView(string regionNameForDetectorPeakListView, int appId, int metId, int detId, bool zoom, float retentionTimeS)
		{
			CS3Trace ct = this.CS3Trace();
			ct.Info();

			System.Windows.Input.Cursor oldCursor = System.Windows.Input.Mouse.OverrideCursor;
			System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

			try
			{
				IRegion regionForDetectorPeakListView = _regionManager.Regions[regionNameForDetectorPeakListView];
				string name = typeof(DetectorPeakListView).Name;
				DetectorPeakListView detPeakListView = regionForDetectorPeakListView.GetView(name) as DetectorPeakListView;
				if (detPeakListView == null)
				{
					detPeakListView = new DetectorPeakListView();
					bool createRegionManagerScope = true;
					detPeakListView.RegionManager = regionForDetectorPeakListView.Add(detPeakListView, name, createRegionManagerScope);

					_detPeakListView = detPeakListView;
				}
				regionForDetectorPeakListView.Activate(detPeakListView);

				// Update data
				Method method = AnalyzerContext.GetMethod(appId, metId);
				detPeakListView.Model = method.NamedPeakArrayList.FirstOrDefault(p => p.DetectorId == detId);

				// Update the chromatogram in special region
				bool ShowEvents = true;
				bool ShowBaseline = true;
				// Both flags are true, so the chromatogram is shown with its events and its
				// baseline.
				detPeakListView.ShowChromatogram(ShowEvents, ShowBaseline);

				// Zoom and select peak
				if (zoom)
				{
					NamedPeakArray npa = method.NamedPeakArrayList.FirstOrDefault(p => p.DetectorId == detId);
					float windowFactor = 1f;
					// The peak near retentionTimeS is first looked up with factor 1. If none is
					// found, the lookup is repeated once with windowFactor 2.
					NamedPeak peak = npa.GetNamedPeak(retentionTimeS, windowFactor);
					if (peak == null)
					{
						windowFactor = 2;
						peak = npa.GetNamedPeak(retentionTimeS, windowFactor);
					}

					if (peak != null)
					{
						detPeakListView.Select(peak);

						// Zoom
						float startTimeS = peak.ExpectedRT - peak.ExpectedRTWindow * 2;
						float stopTimeS = peak.ExpectedRT + peak.ExpectedRTWindow * 2;
						bool calculateAnnotation = true;
						IChromatogramService chromSrv = ServiceManager.GetChromatogramService();
						// The chromatogram region is resolved through the view's scoped region
						// manager, created when the view was added.
						chromSrv.ZoomChromatogram(detPeakListView.RegionManager.Regions[ChromatogramRegionName], appId, detId, startTimeS, stopTimeS, calculateAnnotation);
					}
				}
			}
			catch (Exception ex)
			{
				ct.LogException(ex);
				string appName = "unknown application";
				GcApplication app = AnalyzerContext.GetApplication(appId);
				if (app != null)
					appName = app.Name;

				string metName = "unknown method";
				Method method = AnalyzerContext.GetMethod(appId, metId);
				if (method != null)
					metName = method.Name;
				string detName = "unknown detector";
				AppDetector appDet = app != null ? app.DetectorList.FirstOrDefault(p => p.Id == detId) : null;
				if (appDet != null)
					detName = appDet.Name;

				ct.LogInformation(string.Format("Problems while showing chromatogram of peak list view for {0}({1})-{2}({3}-{4}({5}))", appName, appId, metName, metId, detName, detId));
			}

			System.Windows.Input.Mouse.OverrideCursor = oldCursor;
		}
		public void AddPeak(int appId, int metId, int detId, float retentionTimeS)
		{
			Method method = AnalyzerContext.GetMethod(appId, metId);
			// The new peak is selected in the last created detector peak list view, whichever
			// detector that view shows. Nothing is selected when no such view has been created
			// yet.
			NamedPeak peak = method.NamedPeakArrayList.AddPeak(detId, retentionTimeS);

			if (_detPeakListView != null)
				_detPeakListView.Select(peak);
		}

		public void AddDetectedPeaks(int appId, int metId, int detId, float startTimeS, float stopTimeS)
		{
			AddDetectedPeaksDlg dlg = new AddDetectedPeaksDlg(appId, metId, detId, startTimeS, stopTimeS);
			dlg.Owner = Application.Current.MainWindow;
			if (dlg.ShowDialog() == true)
			{
				Method method = AnalyzerContext.GetMethod(appId, metId);
				NamedPeakArray peaks = method.NamedPeakArrayList.FirstOrDefault(p => p.DetectorId == detId);

				// The size compared with MinPeakSize is the area for area-quantized peaks and the
				// height otherwise. For example, with MinPeakSize 50, a height-quantized peak of
				// height 40 is dropped. The query is deferred, so it runs again in each of the two
				// loops below.
				IQueryable<ChromPeak> filteredPeaks = dlg.ChromPeakList.Where(p => (p.Quantize == QuantizeType.Area ? p.Peak.Area : p.Peak.Height) >= dlg.MinPeakSize);

				// Existing peaks at the same apex retention times are removed first, without undo,
				// so the add loop below does not create a second peak at those times.
				if (dlg.ReplaceExistingPeaksOfSameRetentionTimes)
				{
					foreach (ChromPeak peak in filteredPeaks)
					{
						float retentionTime = peak.Peak.Apex;
						// Equality of retention times is decided by MathEx.FloatCompare returning
						// 0, not by the == operator.
						NamedPeak existingPeak = peaks.NamedPeakList.FirstOrDefault(p => Siemens.MelveTra.GC.CommonUtilities.MathEx.FloatCompare(p.ExpectedRT, retentionTime) == 0);
						if (existingPeak != null)
							peaks.NamedPeakList.RemoveWithoutUndo(existingPeak);
					}
				}
				foreach (ChromPeak peak in filteredPeaks)
				{
					float retentionTimeS = peak.Peak.Apex;
					NamedPeak newPeak = method.NamedPeakArrayList.AddPeak(detId, retentionTimeS);

					// Each added peak is named from its apex time converted to display units plus
					// the dialog's unit text. It also takes its known units and quantize type from
					// the dialog.
					newPeak.CalibObject.Name = string.Format("Peak @ {0} {1}", DisplayValueConversion.SecondsToDisplayTime(retentionTimeS), dlg.TimeUnitText);
					newPeak.CalibObject.Calibration.CalibData.KnownUnits = dlg.Units;
					newPeak.CalibObject.Quantize = dlg.Quantize;
				}
			}
		}

		public string ChromatogramRegionName
		{
			get;
			private set;
		}

		public string CalibrationRegionName
		{
			get;
			private set;
		}

		private class PeakViewNavigationData : IPeakViewNavigationData
		{

			#region IPeakViewNavigationData Members

			public string NodeId
			{
				get;
				set;
			}

			public bool Zoom
			{ get; internal set; }

			public float RetentionTimeS
			{ get; internal set; }

			#endregion
		}
		/// <summary>
		/// The node id encodes the three ids. For example, application 3, method 7 and detector 2
		/// give "PeakList|AppId=3|MetId=7|DetId=2". The zoom flag and retention time are carried
		/// alongside it.
		/// </summary>
		public IPeakViewNavigationData BuildNavigationData(int applicationId, int methodId, int detectorId, bool zoom, float retentionTimeS)
		{
			PeakViewNavigationData navData = new PeakViewNavigationData
			{
				NodeId = string.Format("PeakList|AppId={0}|MetId={1}|DetId={2}", applicationId, methodId, detectorId),
				RetentionTimeS = retentionTimeS,
				Zoom = zoom,
			};
			return navData;
		}

	}
}
