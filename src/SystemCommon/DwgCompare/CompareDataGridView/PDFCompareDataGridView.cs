/*
 * Configures a WinForms DataGridView as a read-only, single-row-select list of compare results.
 * One public entry styles the grid, adds its columns and hooks a painter that numbers the rows;
 * the three steps share only the grid passed in. Columns are added after the style is set, so
 * their default AutoSizeMode inherits the grid's Fill mode. Three of the added columns are hidden
 * and hold the PDF paths and an integer compare type, which are not shown but can be read by
 * column name.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareDataGridView
{
    public class PDFCompareDataGridView
    {
        /// <summary>
        /// Call this once per grid: a second call adds the columns again and subscribes the row
        /// painter a second time, so each row number would be drawn twice.
        /// </summary>
        public static void InitializeDataGridView(DataGridView dgv)
        {
            SetDataGridViewStyle(dgv);
            AddColumnsDataGridViewCompare(dgv);
            BandingDataGridViewEvent(dgv);
        }

        private static void SetDataGridViewStyle(DataGridView dgv)
        {
            dgv.BackgroundColor = SystemColors.HighlightText;
            // With visual styles left on, the header back color set below is ignored and the
            // system theme is drawn instead.
            dgv.EnableHeadersVisualStyles = false;

            dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(186, 214, 233);
            dgv.ColumnHeadersDefaultCellStyle.ForeColor = Color.FromArgb(22, 70, 109);//文字颜色
            dgv.ColumnHeadersDefaultCellStyle.Font = new Font("宋体", 10F, FontStyle.Bold);

            //设置列头高度,允许调整列头高度.
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            // This height only sticks because the size mode above is EnableResizing; in AutoSize
            // mode the grid would recompute it.
            dgv.ColumnHeadersHeight = 40;

            //设置行为固定高度
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            // The template height affects only rows created after this point, and the minimum
            // stops the user from dragging a row below 35 pixels.
            dgv.RowTemplate.Height = 35;
            dgv.RowTemplate.MinimumHeight = 35;

            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;//让列自动填充控件宽度
            // The row header and the cells use the same gray, so a selected row is shaded as one
            // band.
            dgv.RowHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);
            dgv.RowsDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);

            //设置只能选择一行
            dgv.MultiSelect = false;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            // With no placeholder new row, every painted row is a data row, so the numbers drawn
            // in the header match the count of data rows.
            dgv.AllowUserToAddRows = false;//禁用添加空行
            dgv.AllowUserToDeleteRows = false; //禁止用户删除行,包括快捷键
            dgv.ReadOnly = true; //datagridview 只读
        }

        /// <summary>
        /// Adds the columns in display order: current and history DWG names, then current and
        /// history PDF results, then the hidden PDF paths and compare type. All are text box
        /// columns, and only CompareType declares int values.
        /// </summary>
        private static void AddColumnsDataGridViewCompare(DataGridView dgv)
        {
            DataGridViewTextBoxColumn ColCurrentCompareFileNameDWG = new DataGridViewTextBoxColumn
            {
                CellTemplate = new DataGridViewTextBoxCell(),
                HeaderText = "当前比较文件DWG",
                Name = "CurrentCompareFileNameDWG",
                Visible = true,
                ValueType = typeof(string)
            };

            DataGridViewTextBoxColumn ColHistoryCompareFileNameDWG = new DataGridViewTextBoxColumn
            {
                CellTemplate = new DataGridViewTextBoxCell(),
                HeaderText = "历史比较文件DWG",
                Name = "HistoryCompareFileNameDWG",
                Visible = true,
                ValueType = typeof(string)
            };

            DataGridViewTextBoxColumn ColCurrentCompareFilePathDWG = new DataGridViewTextBoxColumn
            {
                CellTemplate = new DataGridViewTextBoxCell(),
                HeaderText = "当前比较文件路径DWG",
                Name = "CurrentCompareFilePathDWG",
                Visible = true,
                ValueType = typeof(string)
            };

            DataGridViewTextBoxColumn ColHistoryCompareFilePathDWG = new DataGridViewTextBoxColumn
            {
                CellTemplate = new DataGridViewTextBoxCell(),
                HeaderText = "历史比较文件路径DWG",
                Name = "HistoryCompareFilePathDWG",
                Visible = true,
                ValueType = typeof(string)
            };

            DataGridViewTextBoxColumn ColCurrentCompareFileNamePDF = new DataGridViewTextBoxColumn
            {
                CellTemplate = new DataGridViewTextBoxCell(),
                HeaderText = "当前比较结果PDF",
                Name = "CurrentCompareFileNamePDF",
                Visible = true,
                ValueType = typeof(string)
            };

            DataGridViewTextBoxColumn ColHistoryCompareFileNamePDF = new DataGridViewTextBoxColumn
            {
                CellTemplate = new DataGridViewTextBoxCell(),
                HeaderText = "历史比较结果PDF",
                Name = "HistoryCompareFileNamePDF",
                Visible = true,
                ValueType = typeof(string)
            };

            DataGridViewTextBoxColumn CurrentCompareFilePathPDF = new DataGridViewTextBoxColumn
            {
                CellTemplate = new DataGridViewTextBoxCell(),
                HeaderText = "当前比较结果PDF路径",
                Name = "CurrentCompareFilePathPDF",
                Visible = false,
                ValueType = typeof(string)
            };

            DataGridViewTextBoxColumn HistoryCompareFilePathPDF = new DataGridViewTextBoxColumn
            {
                CellTemplate = new DataGridViewTextBoxCell(),
                HeaderText = "历史比较结果PDF路径",
                Name = "HistoryCompareFilePathPDF",
                Visible = false,
                ValueType = typeof(string)
            };

            DataGridViewTextBoxColumn CompareType = new DataGridViewTextBoxColumn
            {
                CellTemplate = new DataGridViewTextBoxCell(),
                HeaderText = "比较类型",
                Name = "CompareType",
                Visible = false,
                ValueType = typeof(int)
            };

            dgv.Columns.Add(ColCurrentCompareFileNameDWG);
            dgv.Columns.Add(ColHistoryCompareFileNameDWG);
            dgv.Columns.Add(ColCurrentCompareFileNamePDF);
            dgv.Columns.Add(ColHistoryCompareFileNamePDF);
            dgv.Columns.Add(CurrentCompareFilePathPDF);
            dgv.Columns.Add(HistoryCompareFilePathPDF);
            dgv.Columns.Add(CompareType);
        }

        private static void BandingDataGridViewEvent(DataGridView dgv)
        {
            // RowPostPaint fires after each row is drawn, so the number lands on top of the row
            // header that has already been painted.
            dgv.RowPostPaint += dgv_RowPostPaint;
        }

        /// <summary>
        /// Draws the 1-based row index in the row header; for RowIndex 0 the text is "1", and for
        /// RowIndex 9 it is "10".
        /// </summary>
        private static void dgv_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            var dgv = sender as DataGridView;

            // The box starts at the row's left edge and is four pixels narrower than the row
            // header, so right-aligned digits keep a small gap from the header border.
            var rectangle = new System.Drawing.Rectangle(e.RowBounds.Location.X,
                e.RowBounds.Location.Y,
                dgv.RowHeadersWidth - 4,
                e.RowBounds.Height);

            // The row header font and color are used so the number matches the header style, and
            // the flags right-align it and center it vertically in the 35-pixel row.
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(),
                dgv.RowHeadersDefaultCellStyle.Font,
                rectangle,
                dgv.RowHeadersDefaultCellStyle.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }
    }
}
