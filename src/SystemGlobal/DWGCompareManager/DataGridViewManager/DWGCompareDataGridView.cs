/*
 * Sets up the WinForms grid that lists drawing pairs for comparison and lets the user open their
 * result files. InitializeDataGridView applies the look and read-only behaviour, adds eight text
 * columns whose Name values come from DWGCompareDataGridViewColumn, and attaches two handlers; a
 * second call on the same grid therefore adds eight more columns and a second handler per event.
 * Users cannot add or delete rows, so rows come from code and are addressed through those column
 * names, as DWGCompareResultObject does. The handlers paint row numbers and, on double-click, open
 * the two result drawings of the clicked row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CKB.DotNet.ZwCAD.CSharpLib.DwgFile;
using CKB.DotNet.ZwCAD.CSharpLib.MessageForm;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.DataGridViewManager
{
    /// <summary>
    /// 图纸比较的左侧的 DataGridView
    /// </summary>
    public class DWGCompareDataGridView
    {
        #region "【格式化 DataGridView】"

        // 格式化 DataGridView
        public static void InitializeDataGridView(DataGridView dgv)
        {
            // 界面格式化
            SetDataGridViewStyle(dgv);
            // 类
            AddColumnsDataGridViewCompare(dgv);
            // 事件
            BandingDataGridViewEvent(dgv);
        }
        /// <summary>
        /// 设置数据表格的风格
        /// </summary>
        /// <param name="dgv"></param>
        private static void SetDataGridViewStyle(DataGridView dgv)
        {
            #region "【一】DataGridView 格式设计"
            // 设置背景色，采用系统默认背景色
            dgv.BackgroundColor = System.Drawing.SystemColors.HighlightText;

            // 不允许使用系统样式
            dgv.EnableHeadersVisualStyles = false;

            // 设置列表头的风格（使用默认风格，即不使用Windows环境下的风格——自定义风格）
            dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(186, 214, 233);
            // These header colours and the font take effect only because EnableHeadersVisualStyles
            // was set to false; with visual styles on, Windows draws the headers in its own theme
            // and ignores them.
            dgv.ColumnHeadersDefaultCellStyle.ForeColor = Color.FromArgb(22, 70, 109);
            dgv.ColumnHeadersDefaultCellStyle.Font = new Font("宋体", 10, FontStyle.Bold);

            // 设置列表头的大小样式
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            // With EnableResizing the header starts at 40 pixels and the user may drag it to
            // another height.
            dgv.ColumnHeadersHeight = 40;

            // 设置行得大小样式
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            // With row autosizing off, rows are created from the template at 35 pixels, and the
            // minimum keeps the user from shrinking them below that.
            dgv.RowTemplate.Height = 35;
            dgv.RowTemplate.MinimumHeight = 35;

            // 设置列的宽度
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            // 行选中之后的背景颜色(灰色)
            dgv.RowHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);
            // Row header cells and body cells get the same selection background, so a selected row
            // shows one colour from end to end.
            dgv.RowsDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);

            // 表格的多选和行选择
            dgv.MultiSelect = false;
            // With single full-row selection a click always highlights exactly one whole row;
            // together with ReadOnly and the blocked add and delete, rows change only through
            // code.
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.ReadOnly = true;
            #endregion
        }
        /// <summary>
        /// 初始化图纸比较列表
        /// </summary>
        /// <param name="dgv"></param>
        private static void AddColumnsDataGridViewCompare(DataGridView dgv)
        {
            // Eight columns are created: a file name and a file path for the current source,
            // history source, current result and history result drawing.
            DataGridViewTextBoxColumn DataGridView_DWGCurrentNeededCompareFileName = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn DataGridView_DWGHistoryNeededCompareFileName = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn DataGridView_DWGCurrentResultCompareFileName = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn DataGridView_DWGHistoryResultCompareFileName = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn DataGridView_DWGCurrentNeededCompareFilePath = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn DataGridView_DWGHistoryNeededCompareFilePath = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn DataGridView_DWGCurrentResultCompareFilePath = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn DataGridView_DWGHistoryResultCompareFilePath = new DataGridViewTextBoxColumn();

            // Each column's Name is an ENGLISH constant, which cell lookups such as row.Cells[...]
            // use as the key, and its HeaderText is the matching CHINESE constant shown to the
            // user.
            DataGridView_DWGCurrentNeededCompareFileName.CellTemplate = new DataGridViewTextBoxCell();
            DataGridView_DWGCurrentNeededCompareFileName.HeaderText = DWGCompareDataGridViewColumn.DWG_CURRENT_NEEDED_COMPARE_FILE_NAME_CHINESE;
            DataGridView_DWGCurrentNeededCompareFileName.Name = DWGCompareDataGridViewColumn.DWG_CURRENT_NEEDED_COMPARE_FILE_NAME_ENGLISH;
            DataGridView_DWGCurrentNeededCompareFileName.Visible = true;
            DataGridView_DWGCurrentNeededCompareFileName.ValueType = typeof(string);

            DataGridView_DWGHistoryNeededCompareFileName.CellTemplate = new DataGridViewTextBoxCell();
            DataGridView_DWGHistoryNeededCompareFileName.HeaderText = DWGCompareDataGridViewColumn.DWG_HISTORY_NEEDED_COMPARE_FILE_NAME_CHINESE;
            DataGridView_DWGHistoryNeededCompareFileName.Name = DWGCompareDataGridViewColumn.DWG_HISTORY_NEEDED_COMPARE_FILE_NAME_ENGLISH;
            DataGridView_DWGHistoryNeededCompareFileName.Visible = true;
            DataGridView_DWGHistoryNeededCompareFileName.ValueType = typeof(string);

            DataGridView_DWGCurrentResultCompareFileName.CellTemplate = new DataGridViewTextBoxCell();
            DataGridView_DWGCurrentResultCompareFileName.HeaderText = DWGCompareDataGridViewColumn.DWG_CURRENT_RESULT_COMPARE_FILE_NAME_CHINESE;
            DataGridView_DWGCurrentResultCompareFileName.Name = DWGCompareDataGridViewColumn.DWG_CURRENT_RESULT_COMPARE_FILE_NAME_ENGLISH;
            DataGridView_DWGCurrentResultCompareFileName.Visible = true;
            DataGridView_DWGCurrentResultCompareFileName.ValueType = typeof(string);

            DataGridView_DWGHistoryResultCompareFileName.CellTemplate = new DataGridViewTextBoxCell();
            DataGridView_DWGHistoryResultCompareFileName.HeaderText = DWGCompareDataGridViewColumn.DWG_HISTORY_RESULT_COMPARE_FILE_NAME_CHINESE;
            DataGridView_DWGHistoryResultCompareFileName.Name = DWGCompareDataGridViewColumn.DWG_HISTORY_RESULT_COMPARE_FILE_NAME_ENGLISH;
            DataGridView_DWGHistoryResultCompareFileName.Visible = true;
            DataGridView_DWGHistoryResultCompareFileName.ValueType = typeof(string);

            // The four path columns are hidden but still hold values, so the double-click handler
            // and the comparison run can read full paths while the user sees only names.
            DataGridView_DWGCurrentNeededCompareFilePath.CellTemplate = new DataGridViewTextBoxCell();
            DataGridView_DWGCurrentNeededCompareFilePath.HeaderText = DWGCompareDataGridViewColumn.DWG_CURRENT_NEEDED_COMPARE_FILE_PATH_CHINESE;
            DataGridView_DWGCurrentNeededCompareFilePath.Name = DWGCompareDataGridViewColumn.DWG_CURRENT_NEEDED_COMPARE_FILE_PATH_ENGLISH;
            DataGridView_DWGCurrentNeededCompareFilePath.Visible = false;
            DataGridView_DWGCurrentNeededCompareFilePath.ValueType = typeof(string);

            DataGridView_DWGHistoryNeededCompareFilePath.CellTemplate = new DataGridViewTextBoxCell();
            DataGridView_DWGHistoryNeededCompareFilePath.HeaderText = DWGCompareDataGridViewColumn.DWG_HISTORY_NEEDED_COMPARE_FILE_PATH_CHINESE;
            DataGridView_DWGHistoryNeededCompareFilePath.Name = DWGCompareDataGridViewColumn.DWG_HISTORY_NEEDED_COMPARE_FILE_PATH_ENGLISH;
            DataGridView_DWGHistoryNeededCompareFilePath.Visible = false;
            DataGridView_DWGHistoryNeededCompareFilePath.ValueType = typeof(string);

            DataGridView_DWGCurrentResultCompareFilePath.CellTemplate = new DataGridViewTextBoxCell();
            DataGridView_DWGCurrentResultCompareFilePath.HeaderText = DWGCompareDataGridViewColumn.DWG_CURRENT_RESULT_COMPARE_FILE_PATH_CHINESE;
            DataGridView_DWGCurrentResultCompareFilePath.Name = DWGCompareDataGridViewColumn.DWG_CURRENT_RESULT_COMPARE_FILE_PATH_ENGLISH;
            DataGridView_DWGCurrentResultCompareFilePath.Visible = false;
            DataGridView_DWGCurrentResultCompareFilePath.ValueType = typeof(string);
           
            DataGridView_DWGHistoryResultCompareFilePath.CellTemplate = new DataGridViewTextBoxCell();
            DataGridView_DWGHistoryResultCompareFilePath.HeaderText = DWGCompareDataGridViewColumn.DWG_HISTORY_RESULT_COMPARE_FILE_PATH_CHINESE;
            DataGridView_DWGHistoryResultCompareFilePath.Name = DWGCompareDataGridViewColumn.DWG_HISTORY_RESULT_COMPARE_FILE_PATH_ENGLISH;
            DataGridView_DWGHistoryResultCompareFilePath.Visible = false;
            DataGridView_DWGHistoryResultCompareFilePath.ValueType = typeof(string);
            // 添加进表格
            dgv.Columns.Add(DataGridView_DWGCurrentNeededCompareFileName);
            dgv.Columns.Add(DataGridView_DWGHistoryNeededCompareFileName);

            dgv.Columns.Add(DataGridView_DWGCurrentResultCompareFileName);
            dgv.Columns.Add(DataGridView_DWGHistoryResultCompareFileName);

            dgv.Columns.Add(DataGridView_DWGCurrentNeededCompareFilePath);
            dgv.Columns.Add(DataGridView_DWGHistoryNeededCompareFilePath);

            dgv.Columns.Add(DataGridView_DWGCurrentResultCompareFilePath);
            dgv.Columns.Add(DataGridView_DWGHistoryResultCompareFilePath);
        }
        /// <summary>
        /// 绑定数据表格事件
        /// </summary>
        /// <param name="dgv"></param>
        private static void BandingDataGridViewEvent(DataGridView dgv)
        {
            #region "【二】DataGridView 事件"

            // DataGridView 事件
            dgv.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dgv_RowPostPaint);
            // Both handlers take the grid from sender rather than from a field, so one static pair
            // of handlers can serve any grid initialised this way.
            dgv.CellDoubleClick += new DataGridViewCellEventHandler(dgv_CellDoubleClick);
            #endregion
        }
        /// <summary>
        /// 在DataGridView中画出行号
        /// </summary>
        private static void dgv_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // 在DataGridView中画出行号
            DataGridView view = sender as DataGridView;
            // The rectangle spans the row header, from the row's left edge to 4 pixels short of
            // the header width, over the full row height.
            Rectangle rectangle = new Rectangle(
                e.RowBounds.Location.X,
                e.RowBounds.Location.Y,
                view.RowHeadersWidth - 4,
                e.RowBounds.Height);
            // The drawn number is RowIndex plus one, so the first row shows 1, right-aligned and
            // vertically centred in the header's font and text colour.
            TextRenderer.DrawText(
                e.Graphics,
                (e.RowIndex + 1)
                    .ToString(),
                view.RowHeadersDefaultCellStyle.Font,
                rectangle,
                view.RowHeadersDefaultCellStyle.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }
        /// <summary>
        /// 选择行后，双击事件——打开文件
        /// 原文释义：
        /// Occurs when the user double-clicks a cell in a data grid view control.
        /// 评注：
        /// 发生在用户双击数据表格中的某个单元格时。
        /// </summary>
        private static void dgv_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                DataGridView view = sender as DataGridView;

                // RowIndex is -1 when the column header row is double-clicked; the handler shows a
                // message and stops instead of indexing Rows with it.
                if (e.RowIndex < 0)
                {
                    InformationForm.Show("没有正确选中行！");
                    return;
                }

                DataGridViewRow row = view.Rows[e.RowIndex];
                // If a row has not been through a comparison run, these hidden cells can still
                // hold null, and ToString then throws, which the catch turns into a warning.
                string currentResultDwgFilePath = row.Cells[DWGCompareDataGridViewColumn.DWG_CURRENT_RESULT_COMPARE_FILE_PATH_ENGLISH].Value.ToString();
                string historyResultDwgFilePath = row.Cells[DWGCompareDataGridViewColumn.DWG_HISTORY_RESULT_COMPARE_FILE_PATH_ENGLISH].Value.ToString();
                // The current result is opened before the history one, so if the first open throws
                // the second is never attempted; for added or missing rows one of these paths is
                // the empty string.
                AcadDwgFile.OpenDwgFile(currentResultDwgFilePath);
                AcadDwgFile.OpenDwgFile(historyResultDwgFilePath);
            }
            catch (Exception ex)
            {
                // Errors are shown to the user with only the exception message and are not
                // rethrown, so the grid stays usable afterwards.
                WarningForm.Show("打开文档出错!\n" + ex.Message);
            }
        }
        #endregion
    }
}
