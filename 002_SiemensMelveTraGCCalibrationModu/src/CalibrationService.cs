/*
 * Shows or hides one CalibrationView in a named region of the region manager the caller passes in.
 * The view is looked up by its type name, then created and added on the first show and activated.
 * Hiding only deactivates it, so a later show reuses the same instance. A wait cursor is set while
 * this runs, and the previous cursor is put back afterwards. Any exception is logged with the
 * application, method and detector names resolved from the ids.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Common;
using Siemens.MelveTra.GC.CommonUtilities;

namespace Siemens.MelveTra.GC.CalibrationModule
{
    /// <summary>
    /// service to show the calibration view. only one at the same time
    /// </summary>
    public class CalibrationService : ICalibrationService
    {
        private readonly IUnityContainer _container;
        private readonly IRegionManager _regionManager;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="container">Unity container</param>
        /// <param name="regionManager">region manager</param>
        public CalibrationService(IUnityContainer container, IRegionManager regionManager)
        {
            OBJECT.CS3Trace(this).Info();
            _container = container;
            _regionManager = regionManager;
        }

        /// <summary>
        /// show or remove the calibration view
        /// </summary>
        /// <param name="rgnManager">region manager</param>
        /// <param name="rgnName">region name</param>
        /// <param name="appId">application id</param>
        /// <param name="metId">method id</param>
        /// <param name="detId">detector id</param>
        /// <param name="peakId">peak id</param>
        /// <param name="show">if true show calibration view, otherwise remove view</param>
        public void ShowCalibrationView(IRegionManager rgnManager, string rgnName, int appId, int metId, int detId, int peakId, bool show)
        {
            CS3Trace trace = OBJECT.CS3Trace(this);
            trace.Info();

            // The current override cursor is kept so it can be restored after either the normal
            // path or the catch block.
            Cursor wait = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                IRegion region = rgnManager.Regions[rgnName];
                // The type name is both the key the view is added under and the key it is looked
                // up by, so a region holds at most one view added here.
                string viewName = typeof(CalibrationView).Name;
                CalibrationView osaView = region.GetView(viewName) as CalibrationView;

                if (true == show)
                {
                    // add view
                    if (null == osaView)
                    {
                        osaView = new CalibrationView();
                        region.Add(osaView, viewName);
                    }
                    // Activation also runs when the view already exists, bringing that instance
                    // forward again.
                    region.Activate(osaView);
                }
                else
                {
                    // remove the view
                    if (null != osaView)
                    {
                        region.Deactivate(osaView);
                    }
                }
            }
            catch (Exception ex)
            {
                trace.LogException(ex);

                // The ids are used only to make the log message readable, and each name falls back
                // to an "unknown" text when its lookup returns null.
                string appName = "unknown application";
                var mgr = GcModel.AnalyzerContext.GetApplication(appId);
                if (mgr != null)
                {
                    appName = mgr.Name;
                }
                string metName = "unknown method";
                var met = GcModel.AnalyzerContext.GetMethod(appId, metId);
                if (met != null)
                {
                    metName = met.Name;
                }
                string detName = "unknown detector";
                // The detector is searched only in the found application's detector list, so it
                // stays unknown when there is no application.
                var det = mgr != null ? mgr.DetectorList.FirstOrDefault(p => p.Id.Equals(detId)) : null;
                if (det != null)
                {
                    detName = det.Name;
                }
                trace.LogInformation(String.Format("Problems while showing calibration view for {0}({1})-{2}({3}-{4}({5}))", appName, appId, metName, metId, detName, detId));
            }
            Mouse.OverrideCursor = wait;
        }
    }
}
