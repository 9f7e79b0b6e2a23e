using System;
using System.Linq;
using System.Windows.Forms;
using Siemens.MelveTra.GC.CustomControl;
using Siemens.MelveTra.GC.ChartControl;

namespace Siemens.MelveTra.GC.CompositeChartControl
{
   public class ChartTileView : TileView
   {
      private CustomControlLocation _customControlLocation = CustomControlLocation.ChartTopRight;
      private bool _addHideButtonToChart = true;
      private bool _addResizeButtonToChart = true;
      private bool _addContextMenuButtonToChart;

      public ChartTileView(DrawingButtonStyle style, string title) : base(style, title)
      {
      }

      public ChartTileView(DrawingButtonStyle style) : base(style)
      {
      }

      public ChartTileView(string title) : base(title)
      {
      }

      public ChartTileView() : base()
      {

      }

      public CustomControlLocation CustomControlLocation
      {
         get { return _customControlLocation; }
         set { _customControlLocation = value; }
      }

      public bool AddHideButtonToChart
      {
         get { return _addHideButtonToChart; }
         set { _addHideButtonToChart = value; }
      }

      public bool AddResizeButtonToChart
      {
         get { return _addResizeButtonToChart; }
         set { _addResizeButtonToChart = value; }
      }

      public bool AddContextMenuButtonToChart
      {
         get { return _addContextMenuButtonToChart; }
         set { _addContextMenuButtonToChart = value; }
      }

      /// <summary>
      /// Shows only tiles whose chart Tag carries a detector id found in detIdList and hides every
      /// other tile, including charts with no Tag or a Tag of another type. An empty list hides all
      /// tiles. Layout is recomputed once, after all visibility changes.
      /// </summary>
      public void SelectTaggedCharts(System.Collections.Generic.List<int> detIdList)
      {
         foreach (Control ctrl in Grid.Controls)
         {
            ChartZoomView view = ctrl as ChartZoomView;
            Chart chart = ctrl as Chart;
            // For a ChartZoomView the Tag is read from its inner ZoomChart, but visibility is set
            // on the view, because the view is the tile held by the grid.
            if (chart == null && view != null) chart = view.ZoomChart;

            bool visible = false;

            if (chart != null && chart.Tag != null)
            {
               Type type = chart.Tag.GetType();
               if (type == typeof(int))
               {
                  int detID = (int)chart.Tag;
                  visible = detIdList.Contains(detID);
               }
               else if (type == typeof(System.Collections.Generic.Dictionary<string, object>))
               {
                  var dict = chart.Tag as System.Collections.Generic.Dictionary<string, object>;
                  if (dict.Keys.Contains("DetectorId"))
                  {
                     // The value goes through ToString and int.Parse, so a boxed 7 and the string
                     // "7" both match id 7.
                     int detID = int.Parse(((chart.Tag as System.Collections.Generic.Dictionary<string, object>)["DetectorId"]).ToString());
                     visible = detIdList.Contains(detID);
                  }
               }
            }

            ctrl.Visible = visible;
         }
         Grid.UpdateLayout();
      }

      /// <summary>
      /// Controls that are neither a Chart nor a ChartZoomView are dropped. Buttons go onto the
      /// inner chart, while the grid holds the control as passed.
      /// </summary>
      public override void Add(Control control, bool updateLayout)
      {
         ChartZoomView view = control as ChartZoomView;
         Chart chart = control as Chart;
         if (chart == null && view != null) chart = view.ZoomChart;

         if (chart != null)
         {
            chart.Font = this.Font;
            if (AddHideButtonToChart)
            {
               DrawingButton button = new DrawingButton(DrawingButtonStyle.Cross);
               button.BackColor = chart.TitleBarColor;
               button.Tag = "HideButton";
               button.TabStop = false;
               button.Click += Button_Click;

               chart.AddCustomControl(button, CustomControlLocation);
            }


            if (AddResizeButtonToChart)
            {
               DrawingButton button = new DrawingButton(DrawingButtonStyle.Maximize);
               button.BackColor = chart.TitleBarColor;
               button.Tag = "ResizeButton";
               button.TabStop = false;
               button.Click += Button_Click;

               chart.AddCustomControl(button, CustomControlLocation);
            }

            if (AddContextMenuButtonToChart)
            {
               DrawingButton button = new DrawingButton(DrawingButtonStyle.DropDownTriangle);
               button.BackColor = chart.TitleBarColor;
               button.Tag = "DropDownButton";
               button.TabStop = false;
               button.Click += Button_Click;

               chart.AddCustomControl(button, CustomControlLocation);
            }

            if (Grid.Controls.Contains(control) == false)
            {
               // Only the inner chart of a ChartZoomView is hooked here. Its double-click is
               // routed through OnTileControlDoubleClick.
               if (view != null)
                  chart.DoubleClick += Chart_DoubleClick;

               base.Add(control, updateLayout);
            }
         }
      }

