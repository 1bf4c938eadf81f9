/*
 * Prepares a DataGridView for material search results. SetDataGridViewStyle makes it a read-only,
 * full-row, multi-select grid with fixed 35-pixel header and row heights. BandingDataGridViewEvent
 * hooks a RowPostPaint handler that draws 1-based row numbers in the row header.
 * IntializeDataGridView runs both steps and should be called once per grid, since each call
 * subscribes the handler again.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.MaterialSearching
{
    class MaterialSearchingDataGridView
    {
        #region 初始化+样式+事件绑定
        /*
         * Initialize material searching dataGridview!
         * 初始化搜索物料表格！
         */
        public static void IntializeDataGridView(DataGridView dgv)
        {
            //DataGridView Style+Event
            SetDataGridViewStyle(dgv);
            BandingDataGridViewEvent(dgv);
        }
        /*
         * DataGridView style
         */
        private static void SetDataGridViewStyle(DataGridView dgv)
        {
            dgv.BackgroundColor = System.Drawing.SystemColors.HighlightText;
            dgv.EnableHeadersVisualStyles = false;
            dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(186, 214, 233);
            dgv.ColumnHeadersDefaultCellStyle.ForeColor = Color.FromArgb(22, 70, 109);
            dgv.ColumnHeadersDefaultCellStyle.Font = new Font("宋体", 10, FontStyle.Bold);
            dgv.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // EnableResizing lets the fixed ColumnHeadersHeight of 35 take effect.
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            dgv.ColumnHeadersHeight = 35;
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            // RowTemplate heights apply to rows created afterwards; with AutoSizeRowsMode set to
            // None, those rows stay at 35.
            dgv.RowTemplate.Height = 35;
            dgv.RowTemplate.MinimumHeight = 35;
            dgv.RowHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);
            dgv.RowsDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);
            // Whole-row multi-selection is what fills SelectedRows, which the CAD copy code reads.
            dgv.MultiSelect = true;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.ReadOnly = true;
        }
        /*
         * DataGridView event
         */
        private static void BandingDataGridViewEvent(DataGridView dgv)
        {
            dgv.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dgv_RowPostPaint);
        }
        /*
         * 数据表格序列化
         */
        private static void dgv_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            // The text box spans the row header minus 4 pixels, so the right-aligned number keeps
            // a small margin from the cell edge.
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, dgv.RowHeadersWidth - 4, e.RowBounds.Height);
            // RowIndex is zero-based, so the first row is drawn as "1".
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), dgv.RowHeadersDefaultCellStyle.Font, rectangle, dgv.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
        }
        #endregion
    }
}
