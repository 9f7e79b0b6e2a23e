/*
 * Shows a detector's integration event list in a named region and adds new integration events to a
 * method's event tables. The show method reuses the list view found under its type name, or
 * creates and adds one, then binds it to the detector's event table. A newly created view is kept
 * in a field so AddIntEvent can select the event it just added. Both methods catch every exception
 * and log a warning that names the application, method and detector, with "unknown" labels when a
 * lookup fails.
 */
using Microsoft.Practices.Composite.Regions;
using Unity;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.GcModel;
using Common;
using System.Linq;
using System.Windows.Input;
using System.Windows;

namespace Siemens.MelveTra.GC.IntegrationEventModule
{
  public class IntegrationEventService : IIntegrationEventService
  {
    public IntegrationEventService(IUnityContainer container, IRegionManager regionManager)
    {
      var logger = this.CS3Trace();
      logger.Info();

      _container = container;
      _regionManager = regionManager;
    }

    public void ShowDetectorIntegrationEventListView(string regionName, int appId, int metId, int detId)
    {
      var logger = this.CS3Trace();
      logger.Info();
      // The old cursor is restored after the try/catch, so it comes back on success and after a
      // logged failure alike.
      var oldCursor = Mouse.OverrideCursor;
      Mouse.OverrideCursor = Cursors.Wait;
      try
      {
        var region = _regionManager.Regions[regionName];
        // The type name is the view key, so a region holds at most one such list view.
        var viewName = typeof(DetectorIntEventListView).Name;
        var intEventListView = region.GetView(viewName) as DetectorIntEventListView;
        if (intEventListView == null)
        {
          intEventListView = new DetectorIntEventListView();
          // The view is added with its own region manager scope, and the returned manager is
          // stored on the view.
          intEventListView.RegionManager = region.Add(intEventListView, viewName, true);       
          // Only a view created here is cached; a view already in the region is not, so
          // AddIntEvent cannot select in it.
          _detIntEventListView = intEventListView;
        }
        region.Activate(intEventListView);
        var method = AnalyzerContext.GetMethod(appId, metId);
        // The model is replaced on every call, so one view switches between detectors.
        intEventListView.Model = method.IntEventTableList.GetIntEventTable(detId);
      }
      catch (System.Exception ex)
      {
        logger.LogException(ex);
        var appName = "unknown application";
        var currApp = AnalyzerContext.GetApplication(appId);
        if (currApp != null)
          appName = currApp.Name;
        var methodName = "unknown method";
        var currMethod = AnalyzerContext.GetMethod(appId, metId);
        if (currMethod != null)
          methodName = currMethod.Name;
        var deteName = "unknown detector";
        // The detector is looked up in the application's list, so it stays unknown when the
        // application is.
        var det = currApp != null ? currApp.DetectorList.FirstOrDefault(p => p.Id == detId) : null;
        if (det != null)
          deteName = det.Name;
        logger.LogInformation(string.Format("Problems while showing integration event list view for {0}({1})-{2}({3}-{4}({5}))", appName, appId, methodName, metId, deteName, detId), LoggingSeverity.Warning);
      }
      Mouse.OverrideCursor = oldCursor;
    }

    public void AddIntEvent(int appId, int metId, int detId, IntegrationType eventType, float startTime, float stopTime)
    {
      var logger = this.CS3Trace();
      logger.Info();
      try
      {
        var intEvent = IntEvent.NewIntEvent();
        intEvent.Type = eventType;
        intEvent.StartTime = startTime;
        intEvent.StopTime = stopTime;
        var app = AnalyzerContext.GetApplication(appId);
        // If there is no chromatogram for the detector, or it lacks trace data, nothing is added
        // and no message appears.
        var chrom = app.ChromatogramArray.ChromatogramList.FirstOrDefault(p => p.DetectorId == detId);
        if (chrom != null && chrom.DetTraceInfo != null && chrom.DetTraceInfo.ChromStgChan != null)
        {
          // A false result means too few points in the interval; the event is then dropped.
          if (intEvent.CalcValue(chrom.DetTraceInfo.ChromStgChan))
          {
            var method = AnalyzerContext.GetMethod(appId, metId);
            var intEventTable = method.IntEventTableList.FirstOrDefault(p => p.DetectorId == detId);
            var intEventList = intEventTable.IntEventList;
            // For a non-empty list the event goes after the last event's index; an empty list uses
            // Add.
            var lastEvent = intEventList.LastOrDefault();
            if (lastEvent != null)
            {
              int index = intEventList.IndexOf(lastEvent);
              intEventList.Insert(index + 1, intEvent);
            }
            else
            {
              intEventList.Add(intEvent);
            }
            // Rules run once the event is in the table.
            intEvent.CheckRules();
            // The new event is selected only in a view that this service created.
            if (_detIntEventListView != null)
              _detIntEventListView.Select(intEvent);
          }
          else
          {
            // Only threshold and shoulder-sensitivity events get a message; other types fail
            // silently.
            if (eventType == IntegrationType.SetThreshold)
              System.Windows.MessageBox.Show("Not enough points for Threshold calculation.\nPlease select a longer time interval.");
            else if (eventType == IntegrationType.SetShoulderSensitivity)
              System.Windows.MessageBox.Show("Not enough points for Shoulder Sensitivity calculation.\nPlease select a longer time interval.");
          }
        }
      }
      catch (System.Exception ex)
      {
        logger.LogException(ex);
        var appName = "unknown application";
        var currApp = AnalyzerContext.GetApplication(appId);
        if (currApp != null)
          appName = currApp.Name;
        var methodName = "unknown method";
        var currMethod = AnalyzerContext.GetMethod(appId, metId);
        if (currMethod != null)
          methodName = currMethod.Name;
        var deteName = "unknown detector";
        var det = currApp != null ? currApp.DetectorList.FirstOrDefault(p => p.Id == detId) : null;
        if (det != null)
          deteName = det.Name;
        logger.LogInformation(string.Format("Problems while adding a new integration event for {0}({1})-{2}({3}-{4}({5}))", appName, appId, methodName, metId, deteName, detId), LoggingSeverity.Warning);
      }

    }

    #region members

    private readonly IUnityContainer _container;
    private readonly IRegionManager _regionManager;

    /// <summary>
    /// Set only by ShowDetectorIntegrationEventListView and read by AddIntEvent.
    /// </summary>
    private DetectorIntEventListView _detIntEventListView;
    #endregion
  }
}