      /// <summary>
      /// A double-click on an inner ZoomChart is mapped up to its ChartZoomView, so the base acts
      /// on the tile held by the grid.
      /// </summary>
      protected override void OnTileControlDoubleClick(Control control)
      {
         base.OnTileControlDoubleClick(GetTileControl(control));
      }

      /// <summary>
      /// Each layout change is followed by a resize-button update so the style matches the new
      /// visible count.
      /// </summary>
      protected override void OnSelection(Control control)
      {
         base.OnSelection(control);
         UpdateResizeButton();
      }

      public override void ShowAll()
      {
         base.ShowAll();
         UpdateResizeButton();
      }

      public override void Show(Control control)
      {
         base.Show(control);
         UpdateResizeButton();
      }

      public override void Hide(Control control)
      {
         base.Hide(control);
         UpdateResizeButton();
      }

      public override void Maximize(Control control)
      {
         base.Maximize(control);
         UpdateResizeButton();
      }

      public override void Restore(Control control)
      {
         base.Restore(control);
         UpdateResizeButton();
      }

      /// <summary>
      /// The three title-bar buttons share this handler and are told apart by the Tag strings set
      /// in Add. GetCustomControl looks up the resize button by the same string, so the strings
      /// must stay in step.
      /// </summary>
      private void Button_Click(object sender, EventArgs e)
      {
         Control button = sender as Control;
         switch (button.Tag.ToString())
         {
            case "DropDownButton":
               Chart chart = button.Parent as Chart;
               chart.ContextMenu.Show(button, new System.Drawing.Point(0, button.Bottom));
               break;
            case "HideButton":
               Hide(GetTileControl(button.Parent));
               UpdateResizeButton();
               break;
            case "ResizeButton":
               OnTileControlDoubleClick(button.Parent);
               break;
         }
      }

      private void Chart_DoubleClick(object sender, EventArgs e)
      {
         OnTileControlDoubleClick(sender as Control);
      }

      private Control GetTileControl(Control control)
      {
         Control tileControl = control;
         
         if (tileControl.Parent is ChartZoomView) tileControl = tileControl.Parent;

         return tileControl;
      }

      /// <summary>
      /// Searches only direct children and returns the first whose Tag equals tag, or null.
      /// </summary>
      private Control GetCustomControl(Chart chart, string tag)
      {
         Control customControl = null;

         foreach (Control ctrl in chart.Controls)
         {
            if (ctrl.Tag as string == tag)
            {
               customControl = ctrl;
               break;
            }
         }

         return customControl;
      }

      /// <summary>
      /// With more than one visible tile, every resize button gets the Resize style. With exactly
      /// one, only that tile's button takes Grid.Style. With none, the buttons are left as they
      /// are.
      /// </summary>
      private void UpdateResizeButton()
      {
         int visibleCount = VisibleCount;

         if (visibleCount > 1)
         {
            foreach (Control ctrl in TileControls)
            {
               Chart chart = ctrl as Chart;
               // Tiles are always a Chart or a ChartZoomView, since Add admits nothing else.
               if (chart == null) chart = (ctrl as ChartZoomView).ZoomChart;
               DrawingButton button = GetCustomControl(chart, "ResizeButton") as DrawingButton;
               if (button != null) button.DrawingButtonStyle = DrawingButtonStyle.Maximize;
            }
         }
         else if (visibleCount == 1)
         {
            foreach (Control ctrl in TileControls)
            {
               if (!ctrl.Visible) continue;

               Chart chart = ctrl as Chart;
               if (chart == null) chart = (ctrl as ChartZoomView).ZoomChart;
               DrawingButton button = GetCustomControl(chart, "ResizeButton") as DrawingButton;
               if (button != null) button.DrawingButtonStyle = Grid.Style;
            }
         }
      }
   }
}
