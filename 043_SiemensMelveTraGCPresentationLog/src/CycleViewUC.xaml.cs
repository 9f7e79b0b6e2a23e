/*
 * Hosts a trend chart and a chromatogram region for a cycle view model. Loading attaches the
 * region manager and region name to the content control, sets up the chart and one green data
 * series, and subscribes to the model's trend-data event. A one-shot Unloaded handler undoes these
 * steps. The chart is then filled at once, and the model is asked to show chromatograms. Each
 * later change rebuilds the series from the model's results and keeps any zoom, clamped to the new
 * data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Siemens.MelveTra.GC.CommonUtilities;
using Siemens.MelveTra.GC.ChartControl;
using Siemens.MelveTra.GC.Network.DataLogger.Contracts;
using Siemens.MelveTra.GC.PresentationLogic.UiBase;

namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
	public partial class CycleViewUC : UserControl
	{
	    /// <summary>
	    /// Holds the region name while the view is registered; null means the region still has to
	    /// be set up.
	    /// </summary>
	    private string _regionName;

	    public CycleViewUC()
		{
			InitializeComponent();

            Loaded += (sender, args) =>
                          {
                              CycleViewVM vm = DataContext as CycleViewVM;

                              // After an unload has cleared the name, the next load registers the
                              // region again.
                              if (_regionName == null) // do this hack once: remove it when exit 
                              {
                                  _regionName = vm.RegionName;
                                  var rm = UnityProvider.Container.Resolve<IRegionManager>();
                                  RegionManager.SetRegionManager(ChromContentControl, rm);
                                  RegionManager.SetRegionName(ChromContentControl, _regionName);
                              }

                              #region Chart initialization

                              TrendPreviewChart.XAxisTickLabelAngleDeg = 0; // to fit Times better
                              TrendPreviewChart.YLabel = "Saved Value";
                              TrendPreviewChart.BackColor = System.Drawing.Color.White;

                              TrendPreviewChart.DataCursorType = DataCursorType.X;
                              TrendPreviewChart.DataCursorFollowMouse = true;

                              TrendPreviewChart.Dock = System.Windows.Forms.DockStyle.Fill;

                              TrendPreviewDataSeries = TrendPreviewChart.CreateDataSeries();

                              TrendPreviewDataSeries.XDataType = ChartDataType.DateTime;
                              TrendPreviewDataSeries.LineStyle.Color = System.Drawing.Color.Green;

                              TrendPreviewDataSeries.SymbolStyle.FillColor = System.Drawing.Color.Blue;
                              TrendPreviewDataSeries.SymbolStyle.Visible = true;

                              vm.TrendPreviewDataChangedEvent += TrendPreviewDataChangedEvent_Handler;

                              // Declared as null first so the lambda can refer to itself and
                              // detach, so each load adds exactly one unload handler that runs
                              // once.
                              RoutedEventHandler onUnloaded = null;
                              onUnloaded =
                                  (s, e) =>
                                      {
                                          Unloaded -= onUnloaded;
                                          vm.TrendPreviewDataChangedEvent -= TrendPreviewDataChangedEvent_Handler;

                                          var rm = UnityProvider.Container.Resolve<IRegionManager>();
                                          // Removing the region by the name stored at load lets
                                          // the next load register the same name again.
                                          rm.Regions.Remove(_regionName);
                                          _regionName = null;
                                      };
                              Unloaded += onUnloaded;

                              #endregion

                              // Draws the current data at once instead of waiting for the first
                              // change event.
                              TrendPreviewDataChangedEvent_Handler();

                              vm.ShowChromatograms();
                          };
		}



        public DataSeries TrendPreviewDataSeries { get; set; }

        private void TrendPreviewDataChangedEvent_Handler()
        {
            CycleViewVM vm = DataContext as CycleViewVM;

            // A missing model or an empty result list clears both axes and the Y label.
            if (vm == null || vm.TrendPreviewData == null || !vm.TrendPreviewData.Any())
            {
                TrendPreviewDataSeries.XData = null;
                TrendPreviewDataSeries.YData = null;
                TrendPreviewChart.YLabel = "";
            }
            else
            {
                List<ResultData> list = vm.TrendPreviewData;

                // Store old range
                FRect adr = TrendPreviewChart.DataAxisRect;
                // Read before the series is replaced so the old visible window can be restored
                // below.
                bool isZoomed = TrendPreviewChart.IsZoomed;

                // The unit in the label comes only from the first result.
                TrendPreviewChart.YLabel = string.Format("SavedValue  {0}", list.First().ValueUnits);
                
                TrendPreviewChart.AutoScaleYAxis = true;



                // X values are local cycle run times as OLE Automation dates, which count days
                // with the time of day as a fraction, cast to float.
                TrendPreviewDataSeries.XData = list.Select(r => (float)r.CycleRuntime.LocalTime.ToOADate()).ToList();
                // A null saved value is plotted as 0.
                TrendPreviewDataSeries.YData = list.Select(r => (float)(r.SavedValue ?? 0)).ToList();
                // Pads the Y range by one unit on each side: values 3 to 7 give a range of 2 to 8.
                TrendPreviewDataSeries.YDataMin = TrendPreviewDataSeries.YData.Min() - 1;
                TrendPreviewDataSeries.YDataMax = TrendPreviewDataSeries.YData.Max() + 1;

                // The X range comes from the model's From and To times, not from the data.
                TrendPreviewDataSeries.XDataMin = (float)vm.TrendPreviewDateTimeFrom.ToOADate(); 
                TrendPreviewDataSeries.XDataMax = (float)vm.TrendPreviewDateTimeTo.ToOADate(); 
                

                // Clamps the old window to the new data, so an old window of 10 to 20 with data
                // from 12 to 18 zooms to 12 to 18.
                if (isZoomed)
                {
                    // Check new data range
                    double min = TrendPreviewDataSeries.XData.Min();
                    double max = TrendPreviewDataSeries.XData.Max();

                    double left = adr.Left;
                    double right = adr.Right;

                    if (left < min) left = min;
                    if (right > max) right = max;

                    TrendPreviewChart.Zoom((float)left, (float)right, true);
                }
            }

            // Redraws in both branches, so clearing is shown as well.
            TrendPreviewChart.Invalidate();
        }


		private void DockPanel_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// The cast cuts off fractions, so a width of 300.7 becomes 300; the chart's Forms
			// parent is sized to match the panel.
			int width = (int) e.NewSize.Width;
			int height = (int) e.NewSize.Height;
			TrendPreviewChart.Parent.ClientSize = new System.Drawing.Size(width, height);
		}


        // Intercept RETURN to lose focus from text boxes
        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			var source = e.OriginalSource as UIElement;
			// Both Return and Tab are marked handled and move focus to the next element, so the
			// text box does not handle the key itself.
			if (e.Key == Key.Return || e.Key == Key.Tab)
			{
				e.Handled = true;
				source.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
			}
		}
    }
}
