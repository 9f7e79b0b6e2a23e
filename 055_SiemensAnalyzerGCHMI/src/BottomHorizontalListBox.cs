using System.Windows.Forms;
using System.Data;

namespace Siemens.Analyzer.GC.HMI
{
    public partial class BottomHorizontalListBox : HMIHorizontalListBox
    {
        private DataView _dvappdo;
        /// <summary>
        /// Runs every 2000 ms while a list is shown and is stopped by Stop.
        /// </summary>
        private Timer _presstimer = new Timer();

        public BottomHorizontalListBox(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
            //Need the time to to know when to stop and also to restart when we toggle.  This timer
            //is also used for the manually controlled manual GC.
            _presstimer.Tick += new System.EventHandler(_presstimer_Tick);
            _presstimer.Enabled = false;
        }

        /// <summary>
        /// Start hardware controls at a given hardware resource
        /// </summary>
        public void Start()
        {
            // Any earlier list is stopped before the filter is replaced.
            if (IsConnected())
            {
                Stop();
            }
            _dvappdo = HMIForm.HMITables.appdo.DefaultView;
            // Sets the filter on the table's shared DefaultView, so anything else bound to that
            // view sees the same rows. Only outputs without a hardware reference are listed here.
            _dvappdo.RowFilter = "application_id = " + HMIForm.CurrentApplicationID + " and hrdwrref is null";
            ShowListBox();
        }
        /// <summary>
        /// Setup hardware toggles
        /// </summary>
        private void ShowListBox()
        {
            _presstimer.Enabled = true;
            _presstimer.Interval = 2000;
            Items.Clear();
            this.PrefixVisibleItemIndexNumber = true;

            int ratio = HMIForm._lcdScalingFactor;

            for (int x = 0; x < _dvappdo.Count; x++)
            {
                // Each item is 70 units wide times the LCD scaling factor, e.g. factor 2 gives
                // 140. Items are bound to the "readback" column, which ToggleItemValue handles
                // itself.
                Items.Add(new HMIHorizontalListBox.Item(_dvappdo[x].Row, _dvappdo[x].Row["name"].ToString(), 70 * ratio, "readback", ratio));
            }

            if (Items.Count > 0)
            {
                Visible = true;
            }
            else
            {
                Visible = false;
            }
        }

        /// <summary>
        /// Start all hardware resources toggle
        /// </summary>
        public void StartAll()
        {
            if (IsConnected())
            {
                Stop();
            }

            _dvappdo = HMIForm.HMITables.appdo.DefaultView;
            // Unlike Start, this lists every output of the current application.
            _dvappdo.RowFilter = "application_id = " + HMIForm.CurrentApplicationID;
            ShowListBox();
        }

        /// <summary>
        /// Release the HMI
        /// </summary>
        public void Stop()
        {
            ReleaseTables();
            Items.Clear();
            _presstimer.Enabled = false;
        }

        /// <summary>
        /// Release all hardware resources for a given application
        /// </summary>
        public void Clear()
        {
            ReleaseTables();
            Items.Clear();
        }

        protected override void ToggleItemValue(Item item)
        {
            if (item.DataColumnName == "readback")
            {
                bool showValue = false;
                string strSelect = "value";
                // A null value counts as off, so the first toggle writes true.
                if (!item.DataRow.IsNull(strSelect))
                {
                    showValue = (bool)item.DataRow[strSelect];
                }

                item.DataRow[strSelect] = !showValue;
            }
            else
            {
                base.ToggleItemValue(item);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Stopping first disables the timer before the control is disposed.
            Stop();
            base.Dispose(disposing);
        }

        private void ReleaseTables()
        {
        }

        /// <summary>
        /// Repaints the outputs with their present readback every tick while the list runs.
        /// </summary>
        private void _presstimer_Tick(object sender, System.EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// True once any view has been assigned.
        /// </summary>
        private bool IsConnected()
        {
            bool connected = false;
            if (_dvappdo != null)
            {
                return true;
            }
            return connected;
        }
    }
}
