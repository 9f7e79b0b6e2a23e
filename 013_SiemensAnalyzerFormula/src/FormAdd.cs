/*
 * Builds the add-result dialog in its constructor and proposes an index one above the highest
 * result_index of this application and stream in the given table. Title and button texts come from
 * the Formula form's GetScreenText. OK builds an insert into the result table and runs it through
 * the connection. A failed insert shows the error and keeps the dialog open; a successful one
 * closes it with OK.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Siemens.MelveTra.GC.DbAccess;

namespace Siemens.Analyzer.Formula
{
	/// <summary>
	/// Adds a result to the application and stream being edited: the index (the next free one of
	/// the results table by default), name, units and formula entered are inserted into the
	/// analyzer's result table; the active results table then shows the new row.
	/// </summary>
	public class FormAdd : System.Windows.Forms.Form
	{
		private int _app;
		private int _stream;
		private RtrdbConnection _dbconnection;
		private NumericUpDown _index = new NumericUpDown();
		private TextBox _name = new TextBox();
		private TextBox _units = new TextBox();
		private TextBox _formula = new TextBox();
		private Button OKbtn = new Button();
		private Button Cancelbtn = new Button();

		public FormAdd(Formula thisform, int app, int stream, RtrdbConnection dbconnection, DataTable results)
		{
			_app = app;
			_stream = stream;
			_dbconnection = dbconnection;

			string[] labels = new string[] { "Result index", "Result name", "Units", "Formula" };
			Control[] fields = new Control[] { _index, _name, _units, _formula };
			// Each label/field pair sits 30 pixels below the previous one, and only the formula
			// field (i == 3) is 260 wide. For example, i = 2 puts the label at y 75 and its field
			// at y 72.
			for (int i = 0; i < fields.Length; i++)
			{
				Label label = new Label();
				label.Text = labels[i];
				label.SetBounds(12, 15 + i * 30, 90, 20);
				fields[i].SetBounds(105, 12 + i * 30, i == 3 ? 260 : 120, 21);
				this.Controls.Add(label);
				this.Controls.Add(fields[i]);
			}
			// NumericUpDown defaults to a Maximum of 100, and assigning a larger Value throws, so
			// the limit is raised before the proposed index is set.
			_index.Maximum = int.MaxValue;
			OKbtn.SetBounds(105, 135, 80, 25);
			OKbtn.Click += new EventHandler(this.OKbtn_Click);
			Cancelbtn.SetBounds(195, 135, 80, 25);
			Cancelbtn.DialogResult = DialogResult.Cancel;
			this.Controls.Add(OKbtn);
			this.Controls.Add(Cancelbtn);
			// OK has no DialogResult, so Enter runs OKbtn_Click, which closes the dialog only
			// after the insert succeeds.
			this.AcceptButton = OKbtn;
			this.CancelButton = Cancelbtn;
			this.ClientSize = new System.Drawing.Size(380, 175);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;

			this.Text = thisform.GetScreenText("AddRes") + " " + app + "/" + stream;
			OKbtn.Text = thisform.GetScreenText("Ok");
			Cancelbtn.Text = thisform.GetScreenText("Cancel");

			// Starting at 1 gives index 1 when no rows match; rows with indices 3 and 7 give 8,
			// and gaps are never reused.
			int next = 1;
			foreach (DataRow row in results.Select("application_id = " + app + " and stream_id = " + stream))
			{
				next = Math.Max(next, Convert.ToInt32(row["result_index"]) + 1);
			}
			_index.Value = next;
		}

		private void OKbtn_Click(object sender, EventArgs e)
		{
			SqlInsertBuilder sql = new SqlInsertBuilder("result");
			sql.AddValueField("application_id", _app);
			sql.AddValueField("stream_id", _stream);
			sql.AddValueField("result_index", (int)_index.Value);
			sql.AddValueField("result_name", _name.Text);
			sql.AddValueField("value_units", _units.Text);
			sql.AddValueField("formula", _formula.Text);
			try
			{
				_dbconnection.ExecuteNonQuery(sql);
			}
			catch (Exception ex)
			{
				// Returning here leaves the dialog open with the entries intact and DialogResult
				// unset, so they can be corrected and sent again.
				MessageBox.Show(ex.Message);
				return;
			}
			// OK is returned to the caller only after the row was inserted.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
