/*
 * Sets up a WinForms grid as an editable six-column material table. The styling and behaviour
 * settings run first, then the columns are added, then two handlers are attached. One handler
 * paints 1-based row numbers in the row header. The other warns when typed text cannot be
 * converted to a column's value type. IntializeDataGridView is the only public entry. Each call
 * adds another six columns and attaches the handlers again, so it is meant to run once per grid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.EditSummaryTable
{
    class EditSummaryTableDataGridView
    {
        public static void IntializeDataGridView(DataGridView dgv)
        {
            //SetDataGridViewStyle
            SetDataGridViewStyle(dgv);
            //BandingDataGridViewEvent
            BandingDataGridViewEvent(dgv);
        }

        //SetDataGridViewStyle
        private static void SetDataGridViewStyle(DataGridView dgv)
        {
            /* 
             *       背景色 系统色 HighlightText
             * 选中背景色 组色   112=112=112 
             * 
             * 标题背景色 组色   186=214=233 
             * 标题前景色 蓝色   22=70=109
             * 标题粗体字
             * 标题高度为35
             * 
             * 记录高度35
             * 
             * 列自适应模式 AutoSizeColumnsMode==DataGridViewAutoSizeColumnsMode.Fill 
             * 行自适应模式 AutoSizeRowsMode==DataGridViewAutoSizeRowsMode.None
             * 
             * 只能单击整行，且不能复选
             * 
             * 删除整行和添加整行都不合法
             * 可复制，可读写，不加标题 DataGridViewClipboardCopyMode.EnableWithoutHeaderText
             * 
             * 列标题宽度和样式
             * 
             */

            //set cell style
            dgv.BackgroundColor = SystemColors.HighlightText;

            // With header visual styles left on, the header BackColor and ForeColor set below
            // would be ignored.
            dgv.EnableHeadersVisualStyles = false;
            dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(186,214,233);
            dgv.ColumnHeadersDefaultCellStyle.ForeColor = Color.FromArgb(22, 70, 109);
            dgv.ColumnHeadersDefaultCellStyle.Font = new Font("宋体", 10, FontStyle.Bold);
            // EnableResizing lets the fixed 35-pixel header height take effect. The AutoSize mode
            // would recompute the height instead.
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            dgv.ColumnHeadersHeight = 35;

            // Fill stretches the column widths to fill the grid's width, so no horizontal
            // scrollbar appears from column widths alone.
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            // AutoSizeRowsMode is None, so rows keep this template height. The minimum height
            // stops them being dragged shorter than 35 pixels.
            dgv.RowTemplate.Height = 35;
            dgv.RowTemplate.MinimumHeight = 35;
            dgv.RowHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);
            dgv.RowsDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);

            // set behavior
            dgv.MultiSelect = false;
            // Together with MultiSelect off, at most one whole row is selected. The clipboard and
            // row operations in EditSummaryTableOperate work from that row.
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            //AddColumnsToDataGridView
            AddColumnsToDataGridView(dgv);

            //set move row 
            dgv.AllowUserToAddRows = false;
            // Users cannot add or delete rows through the grid itself, and no new-row placeholder
            // is shown. Row changes go only through EditSummaryTableOperate.
            dgv.AllowUserToDeleteRows = false;
            dgv.ReadOnly = false;
            // Copied text holds only the tab-separated cell values, without headers.
            // PasteClipBoardDataToCurrentRow splits this format back into six fields.
            dgv.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
        }

        // Add columns to datagridview
        private static void AddColumnsToDataGridView(DataGridView dgv)
        {
            // Six text columns in a fixed order: code, name, description, unit, count and remark.
            DataGridViewTextBoxColumn my_m_code = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn my_m_name = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn my_m_desc = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn my_m_unit_name = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn my_count = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn my_m_remark = new DataGridViewTextBoxColumn();

            // A single cell template instance is assigned to all six columns.
            DataGridViewTextBoxCell tb = new DataGridViewTextBoxCell();

            my_m_code.CellTemplate = tb;
            my_m_name.CellTemplate = tb;
            my_m_desc.CellTemplate = tb;
            my_m_unit_name.CellTemplate = tb;
            my_count.CellTemplate = tb;
            my_m_remark.CellTemplate = tb;

            // These names are the keys that EditSummaryTableDataGridViewReset and
            // EditSummaryTableOperate use to find columns and cells. Renaming one here breaks
            // those lookups.
            my_m_code.Name = "my_m_code";
            my_m_name.Name = "my_m_name";
            my_m_desc.Name = "my_m_desc";
            my_m_unit_name.Name = "my_m_unit_name";
            my_count.Name = "my_count";
            my_m_remark.Name = "my_m_remark";

            my_m_code.HeaderText = "物料代码";
            my_m_name.HeaderText = "物料名称";
            my_m_desc.HeaderText = "物料描述";
            my_m_unit_name.HeaderText = "单位";
            my_count.HeaderText = "数量";
            my_m_remark.HeaderText = "备注";

            my_m_code.ReadOnly = false;
            my_m_name.ReadOnly = false;
            my_m_desc.ReadOnly = false;
            my_m_unit_name.ReadOnly = false;
            my_count.ReadOnly = false;
            my_m_remark.ReadOnly = false;

            my_m_code.SortMode = DataGridViewColumnSortMode.NotSortable;
            my_m_name.SortMode = DataGridViewColumnSortMode.NotSortable;
            my_m_desc.SortMode = DataGridViewColumnSortMode.NotSortable;
            my_m_unit_name.SortMode = DataGridViewColumnSortMode.NotSortable;
            my_count.SortMode = DataGridViewColumnSortMode.NotSortable;
            my_m_remark.SortMode = DataGridViewColumnSortMode.NotSortable;

            my_m_code.ValueType = typeof(string);
            my_m_name.ValueType = typeof(string);
            my_m_desc.ValueType = typeof(string);
            my_m_unit_name.ValueType = typeof(string);
            // Because my_count is typed as double, typed text is parsed to a number. Text such as
            // "abc" raises DataError with a FormatException, which dgv_DataError handles.
            my_count.ValueType = typeof(double);
            my_m_remark.ValueType = typeof(string);

            // Shows two decimals: 3 displays as "3.00" and 2.456 as "2.46". The stored value is
            // not rounded.
            my_count.DefaultCellStyle.Format = "0.00";

            dgv.Columns.Add(my_m_code);
            dgv.Columns.Add(my_m_name);
            dgv.Columns.Add(my_m_desc);
            dgv.Columns.Add(my_m_unit_name);
            dgv.Columns.Add(my_count);
            dgv.Columns.Add(my_m_remark);
        }

        // BandingDataGridViewEvent
        private static void BandingDataGridViewEvent(DataGridView dgv)
        {
            dgv.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dgv_RowPostPaint);
            dgv.DataError += new DataGridViewDataErrorEventHandler(dgv_DataError);
        }

        // dgv_RowPostPaint
        private static void dgv_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // The rectangle spans the row header, less 4 pixels of width. The right-aligned number
            // therefore sits 4 pixels in from the header's right edge.
            DataGridView dgv = sender as DataGridView;
            //Row index
            System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y,
                dgv.RowHeadersWidth - 4, e.RowBounds.Height);

            // RowIndex is zero-based, so the first row shows "1" and the tenth shows "10".
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), dgv.RowHeadersDefaultCellStyle.Font,
            rectangle, dgv.RowHeadersDefaultCellStyle.ForeColor,
            TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
        }

        // dgv_DataError
        private static void dgv_DataError(object sender, System.Windows.Forms.DataGridViewDataErrorEventArgs e)
        {
            // With a DataError handler attached, the grid's default error dialog is not shown.
            // Only the case checked below produces a message.
            Type Er = e.Exception.GetType();
            int iRow = e.RowIndex;
            int iCol = e.ColumnIndex;

            // Comparing the full type name matches FormatException exactly, not types derived from
            // it.
            if (String.Equals(Er.ToString(), "System.FormatException"))
            {
                // 在输入框输入了错误类型
                MessageBox.Show("输入的数据类型出错，请输入数字类型！", "AutoCad信息");
            }
        }
    }
}
