using System.Windows.Forms;
using Siemens.MelveTra.GC.ChartControl;
using Siemens.MelveTra.GC.CompositeChartControl;
using Siemens.MelveTra.GC.CustomControl;

namespace Siemens.MelveTra.GC.ChromatogramModule
{
    /// <summary>
    /// The cycle graph's Windows Forms part: on top the tick mark chart (the chromatograms, titled
    /// by ChromatogramTitle, with a marker for each cycle event) under its toolbar, whose context
    /// menu is the tick mark selection menu; below a splitter, the event timelines as chart tiles.
    /// </summary>
    public class CycleEventChart : Control
    {
        private readonly Panel _tickMarkPanel;
        private readonly Splitter _splitter;

        public CycleEventChart()
        {
            TabStop = false;

            TimelineTileView = new ChartTileView();
            TimelineTileView.Dock = DockStyle.Fill;

            _splitter = new Splitter();
            _splitter.Dock = DockStyle.Top;

            TickMarkChart = new Chart();
            TickMarkChart.Dock = DockStyle.Fill;

            TickMarkSelectionMenu = new ContextMenu();
            TickMarkToolBar = new FlowLayout();
            TickMarkToolBar.Dock = DockStyle.Top;
            TickMarkToolBar.ContextMenu = TickMarkSelectionMenu;

            _tickMarkPanel = new Panel();
            _tickMarkPanel.Dock = DockStyle.Top;
            _tickMarkPanel.Height = 200;
            // Docked controls are laid out from the last added: the toolbar takes the top edge,
            // the chart the rest; the same holds for the panel, splitter and tiles below.
            _tickMarkPanel.Controls.Add(TickMarkChart);
            _tickMarkPanel.Controls.Add(TickMarkToolBar);

            Controls.Add(TimelineTileView);
            Controls.Add(_splitter);
            Controls.Add(_tickMarkPanel);
        }

        /// <summary>The chart with the chromatograms and a tick marker for each cycle event.</summary>
        public Chart TickMarkChart { get; private set; }

        public FlowLayout TickMarkToolBar { get; private set; }

        public ContextMenu TickMarkSelectionMenu { get; private set; }

        /// <summary>One timeline chart for each cycle event.</summary>
        public ChartTileView TimelineTileView { get; private set; }

        /// <summary>
        /// Shows the timelines of an event type (a tile's Tag, such as "Valve/DO") and, when a name
        /// is given, only those of that name (a tile's title); an exclusive selection hides every
        /// other timeline.
        /// </summary>
        public void Select(string cycleEventTypeName, string cycleEventName, bool exclusive)
        {
            foreach (Control control in TimelineTileView.TileControls)
            {
                bool typeMatches = string.IsNullOrEmpty(cycleEventTypeName) || (control.Tag as string) == cycleEventTypeName;
                bool nameMatches = string.IsNullOrEmpty(cycleEventName) || control.Text == cycleEventName;
                if (typeMatches && nameMatches)
                    control.Visible = true;
                else if (exclusive)
                    control.Visible = false;
            }
            TimelineTileView.Grid.UpdateLayout();
        }

        /// <summary>The source of the chromatograms shown, as the tick mark chart's title.</summary>
        public string ChromatogramTitle
        {
            get { return TickMarkChart.Title; }
            set { TickMarkChart.Title = value; }
        }
    }
}
