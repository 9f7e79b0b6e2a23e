/*
 * Turns requests to show application results, Modbus entries, limits and chromatograms into
 * navigation or chromatogram-service calls. The three navigation methods each build a
 * NavigationArgument from a view type, an optional id, one of the node id constants and an
 * optional payload, then hand it to the navigation service captured at construction. The
 * chromatogram methods fetch the chromatogram service on every call and do nothing or return false
 * when it is null.
 */
using Common;
using System;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    public class MainModuleService : IMainModuleService
    {
        /// <summary>
        /// Node ids passed as the third NavigationArgument value, one per navigation method below.
        /// </summary>
        public const string ResultsNodeId = "Main_Results";
        public const string ModbusNodeId = "Main_Modbus";
        public const string LimitsNodeId = "Main_Limits";
        /// <summary>
        /// Read once from the presenter service in the constructor; readonly, so every navigation
        /// goes through this same instance.
        /// </summary>
        readonly INavigationService _navService;

        public MainModuleService(IMainPresenterService mainPresenterService)
        {
            _navService = mainPresenterService.NavigationService;
        }

        public void NavigateToApplicationResults(int appId, int? streamId = null)
        {
            // Stays null when no stream is given, so appId 3 with streamId null navigates to
            // results with no payload, while streamId 5 sends an Argument(3, 5).
            object arg = null;

            if (streamId != null)
            {
                arg = new ApplicationResultsPage.Argument(appId, streamId.Value);
            }

            _navService.NavigateTo(new NavigationArgument(KnownViewTypes.Application, appId, ResultsNodeId, arg));
        }

        public void NavigateToModbus( int modbusId )
        {
            // Null fills the application id slot, and the Modbus id travels as the payload.
            var args = new NavigationArgument(KnownViewTypes.Analyzer, null, ModbusNodeId, modbusId );

            _navService.NavigateTo(args);
        }

        public void NavigateToLimits(int appId, int limitId)
        {
            var args = new NavigationArgument(KnownViewTypes.Application, appId, LimitsNodeId, limitId);

            _navService.NavigateTo(args);
        }

        public void ShowChromatogram(int appId, int streamId, DateTime cycleRuntime, int detId)
        {
            var chromatogramService = ServiceManager.GetChromatogramService();

            if (chromatogramService != null)
            {
                var chromatogramLoaded = chromatogramService.ChromatogramsLoaded(appId,
                    streamId, detId, cycleRuntime);

                var tileId = -1;

                // Three outcomes: if already loaded, the tile window opens in a new window; if not
                // loaded but on the analyzer, it is loaded with the tile window shown; otherwise
                // nothing happens.
                if (!chromatogramLoaded)
                {
                    var chromatogramAvailableOnAnalyzer = chromatogramService.ChromatogramsAvailableOnAnalyzer(appId,
                        streamId, detId, cycleRuntime);

                    if (chromatogramAvailableOnAnalyzer)
                    {
                        var fromRemoteAnalyzer = true;
                        chromatogramLoaded = chromatogramService.LoadChromatogramFromAnalyzer(appId, streamId, detId, tileId,
                          cycleRuntime,
                          showChromTileWindow: fromRemoteAnalyzer);
                    }
                }
                else
                {
                    var openInNewWindow = true;
                    chromatogramService.ShowChromTileWindow(appId, detId, tileId, openInNewWindow);
                }
            }
        }

        /// <summary>
        /// Check if chromatogram is already loaded in GC control software
        /// </summary>
        public bool ChromatogramAvailable(int appId, int streamId, DateTime cycleRuntime, int detId)
        {
            var chromatogramService = ServiceManager.GetChromatogramService();
            // The short-circuit keeps a missing service from being dereferenced and reports false
            // instead.
            var chromatogramLoaded = chromatogramService != null && chromatogramService.ChromatogramsLoaded(appId, streamId, detId, cycleRuntime);

            return chromatogramLoaded;
        }

        /// <summary>
        /// Check if chromatogram is available on remote
        /// </summary>
        public bool ChromatogramAvailableOnAnalyzer(int appId, int streamId, DateTime cycleRuntime, int detId)
        {
            var chromatogramService = ServiceManager.GetChromatogramService();
            var available = chromatogramService != null && chromatogramService.ChromatogramsAvailableOnAnalyzer(appId, streamId, detId, cycleRuntime);

            return available;
        }
    }
}
