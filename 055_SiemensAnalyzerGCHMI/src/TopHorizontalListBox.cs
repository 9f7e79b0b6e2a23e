/*
 * Shows one horizontal list item per temperature and pressure controller of the current
 * application: the controller name and the first six characters of its measurement. Start loads
 * both tables, adds the derived column and fills the list, first releasing any previous tables.
 * Stop, Clear and Dispose dispose the tables and empty the list.
 */
using System.Data;

namespace Siemens.Analyzer.GC.HMI
{
    public class TopHorizontalListBox : HMIHorizontalListBox
    {
        private DataTable _app_tempctl;
        private DataTable _app_pressctl;

        public TopHorizontalListBox(LocalHMIForm frmHMI)
            : base(frmHMI)
        {
        }

        /// <summary>
        /// Calls Stop when either table is still loaded, so reloading disposes the old tables.
        /// </summary>
        public void Start()
        {
            if (_app_tempctl != null || _app_pressctl != null)
            {
                this.Stop();
            }
            string sql = "select application_id, id, name, meas, setread, pwm from app_tempctl where application_id = " + HMIForm.CurrentApplicationID.ToString() + " order by id";
            _app_tempctl = LocalHMIForm._dbConnection.CreateActiveTable(sql);
            sql = "select application_id, id,name, meas, setread from app_pressctl where application_id = " + HMIForm.CurrentApplicationID.ToString() + " order by id";
            _app_pressctl = LocalHMIForm._dbConnection.CreateActiveTable(sql);
            // Expression column: meas converted to text and cut to six characters from position 1,
            // e.g. 123.456789 becomes 123.45.
            _app_tempctl.Columns.Add("derived", typeof(string), "SUBSTRING(CONVERT(meas,'System.String'), 1, 6)");
            _app_pressctl.Columns.Add("derived", typeof(string), "SUBSTRING(CONVERT(meas,'System.String'), 1, 6)");
            this.ShowListBox();
        }

        public void Stop()
        {
            this.ReleaseTables();
            Items.Clear();
        }

        public void Clear()
        {
            this.ReleaseTables();
            Items.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            this.Stop();
            base.Dispose(disposing);
        }

        private void ReleaseTables()
        {
            if (_app_tempctl != null)
            {
                _app_tempctl.Dispose();
                _app_tempctl = null;
            }
            if (_app_pressctl != null)
            {
                _app_pressctl.Dispose();
                _app_pressctl = null;
            }      
        }

        /// <summary>
        /// Each item gets the name at 50 and the derived value at 30 units times the scaling
        /// factor; the box is hidden when there are no controllers.
        /// </summary>
        private void ShowListBox()
        {
            HMIForm._lbl1.Visible = false;
            Items.Clear();

            PrefixVisibleItemIndexNumber = false;

            int varScale = HMIForm._lcdScalingFactor; 
            foreach (DataRow row in _app_tempctl.Rows)
            {
                Items.Add(new HMIHorizontalListBox.Item(row,row["name"].ToString(), 50 * varScale, "derived", 30 * varScale));
            }
            foreach (DataRow row in _app_pressctl.Rows)
            {
                Items.Add(new HMIHorizontalListBox.Item(row, row["name"].ToString(), 50 * varScale, "derived", 30 * varScale));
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
    }
}
