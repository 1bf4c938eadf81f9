/*
 * Sets up a WinForms DataGridView that lists current and history DWG files with their
 * comparison-result drawings, and opens a result pair when a row is double-clicked.
 * InitializeDataGridView is the only public entry. It applies the look and the read-only
 * behaviour, then adds eight text columns: four visible file names and four hidden paths. Last, it
 * attaches a row-number painter and a double-click handler. No rows are added here; the
 * double-click handler relies on the hidden columns named CurrentCompareFilePath and
 * HistoryCompareFilePath holding paths, which it passes to AcadDwgFile.OpenDwgFile.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CKB.DotNet.ZwCAD.CSharpLib.MessageForm;
using CKB.DotNet.ZwCAD.CSharpLib.DwgFile;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareDataGridView
{
    /// <summary>
    /// 与比较DWG相关的[DataGridView]部分
    /// </summary>
    public class DwgCompareDataGridView
    {
        /// <summary>
        /// 初始化DataGridView
        /// </summary>
        /// <param name="dgv">DataGridView控件</param>
        public static void InitializeDataGridView(DataGridView dgv)
        {
            // The handlers find cells by column Name, so the columns must exist before a double
            // click arrives; call this once per grid, since a second call adds another eight
            // columns and subscribes both handlers again, making each double click open the files
            // twice.
            SetDataGridViewStyle(dgv);
            AddColumnsDataGridViewCompare(dgv);
            BandingDataGridViewEvent(dgv);
        }
        /// <summary>
        /// 对DataGridView的显示进行设置
        /// </summary>
        /// <param name="dgv">DataGridView控件</param>
        private static void SetDataGridViewStyle(DataGridView dgv)
        {
            dgv.BackgroundColor = SystemColors.HighlightText;
            dgv.EnableHeadersVisualStyles = false;
            // This header colour only takes effect because header visual styles were switched off
            // just before; with them on, the system theme would draw the headers.
            dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(186, 214, 233);
            //DataGridView列标题文字颜色和字体大小
            dgv.ColumnHeadersDefaultCellStyle.ForeColor = Color.FromArgb(22, 70, 109);
            dgv.ColumnHeadersDefaultCellStyle.Font = new Font("宋体", 10, FontStyle.Bold);
            //DataGridView表头文字是否可以自动换行
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            // Forty pixels gives the header a fixed starting height, and EnableResizing lets the
            // user drag it taller or shorter.
            dgv.ColumnHeadersHeight = 40;
            //DataGridView行高是否可以调整
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            // With automatic row sizing off, every new row takes this 35-pixel template height,
            // and the 35-pixel minimum stops rows being dragged shorter.
            dgv.RowTemplate.Height = 35;
            dgv.RowTemplate.MinimumHeight = 35;
            //DataGridView列宽是否可以被调整
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            //设置当前选中状态下的行背景色
            dgv.RowHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);
            // Row headers and cells get the same grey, so a selected row looks uniform from the
            // number column across.
            dgv.RowsDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);
            //DataGridView是否能多选
            dgv.MultiSelect = false;
            // Combined with MultiSelect off, a click selects exactly one whole row.
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            //设置控件特性为只读
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            // Cells cannot be edited or rows added or deleted by the user, so every value,
            // including the hidden paths, comes from code.
            dgv.ReadOnly = true;
        }
        /// <summary>
        /// 添加比较DWG所有列
        /// </summary>
        /// <param name="dgv">DataGridView控件</param>
        private static void AddColumnsDataGridViewCompare(DataGridView dgv)
        {
            DataGridViewTextBoxColumn OriginalFileName = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn ComparisonFileName = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn CompareFileName = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn ComparisonCompareFileName = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn OriginalFilePath = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn ComparisonFilePath = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn CompareFilePath = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn ComparisonComparePath = new DataGridViewTextBoxColumn();
            // One cell instance serves as template for all eight columns; each new row gets its
            // cells cloned from the template rather than sharing this object.
            DataGridViewTextBoxCell tbCell = new DataGridViewTextBoxCell();
            OriginalFileName.CellTemplate = tbCell;
            ComparisonFileName.CellTemplate = tbCell;
            CompareFileName.CellTemplate = tbCell;
            ComparisonCompareFileName.CellTemplate = tbCell;
            OriginalFilePath.CellTemplate = tbCell;
            ComparisonFilePath.CellTemplate = tbCell;
            CompareFilePath.CellTemplate = tbCell;
            ComparisonComparePath.CellTemplate = tbCell;
            //文件名
            OriginalFileName.HeaderText = "当前DWG文件";
            ComparisonFileName.HeaderText = "历史DWG文件";
            CompareFileName.HeaderText = "当前比较结果DWG";
            ComparisonCompareFileName.HeaderText = "历史比较结果DWG";
            //文件路径
            OriginalFilePath.HeaderText = "当前DWG文件路径";
            ComparisonFilePath.HeaderText = "历史DWG文件路径";
            CompareFilePath.HeaderText = "当前比较结果DWG路径";
            ComparisonComparePath.HeaderText = "历史比较结果DWG路径";
            // These Name values, not the HeaderText, are what the double-click handler uses to
            // find the path cells, so they must stay in step with the strings it looks up.
            OriginalFileName.Name = "CurrentFileName";
            ComparisonFileName.Name = "HistoryFileName";
            CompareFileName.Name = "CurrentCompareFileName";
            ComparisonCompareFileName.Name = "HistoryCompareFileName";
            OriginalFilePath.Name = "CurrentFilePath";
            ComparisonFilePath.Name = "HistoryFilePath";
            CompareFilePath.Name = "CurrentCompareFilePath";
            ComparisonComparePath.Name = "HistoryCompareFilePath";
            OriginalFileName.Visible = true;
            ComparisonFileName.Visible = true;
            CompareFileName.Visible = true;
            ComparisonCompareFileName.Visible = true;
            // The four path columns are hidden but still hold values; with Fill sizing, the four
            // visible name columns share the whole grid width.
            OriginalFilePath.Visible = false;
            ComparisonFilePath.Visible = false;
            CompareFilePath.Visible = false;
            ComparisonComparePath.Visible = false;
            //类型为string
            OriginalFileName.ValueType = typeof(string);
            ComparisonFileName.ValueType = typeof(string);
            CompareFileName.ValueType = typeof(string);
            ComparisonCompareFileName.ValueType = typeof(string);
            OriginalFilePath.ValueType = typeof(string);
            ComparisonFilePath.ValueType = typeof(string);
            CompareFilePath.ValueType = typeof(string);
            ComparisonComparePath.ValueType=typeof(string);
            // Add order fixes the column indexes: 0 to 3 are the visible name columns, 4 to 7 the
            // hidden path columns.
            dgv.Columns.Add(OriginalFileName);
            dgv.Columns.Add(ComparisonFileName);
            dgv.Columns.Add(CompareFileName);
            dgv.Columns.Add(ComparisonCompareFileName);
            dgv.Columns.Add(OriginalFilePath);
            dgv.Columns.Add(ComparisonFilePath);
            dgv.Columns.Add(CompareFilePath);
            dgv.Columns.Add(ComparisonComparePath);
        }
        /// <summary>
        /// DataGridView行号、双击事件等
        /// </summary>
        /// <param name="dgv">DataGridView控件</param>
        private static void BandingDataGridViewEvent(DataGridView dgv)
        {
            // Both handlers are static and take their grid from sender, so one pair of methods
            // serves every grid initialised here.
            dgv.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dgv_RowPostPaint);
            dgv.CellDoubleClick += new DataGridViewCellEventHandler(dgv_CellDoubleClick);
        }
        /// <summary>
        /// 绑定myDataGridView_RowPostPaint事件，行首产生行号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void dgv_RowPostPaint(object sender, System.Windows.Forms.DataGridViewRowPostPaintEventArgs e)
        {
            DataGridView myDgv = sender as DataGridView;
            // The box starts at the row's left edge and is RowHeadersWidth minus 4 wide, so
            // right-aligned text ends 4 pixels inside the header; with a 41-pixel header the
            // number sits in a 37-pixel box.
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, myDgv.RowHeadersWidth - 4, e.RowBounds.Height);
            // Numbers are 1-based and painted after each row rather than stored in cells: RowIndex
            // 0 is drawn as "1", RowIndex 9 as "10".
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), myDgv.RowHeadersDefaultCellStyle.Font, rectangle, myDgv.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }
        /// <summary>
        /// 传入行数据FileName打开相应的DWG
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void dgv_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                DataGridView myDgv = sender as DataGridView;
                // RowIndex is -1 when the column header is double-clicked, so that case gets a
                // message instead of an index into Rows.
                if (e.RowIndex < 0)
                {
                    InformationForm.Show("没有正确选中行！");
                    return;
                }
                //鼠标选中行
                DataGridViewRow dr = myDgv.Rows[e.RowIndex];
                // Only the hidden comparison-result path columns are read; the current and history
                // source files are not opened. A null cell value makes ToString throw, which the
                // catch below reports.
                string myCompareFileName = dr.Cells["CurrentCompareFilePath"].Value.ToString();
                string myHistoryCompareFileName = dr.Cells["HistoryCompareFilePath"].Value.ToString();
                //用函數打開路徑下相應的DWG文件
                AcadDwgFile.OpenDwgFile(myCompareFileName);
                // The history result opens second, so if opening the current result throws, this
                // call is skipped and only the warning appears.
                AcadDwgFile.OpenDwgFile(myHistoryCompareFileName);
            }
            catch (Exception ex)
            {
                // Any exception, from the cell lookup or from opening a file, is shown with its
                // message instead of propagating out of the event handler.
                WarningForm.Show("打开文档出错!\n" + ex.Message);
            }
        }
    }
}
