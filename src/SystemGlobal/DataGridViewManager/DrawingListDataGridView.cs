/*
 * Sets up a DataGridView as a four-column list of drawing number, name, sheet count and version.
 * Row numbers are drawn in the row headers, and data errors are shown in a message box.
 * IntializeDataGridView runs style, columns and events in that order. The grid itself is left
 * editable, but every column is made read-only. The sheet-count column is typed as int, so
 * conversion failures in that column surface through the DataError handler.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DataGridViewManager
{
    /// <summary>
    /// 卷册目录DataGridView
    /// </summary>
    class DrawingListDataGridView
    {
        /// <summary>
        /// Call this once per grid. A second call adds another four columns and second copies of
        /// both handlers.
        /// </summary>
        public static void IntializeDataGridView(DataGridView dgv)
        {
            SetDataGridViewStyle(dgv);
            AddColumnsToDataGridView(dgv);
            BandingDataGridViewEvent(dgv);
        }

        /// <summary>
        /// 设置显示风格
        /// </summary>
        /// <param name="dgv"></param>
        private static void SetDataGridViewStyle(DataGridView dgv)
        {
            dgv.BackgroundColor = System.Drawing.SystemColors.HighlightText;
            dgv.EnableHeadersVisualStyles = false;
            dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(186, 214, 233);
            dgv.ColumnHeadersDefaultCellStyle.ForeColor = Color.FromArgb(22, 70, 109);
            dgv.ColumnHeadersDefaultCellStyle.Font = new Font("宋体", 10, FontStyle.Bold);
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            dgv.ColumnHeadersHeight = 35;

            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            dgv.RowTemplate.Height = 35;
            dgv.RowTemplate.MinimumHeight = 35;

            dgv.RowHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);
            dgv.RowsDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);
            dgv.MultiSelect = false;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            // The grid is editable at grid level, but each column added later sets ReadOnly. No
            // cell can be edited through the UI until a column's own flag is cleared.
            dgv.ReadOnly = false;
        }

        /// <summary>
        /// 添加列到DataGridView
        /// </summary>
        /// <param name="dgv"></param>
        private static void AddColumnsToDataGridView(DataGridView dgv)
        {
            DataGridViewTextBoxColumn my_tuhao = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn my_tuming = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn my_zhangshu = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn my_banbenhao = new DataGridViewTextBoxColumn();
            // This single template is shared by all four columns. DataGridView clones it per cell,
            // so the cells do not share state.
            DataGridViewTextBoxCell dataGridViewCell = new DataGridViewTextBoxCell();

            my_tuhao.CellTemplate = dataGridViewCell;
            my_tuming.CellTemplate = dataGridViewCell;
            my_zhangshu.CellTemplate = dataGridViewCell;
            my_banbenhao.CellTemplate = dataGridViewCell;

            my_tuhao.HeaderText = DrawingListDataGridViewColumn.TU_HAO_CHINESE;
            my_tuming.HeaderText = DrawingListDataGridViewColumn.TU_MING_CHINESE;
            my_zhangshu.HeaderText = DrawingListDataGridViewColumn.ZHANG_SHU_CHINESE;
            my_banbenhao.HeaderText = DrawingListDataGridViewColumn.BAN_BEN_HAO_CHINESE;

            my_tuhao.Name = DrawingListDataGridViewColumn.TU_HAO_ENGLISH;
            my_tuming.Name = DrawingListDataGridViewColumn.TU_MING_ENGLISH;
            my_zhangshu.Name = DrawingListDataGridViewColumn.ZHANG_SHU_ENGLISH;
            my_banbenhao.Name = DrawingListDataGridViewColumn.BAN_BEN_HAO_ENGLISH;

            my_tuhao.ValueType = typeof(String);
            my_tuming.ValueType = typeof(String);
            // Only the sheet count is typed as int. A value that cannot be formatted or parsed as
            // int raises DataError, which dgv_DataError handles.
            my_zhangshu.ValueType = typeof(int);
            my_banbenhao.ValueType = typeof(String);

            my_tuhao.ReadOnly = true;
            my_tuming.ReadOnly = true;
            my_zhangshu.ReadOnly = true;
            my_banbenhao.ReadOnly = true;

            // With programmatic sorting, clicking a header does not sort the rows. Code must call
            // Sort and set the sort glyph itself.
            my_tuhao.SortMode = DataGridViewColumnSortMode.Programmatic;
            my_tuming.SortMode = DataGridViewColumnSortMode.Programmatic;
            my_zhangshu.SortMode = DataGridViewColumnSortMode.Programmatic;
            my_banbenhao.SortMode = DataGridViewColumnSortMode.Programmatic;
            
            dgv.Columns.Add(my_tuhao);
            dgv.Columns.Add(my_tuming);
            dgv.Columns.Add(my_zhangshu);
            dgv.Columns.Add(my_banbenhao);
            
        }

        /// <summary>
        /// 绑定事件
        /// </summary>
        /// <param name="dgv"></param>
        private static void BandingDataGridViewEvent(DataGridView dgv)
        {
            dgv.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dgv_RowPostPaint);
            // Without a DataError handler, WinForms shows its own default error dialog. This
            // handler replaces it with a short message box.
            dgv.DataError += new DataGridViewDataErrorEventHandler(dgv_DataError);
        }

        /// <summary>
        /// 行号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void dgv_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            System.Windows.Forms.DataGridView dgv = sender as DataGridView;

            // The number box spans the row header minus 4 pixels on the right. For example, a
            // 41-pixel header leaves 37 pixels.
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X,
                                                e.RowBounds.Location.Y,
                                                dgv.RowHeadersWidth - 4,
                                                e.RowBounds.Height);

            // Adds one to the zero-based RowIndex so that numbering starts at 1.
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(),
                                dgv.RowHeadersDefaultCellStyle.Font,
                                rectangle,
                                dgv.RowHeadersDefaultCellStyle.ForeColor,
                                TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }

        /// <summary>
        /// DataGridView数据绑定出错
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void dgv_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Shows only the exception message, not the stack trace, and leaves the event
            // arguments unchanged.
            MessageBox.Show(e.Exception.Message, "ZwCAD信息");
        }
    }
}
