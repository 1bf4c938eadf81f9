/*
 * Prepares a WinForms grid for material summary display. IntializeDataGridView styles it and adds
 * thirteen read-only text columns, six of them shown. It then attaches a row-numbering painter and
 * a data-error handler. The column names set here are the keys other code uses to read cells, and
 * the six visible columns are the ones written onto the printed sheets.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.SummaryMaterialTable
{
    internal class SummaryMaterialTableDataGridView
    {
        /// <summary>
        /// Each call attaches the two handlers again, so calling it twice on one grid makes each
        /// handler fire twice.
        /// </summary>
        public static void IntializeDataGridView(DataGridView dgv)
        {
           SetDataGridViewStyle(dgv);
           AddColumnsToDataGridView(dgv);
           BandingDataGridViewEvent(dgv);          
        }

        private static void SetDataGridViewStyle(DataGridView dgv)
        {
            #region 窗口整体风格设置
            dgv.BackgroundColor = SystemColors.HighlightText;
            // Header visual styles are turned off because the header back and fore colors below
            // are ignored while they are on.
            dgv.EnableHeadersVisualStyles = false;
            dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(186, 214, 233);

            dgv.ColumnHeadersDefaultCellStyle.ForeColor = Color.FromArgb(22, 70, 109);

            dgv.ColumnHeadersDefaultCellStyle.Font = new Font("宋体", 10, FontStyle.Bold);

            dgv.ColumnHeadersHeightSizeMode =
                DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            dgv.ColumnHeadersHeight = 35;
            // Visible columns stretch to share the grid's full width.
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;//To make certain the row height is always the group.
            // The template height applies to rows added after this point.
            dgv.RowTemplate.Height = 35;
            dgv.RowTemplate.MinimumHeight = 35;
            dgv.RowHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);
            dgv.RowsDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);

            dgv.MultiSelect = false;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // With no user-added rows there is no placeholder new row, so Rows.Count and iteration
            // over Rows cover only data rows. The sheet count and the DataSet export both depend
            // on that.
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            #endregion             
        }

        private static void AddColumnsToDataGridView(DataGridView dgv)
        {
            DataGridViewTextBoxColumn dgvTbcMMCODE = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn dgvTbcMMName = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn dgvTbcMMDesc = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn dgvTbcMMUNIT = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn dgvTbcMCOUNT = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn dgvTbcMMREMARK = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn dgvTbcMMCATEGORY = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn dgvTbcMMID = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn dgvTbcMMEXTEND_CODE = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn dgvTbcMMEXTEND_DESC = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn dgvTbcROW_GUID = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn dgvTbcMAssitantFlag = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn dgvTbcMainMCODE = new DataGridViewTextBoxColumn();


            // One cell instance serves as the template for all thirteen columns. New cells are
            // created as clones of a column's template, so the sharing does not make cells share
            // values.
            DataGridViewCell dataGridViewCell1 = new DataGridViewTextBoxCell();
            dgvTbcMMCODE.CellTemplate = dataGridViewCell1;
            dgvTbcMMName.CellTemplate = dataGridViewCell1;
            dgvTbcMMDesc.CellTemplate = dataGridViewCell1;
            dgvTbcMMUNIT.CellTemplate = dataGridViewCell1;
            dgvTbcMCOUNT.CellTemplate = dataGridViewCell1;
            dgvTbcMMREMARK.CellTemplate = dataGridViewCell1;
            dgvTbcMMCATEGORY.CellTemplate = dataGridViewCell1;
            dgvTbcMMID.CellTemplate = dataGridViewCell1;
            dgvTbcMMEXTEND_CODE.CellTemplate = dataGridViewCell1;
            dgvTbcMMEXTEND_DESC.CellTemplate = dataGridViewCell1;
            dgvTbcROW_GUID.CellTemplate = dataGridViewCell1;
            dgvTbcMAssitantFlag.CellTemplate = dataGridViewCell1;
            dgvTbcMainMCODE.CellTemplate = dataGridViewCell1;

            dgvTbcMMCODE.HeaderText = "物料代码";
            dgvTbcMMName.HeaderText = "物料名称";
            dgvTbcMMDesc.HeaderText = "物料描述";
            dgvTbcMMUNIT.HeaderText = "单位";
            dgvTbcMCOUNT.HeaderText = "数量";
            dgvTbcMMREMARK.HeaderText = "备注";
            dgvTbcMMCATEGORY.HeaderText = "物料类型";
            dgvTbcMMID.HeaderText = "物料ID";
            dgvTbcMMEXTEND_CODE.HeaderText = "物料扩展代码";
            dgvTbcMMEXTEND_DESC.HeaderText = "物料扩展描述";
            dgvTbcROW_GUID.HeaderText = "行GUID";
            dgvTbcMAssitantFlag.HeaderText = "辅助物料的标志";
            dgvTbcMainMCODE.HeaderText = "物料实际代码";

            // These names are the keys used by Cells[...] in MaterialSummaryGrid.ToDataSet and
            // OutputSummaryTable, so those lookups must change with any rename. my_m_real_code is
            // the code exported, and my_m_code is the one shown and printed.
            dgvTbcMMCODE.Name = "my_m_code";
            dgvTbcMMName.Name = "my_m_name";
            dgvTbcMMDesc.Name = "my_m_desc";
            dgvTbcMMUNIT.Name = "my_m_unit_name";
            dgvTbcMCOUNT.Name = "my_count";
            dgvTbcMMREMARK.Name = "my_m_remark";
            dgvTbcMMCATEGORY.Name = "my_m_category";
            dgvTbcMMID.Name = "my_m_id";
            dgvTbcMMEXTEND_CODE.Name = "my_m_extend_code";
            dgvTbcMMEXTEND_DESC.Name = "my_m_extend_desc";
            dgvTbcROW_GUID.Name = "my_m_row_guid";
            dgvTbcMAssitantFlag.Name = "my_m_assitant_flag";
            dgvTbcMainMCODE.Name = "my_m_real_code";

            dgvTbcMMCODE.ValueType = typeof(string);
            dgvTbcMMName.ValueType = typeof(string);
            dgvTbcMMDesc.ValueType = typeof(string);
            dgvTbcMMUNIT.ValueType = typeof(string);
            // Count is stored as double so that the numeric format set below applies to it.
            dgvTbcMCOUNT.ValueType = typeof(double);
            dgvTbcMMREMARK.ValueType = typeof(string);
            dgvTbcMMCATEGORY.ValueType = typeof(string);
            dgvTbcMMName.ValueType = typeof(string);
            dgvTbcMMEXTEND_CODE.ValueType = typeof(string);
            dgvTbcMMEXTEND_DESC.ValueType = typeof(string);
            dgvTbcROW_GUID.ValueType = typeof(string);
            dgvTbcMAssitantFlag.ValueType = typeof(int);
            dgvTbcMainMCODE.ValueType = typeof(string);

            // Every column is read-only, so cells change only through code, not by editing in the
            // grid.
            dgvTbcMMCODE.ReadOnly = true;
            dgvTbcMMName.ReadOnly = true;
            dgvTbcMMDesc.ReadOnly = true;
            dgvTbcMMUNIT.ReadOnly = true;
            dgvTbcMCOUNT.ReadOnly = true;
            dgvTbcMMREMARK.ReadOnly = true;
            dgvTbcMMCATEGORY.ReadOnly = true;
            dgvTbcMMID.ReadOnly = true;
            dgvTbcMMEXTEND_CODE.ReadOnly = true;
            dgvTbcMMEXTEND_DESC.ReadOnly = true;
            dgvTbcROW_GUID.ReadOnly = true;
            dgvTbcMAssitantFlag.ReadOnly = true;
            dgvTbcMainMCODE.ReadOnly = true;

            // The six visible columns, code through remark, are the same six that
            // OutputSummaryTable writes to sheet columns 1 to 6. The rest are hidden and carry
            // data read by the export.
            dgvTbcMMCODE.Visible = true;
            dgvTbcMMName.Visible = true;
            dgvTbcMMDesc.Visible = true;
            dgvTbcMMUNIT.Visible = true;
            dgvTbcMCOUNT.Visible = true;
            dgvTbcMMREMARK.Visible = true;
            dgvTbcMMCATEGORY.Visible = false;
            dgvTbcMMID.Visible = false;
            dgvTbcMMEXTEND_CODE.Visible = false;
            dgvTbcMMEXTEND_DESC.Visible = false;
            dgvTbcROW_GUID.Visible = false;
            dgvTbcMAssitantFlag.Visible = false;
            dgvTbcMainMCODE.Visible = false;

            // Shows counts with two decimals, e.g. 3 as 3.00 and 2.5 as 2.50; the stored value
            // keeps its full precision.
            dgvTbcMCOUNT.DefaultCellStyle.Format = "0.00";

            // Add order fixes the column indexes: the visible six take 0 to 5 in print order.
            dgv.Columns.Add(dgvTbcMMCODE);
            dgv.Columns.Add(dgvTbcMMName);
            dgv.Columns.Add(dgvTbcMMDesc);
            dgv.Columns.Add(dgvTbcMMUNIT);
            dgv.Columns.Add(dgvTbcMCOUNT);
            dgv.Columns.Add(dgvTbcMMREMARK);
            dgv.Columns.Add(dgvTbcMMCATEGORY);
            dgv.Columns.Add(dgvTbcMMID);
            dgv.Columns.Add(dgvTbcMMEXTEND_CODE);
            dgv.Columns.Add(dgvTbcMMEXTEND_DESC);
            dgv.Columns.Add(dgvTbcROW_GUID);
            dgv.Columns.Add(dgvTbcMAssitantFlag);
            dgv.Columns.Add(dgvTbcMainMCODE);
        }

        private static void BandingDataGridViewEvent(DataGridView dgv)
        {
            dgv.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dgv_RowPostPaint);
            dgv.DataError += new DataGridViewDataErrorEventHandler(dgv_DataError);
        }

        /// <summary>
        /// Paints the 1-based row number into the row header after each row is drawn, so row index
        /// 0 shows 1. The number is right-aligned and vertically centred in a box 4 pixels narrower
        /// than the header.
        /// </summary>
        private static void dgv_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            DataGridView src = sender as DataGridView;

            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X,
            e.RowBounds.Location.Y,
            src.RowHeadersWidth - 4,
            e.RowBounds.Height);

            TextRenderer.DrawText(e.Graphics,
            (e.RowIndex + 1).ToString(),
            src.RowHeadersDefaultCellStyle.Font,
            rectangle,
            src.RowHeadersDefaultCellStyle.ForeColor,
            TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        } 

        /// <summary>
        /// Only a FormatException produces a message. Any other data error is dropped silently,
        /// since ThrowException is left at its default of false.
        /// </summary>
        private static void dgv_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            Type exctype = e.Exception.GetType();
            int rowIndex = e.RowIndex;
            int colIndex = e.ColumnIndex;

            // The match is on the exact type name, so a type derived from FormatException does not
            // show the message.
            if (string.Equals(exctype.ToString(), "System.FormatException"))
            {
                MessageBox.Show("输入的数据类型出错，请输入数字类型！", "ZwCAD信息"); 
            }           
        }
    }
}
