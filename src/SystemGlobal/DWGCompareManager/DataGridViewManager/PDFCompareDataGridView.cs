/*
 * Sets up a WinForms DataGridView to list PDF comparison results. InitializeDataGridView applies
 * fixed styling and read-only, single full-row selection, then adds six text-box columns, then
 * hooks a row post-paint handler that writes 1-based row numbers into the row header. The class
 * keeps no state, so each call acts only on the grid passed in. Calling it twice on one grid adds
 * a second set of columns and a second paint subscription.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.DataGridViewManager
{
    public class PDFCompareDataGridView
    {
        /// <summary>
        /// Public entry point; it runs styling, then columns, then the paint hook on the same grid.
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
            // With header visual styles left on, the header back and fore colours set below would
            // not show.
            dgv.EnableHeadersVisualStyles = false;

            dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(186, 214, 233);
            dgv.ColumnHeadersDefaultCellStyle.ForeColor = Color.FromArgb(22, 70, 109);
            dgv.ColumnHeadersDefaultCellStyle.Font = new Font("宋体", 10, FontStyle.Bold);
            // Setting a resizable mode before the height matters, because under the AutoSize mode
            // the 40-pixel height would be ignored.
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            dgv.ColumnHeadersHeight = 40;
            // With no row auto-sizing, every row keeps the 35-pixel template height whatever its
            // content.
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            dgv.RowTemplate.Height = 35;
            dgv.RowTemplate.MinimumHeight = 35;
            // Fill shares the grid width among the visible columns only, so the three hidden
            // columns take none of it.
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv.RowHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);
            dgv.RowsDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);

            // Together these lines allow one whole row to be selected at a time and stop users
            // from adding, deleting or editing rows.
            dgv.MultiSelect = false;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.ReadOnly = true;
        }

        private static void AddColumnsDataGridViewCompare(DataGridView dgv)
        {
            DataGridViewTextBoxColumn dgvSourceFileNameWithoutExtention = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn dgvPDFCurrentResultCompareFileName = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn dgvPDFHistoryResultCompareFileName = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn dgvPDFCurrentResultCompareFilePath = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn dgvPDFHistoryResultCompareFilePath = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn dgvCompareType = new DataGridViewTextBoxColumn();
            // One template instance serves all six columns; the grid builds each column's cells
            // from the template instead of using it directly.
            DataGridViewTextBoxCell cellTemplate = new DataGridViewTextBoxCell();

            dgvSourceFileNameWithoutExtention.CellTemplate = cellTemplate;
            dgvPDFCurrentResultCompareFileName.CellTemplate = cellTemplate;
            dgvPDFHistoryResultCompareFileName.CellTemplate = cellTemplate;
            dgvPDFCurrentResultCompareFilePath.CellTemplate = cellTemplate;
            dgvPDFHistoryResultCompareFilePath.CellTemplate = cellTemplate;
            dgvCompareType.CellTemplate = cellTemplate;

            dgvSourceFileNameWithoutExtention.HeaderText = "数据源";
            dgvPDFCurrentResultCompareFileName.HeaderText = "当前比较结果PDF";
            dgvPDFHistoryResultCompareFileName.HeaderText = "历史比较结果PDF";
            dgvPDFCurrentResultCompareFilePath.HeaderText = "当前比较结果PDF路径";
            dgvPDFHistoryResultCompareFilePath.HeaderText = "历史比较结果PDF路径";
            dgvCompareType.HeaderText = "比较类型";

            // These Name values are the keys for reading cells by column name; HeaderText is only
            // what users see.
            dgvSourceFileNameWithoutExtention.Name = "PDFSourceFileNameWithoutExtention";
            dgvPDFCurrentResultCompareFileName.Name = "PDFCurrentResultCompareFileName";
            dgvPDFHistoryResultCompareFileName.Name = "PDFHistoryResultCompareFileName";
            dgvPDFCurrentResultCompareFilePath.Name = "PDFCurrentResultCompareFilePath";
            dgvPDFHistoryResultCompareFilePath.Name = "PDFHistoryResultCompareFilePath";
            dgvCompareType.Name = "CompareType";

            dgvSourceFileNameWithoutExtention.Visible = true;
            dgvPDFCurrentResultCompareFileName.Visible = true;
            dgvPDFHistoryResultCompareFileName.Visible = true ;
            // The two path columns and the compare type are hidden, yet their cells can still hold
            // values and be read by name.
            dgvPDFCurrentResultCompareFilePath.Visible = false;
            dgvPDFHistoryResultCompareFilePath.Visible = false;
            dgvCompareType.Visible = false;

            dgvSourceFileNameWithoutExtention.ValueType = typeof(string);
            dgvPDFCurrentResultCompareFileName.ValueType = typeof(string);
            dgvPDFHistoryResultCompareFileName.ValueType = typeof(string);
            dgvPDFCurrentResultCompareFilePath.ValueType = typeof(string);
            dgvPDFHistoryResultCompareFilePath.ValueType = typeof(string);
            // Compare type is the only column typed int; the other five hold strings.
            dgvCompareType.ValueType = typeof(int);

            // The order of these adds fixes the column indexes: the source name is index 0 and the
            // compare type is index 5.
            dgv.Columns.Add(dgvSourceFileNameWithoutExtention);
            dgv.Columns.Add(dgvPDFCurrentResultCompareFileName);
            dgv.Columns.Add(dgvPDFHistoryResultCompareFileName);
            dgv.Columns.Add(dgvPDFCurrentResultCompareFilePath);
            dgv.Columns.Add(dgvPDFHistoryResultCompareFilePath);
            dgv.Columns.Add(dgvCompareType);
        }

        private static void BandingDataGridViewEvent(DataGridView dgv)
        {
            // The handler is static and is never unsubscribed, so it stays attached for the grid's
            // lifetime.
            dgv.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dgv_RowPostPaint);
        }

        /// <summary>
        /// Runs after each row is painted, drawing RowIndex + 1 right-aligned and vertically
        /// centred in a box 4 pixels narrower than the row header, so the number sits 4 pixels in
        /// from the header's edge; for example, RowIndex 9 draws "10".
        /// </summary>
        private static void dgv_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            //获得dgv对象  
            DataGridView dgv = sender as DataGridView;
            //生成在dgv中显示的行号对象  
            Rectangle rtbHeader = new Rectangle(e.RowBounds.Location.X,
                e.RowBounds.Location.Y, dgv.RowHeadersWidth - 4, e.RowBounds.Height);
            //绘制行号  
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(),
                dgv.RowHeadersDefaultCellStyle.Font,
                rtbHeader,
                dgv.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
        }
    }
}
