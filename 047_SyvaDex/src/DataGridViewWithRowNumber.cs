using System;
using System.Drawing;
using System.Windows.Forms;

namespace SyvaDex
{
    /// <summary>
    /// DataGridView that shows each row's number (from 1) in its row header.
    /// </summary>
    public class DataGridViewWithRowNumber : DataGridView
    {
        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            base.OnRowPostPaint(e);

            Rectangle header = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, RowHeadersWidth, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), RowHeadersDefaultCellStyle.Font ?? Font, header,
                RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }
    }

    public static class DataGridViewExtensions
    {
        /// <summary>
        /// Makes the cell at rowIndex, columnIndex the current cell and opens it for editing.
        /// </summary>
        public static void SetAndEditCurrentCell(this DataGridView dataGridView, int rowIndex, int columnIndex)
        {
            dataGridView.CurrentCell = dataGridView[columnIndex, rowIndex];
            dataGridView.BeginEdit(true);
        }
    }
}
