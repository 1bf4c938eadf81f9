/*
 * Sets up a read-only, single-row-selection DataGridView that lists split PDF files in four text
 * columns, with row numbers drawn into the row headers. IntializeDataGridView runs style, columns
 * and the one event handler in that order. Unlike the other grids, header texts and column names
 * here are literal strings rather than constants. No double-click handler is attached, so choosing
 * a row only highlights it.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DataGridViewManager
{
    /// <summary>
    /// PDF清单DataGridView
    /// </summary>
    class PDFSplitFilesDataGridView
    {
        /// <summary>
        /// Call this once per grid. Each further call adds four more columns and another row-number
        /// handler.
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

            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            dgv.RowTemplate.Height = 35;
            dgv.RowTemplate.MinimumHeight = 35;

            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            // Users may resize the row headers. dgv_RowPostPaint reads RowHeadersWidth on every
            // paint, so the number box follows the new width.
            dgv.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.EnableResizing;
            dgv.RowHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);
            dgv.RowsDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);
            dgv.MultiSelect = false;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.ReadOnly = true;
        }

        /// <summary>
        /// 添加列到DataGridView
        /// </summary>
        /// <param name="dgv"></param>
        private static void AddColumnsToDataGridView(DataGridView dgv)
        {
            DataGridViewTextBoxColumn my_DesignFileName = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn my_SplitFileName = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn my_SplitFileCreateTime = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn my_SplitFilePath = new DataGridViewTextBoxColumn();
            // One template is shared by all four columns, and DataGridView clones it for each
            // cell.
            DataGridViewTextBoxCell dataGridViewCell = new DataGridViewTextBoxCell();

            my_DesignFileName.CellTemplate = dataGridViewCell;
            my_SplitFileName.CellTemplate = dataGridViewCell;
            my_SplitFileCreateTime.CellTemplate = dataGridViewCell;
            my_SplitFilePath.CellTemplate = dataGridViewCell;

            my_DesignFileName.HeaderText = "子任务文件名";
            my_SplitFileName.HeaderText = "拆分文件名称";
            my_SplitFileCreateTime.HeaderText = "创建时间";
            my_SplitFilePath.HeaderText = "文件路径";

            // This name is the same string as
            // DWGDesignFilesDataGridViewColumn.DESIGN_FILE_NAME_ENGLISH but is typed here
            // separately, so changing one does not change the other.
            my_DesignFileName.Name = "my_DesignFileName";
            my_SplitFileName.Name = "my_SplitFileName";
            my_SplitFileCreateTime.Name = "my_SplitFileCreateTime";
            my_SplitFilePath.Name = "my_SplitFilePath";

            dgv.Columns.Add(my_DesignFileName);
            dgv.Columns.Add(my_SplitFileName);
            dgv.Columns.Add(my_SplitFileCreateTime);
            dgv.Columns.Add(my_SplitFilePath);
        }

        /// <summary>
        /// 绑定事件
        /// </summary>
        /// <param name="dgv"></param>
        private static void BandingDataGridViewEvent(DataGridView dgv)
        {
            dgv.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dgv_RowPostPaint);
        }

        /// <summary>
        /// 行号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void dgv_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            System.Windows.Forms.DataGridView dgv = sender as DataGridView;

            // The width is RowHeadersWidth minus 4, so a 60-pixel header gives 56 pixels. This
            // leaves a small right margin for the right-aligned number.
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X,
                                                e.RowBounds.Location.Y,
                                                dgv.RowHeadersWidth - 4,
                                                e.RowBounds.Height);

            // Adds one to the zero-based RowIndex so that the first row shows 1.
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(),
                                dgv.RowHeadersDefaultCellStyle.Font,
                                rectangle,
                                dgv.RowHeadersDefaultCellStyle.ForeColor,
                                TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }
    }
}
