/*
 * Prepares the material summary DataGridView by applying colours, fonts and selection rules,
 * creating thirteen read-only text columns, and hooking two events. IntializeDataGridView runs
 * these three steps in order. The column Name values come from MaterialSummaryDataGridViewColumn
 * and are the keys other code uses to read cells, such as my_m_id and my_m_category in the
 * duplicate check. Six columns are shown to the user, while the other seven stay hidden and carry
 * keys and codes. Each row shows a 1-based number in its header, and formatting errors raise a
 * message box.
 */
using System;



using System.Windows.Forms;

using System.Drawing;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.SummaryMaterialTable
{
    /// <summary>
    /// 材料清冊DataGridView数据初始化等
    /// </summary>
    class MaterialSummaryDataGridView
    {
        public static void IntializeDataGridView(DataGridView dgv)
        {
            // The duplicate check reads cells by the names set in AddColumnsToDataGridView, so the
            // columns must exist before rows are compared.
            SetDataGridViewStyle(dgv);

            AddColumnsToDataGridView(dgv);

            // Handlers are attached with += on each call, so initializing the same grid twice
            // would run each handler twice per event.
            BandingDataGridViewEvent(dgv);

        }

        #region  设置材料清冊DataGridView

        /// <summary>
        /// 设置材料清冊DataGridView
        /// </summary>
        private static void SetDataGridViewStyle(DataGridView dgv)
        {
            //设置背景色，白色
            dgv.BackgroundColor = System.Drawing.SystemColors.HighlightText;

            //列标题
            dgv.EnableHeadersVisualStyles = false;

            //列标题背景色
            dgv.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(186, 214, 233);

            //列标题 字体色
            dgv.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(22, 70, 109);

            //列标题 字体
            dgv.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("宋体", 10, System.Drawing.FontStyle.Bold);

            //设置新的列标题的高度大小
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;

            //设置列标题高度
            dgv.ColumnHeadersHeight = 35;

            //根据列的自动宽度
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            // With automatic row sizing off and the template height set to 35, every new row is a
            // fixed 35 pixels tall.
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;

            dgv.RowTemplate.Height = 35;

            //设置最小的行高
            dgv.RowTemplate.MinimumHeight = 35;

            //设置标题行背景色
            dgv.RowHeadersDefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(112, 112, 112);

            //设置内容行背景色
            dgv.RowsDefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(112, 112, 112);

            //不可多行选择
            dgv.MultiSelect = false;

            //整行选择
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            //不可手动添加行
            dgv.AllowUserToAddRows = false;

            //不可手动删除行
            dgv.AllowUserToDeleteRows = false;
        }

        #endregion

        #region 添加列

        /// <summary>
        /// 添加列
        /// </summary>
        private static void AddColumnsToDataGridView(DataGridView dgv)
        {

            // All thirteen columns share one cell template; the grid clones the template for each
            // new cell, so cells do not share state.
            DataGridViewTextBoxColumn ColumnMCode = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn ColumnMName = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn ColumnMDesc = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn ColumnMUnit = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn ColumnMCount = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn ColumnMRemark = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn ColumnMCategory = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn ColumnMId = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn ColumnMExtendCode = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn ColumnMExtendDesc = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn ColumnRowGuid = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn ColumnAssistantFlag = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxColumn ColumnMRealCode = new DataGridViewTextBoxColumn();

            DataGridViewTextBoxCell CellHeaderContent = new DataGridViewTextBoxCell();

            ColumnMCode.CellTemplate = CellHeaderContent;

            ColumnMName.CellTemplate = CellHeaderContent;

            ColumnMDesc.CellTemplate = CellHeaderContent;

            ColumnMUnit.CellTemplate = CellHeaderContent;

            ColumnMCount.CellTemplate = CellHeaderContent;

            ColumnMRemark.CellTemplate = CellHeaderContent;

            ColumnMCategory.CellTemplate = CellHeaderContent;

            ColumnMId.CellTemplate = CellHeaderContent;

            ColumnMExtendCode.CellTemplate = CellHeaderContent;

            ColumnMExtendDesc.CellTemplate = CellHeaderContent;

            ColumnRowGuid.CellTemplate = CellHeaderContent;

            ColumnAssistantFlag.CellTemplate = CellHeaderContent;

            ColumnMRealCode.CellTemplate = CellHeaderContent;

            ColumnMCode.HeaderText = MaterialSummaryDataGridViewColumn.M_CODE_CHINESE;

            ColumnMName.HeaderText = MaterialSummaryDataGridViewColumn.M_NAME_CHINESE;

            ColumnMDesc.HeaderText = MaterialSummaryDataGridViewColumn.M_DESC_CHINESE;

            ColumnMUnit.HeaderText = MaterialSummaryDataGridViewColumn.M_UNIT_NAME_CHINESE;

            ColumnMCount.HeaderText = "数量";

            ColumnMRemark.HeaderText = MaterialSummaryDataGridViewColumn.M_REMARK_CHINESE;

            ColumnMCategory.HeaderText = MaterialSummaryDataGridViewColumn.M_CATEGORY_CHINESE;

            ColumnMId.HeaderText = MaterialSummaryDataGridViewColumn.M_ID_CHINESE;

            ColumnMExtendCode.HeaderText = MaterialSummaryDataGridViewColumn.M_EXTEND_CODE_CHINESE;

            ColumnMExtendDesc.HeaderText = MaterialSummaryDataGridViewColumn.M_EXTEND_DESC_CHINESE;

            ColumnRowGuid.HeaderText = MaterialSummaryDataGridViewColumn.M_ROW_GUID_CHINESE;

            ColumnAssistantFlag.HeaderText = MaterialSummaryDataGridViewColumn.M_ASSISTANT_FLAG_CHINESE;

            ColumnMRealCode.HeaderText = MaterialSummaryDataGridViewColumn.M_REAL_CODE_CHINESE;

            // Name is the key used to look up cells, e.g. Cells["my_m_id"]; HeaderText is only
            // what the user sees.
            ColumnMCode.Name = MaterialSummaryDataGridViewColumn.M_CODE_ENGLISH;

            ColumnMName.Name = MaterialSummaryDataGridViewColumn.M_NAME_ENGLISH;

            ColumnMDesc.Name = MaterialSummaryDataGridViewColumn.M_DESC_ENGLISH;

            ColumnMUnit.Name = MaterialSummaryDataGridViewColumn.M_UNIT_NAME_ENGLISH;

            ColumnMCount.Name = MaterialSummaryDataGridViewColumn.M_COUNT_ENGLISH;

            ColumnMRemark.Name = MaterialSummaryDataGridViewColumn.M_REMARK_ENGLISH;

            ColumnMCategory.Name = MaterialSummaryDataGridViewColumn.M_CATEGORY_ENGLISH;

            ColumnMId.Name = MaterialSummaryDataGridViewColumn.M_ID_ENGLISH;

            ColumnMExtendCode.Name = MaterialSummaryDataGridViewColumn.M_EXTEND_CODE_ENGLISH;

            ColumnMExtendDesc.Name = MaterialSummaryDataGridViewColumn.M_EXTEND_DESC_ENGLISH;

            ColumnRowGuid.Name = MaterialSummaryDataGridViewColumn.M_ROW_GUID_ENGLISH;

            ColumnAssistantFlag.Name = MaterialSummaryDataGridViewColumn.M_ASSISTANT_FLAG_ENGLISH;

            ColumnMRealCode.Name = MaterialSummaryDataGridViewColumn.M_REAL_CODE_ENGLISH;

            // ValueType tells the grid which type to convert cell values to; a value that does not
            // convert raises DataError.
            ColumnMCode.ValueType = typeof(string);

            ColumnMName.ValueType = typeof(string);

            ColumnMDesc.ValueType = typeof(string);

            ColumnMUnit.ValueType = typeof(string);

            ColumnMCount.ValueType = typeof(double);

            ColumnMRemark.ValueType = typeof(string);

            ColumnMCategory.ValueType = typeof(string);

            ColumnMName.ValueType = typeof(string);

            ColumnMExtendCode.ValueType = typeof(string);

            ColumnMExtendDesc.ValueType = typeof(string);

            ColumnRowGuid.ValueType = typeof(string);

            ColumnAssistantFlag.ValueType = typeof(int);

            ColumnMRealCode.ValueType = typeof(string);

            // Every column is read-only, so the user cannot edit cells directly and values change
            // only through code.
            ColumnMCode.ReadOnly = true;

            ColumnMName.ReadOnly = true;

            ColumnMDesc.ReadOnly = true;

            ColumnMUnit.ReadOnly = true;

            ColumnMCount.ReadOnly = true;

            ColumnMRemark.ReadOnly = true;

            ColumnMCategory.ReadOnly = true;

            ColumnMId.ReadOnly = true;

            ColumnMExtendCode.ReadOnly = true;

            ColumnMExtendDesc.ReadOnly = true;

            ColumnRowGuid.ReadOnly = true;

            ColumnAssistantFlag.ReadOnly = true;

            ColumnMRealCode.ReadOnly = true;

            ColumnMCode.Visible = true;

            ColumnMName.Visible = true;

            ColumnMDesc.Visible = true;

            ColumnMUnit.Visible = true;

            ColumnMCount.Visible = true;

            ColumnMRemark.Visible = true;

            // The hidden columns keep category, id, extended code and description, row GUID,
            // assistant flag and real code with each row. This lets code read them back without
            // showing them.
            ColumnMCategory.Visible = false;

            ColumnMId.Visible = false;

            ColumnMExtendCode.Visible = false;

            ColumnMExtendDesc.Visible = false;

            ColumnRowGuid.Visible = false;

            ColumnAssistantFlag.Visible = false;

            ColumnMRealCode.Visible = false;

            // Count values display with two decimals: 15 shows as 15.00 and 2.5 as 2.50.
            ColumnMCount.DefaultCellStyle.Format = "0.00";

            // The order of these adds sets the left-to-right display order: code, name,
            // description, unit, count, remark, then the hidden columns.
            dgv.Columns.Add(ColumnMCode);

            dgv.Columns.Add(ColumnMName);

            dgv.Columns.Add(ColumnMDesc);

            dgv.Columns.Add(ColumnMUnit);

            dgv.Columns.Add(ColumnMCount);

            dgv.Columns.Add(ColumnMRemark);

            dgv.Columns.Add(ColumnMCategory);

            dgv.Columns.Add(ColumnMId);

            dgv.Columns.Add(ColumnMExtendCode);

            dgv.Columns.Add(ColumnMExtendDesc);

            dgv.Columns.Add(ColumnRowGuid);

            dgv.Columns.Add(ColumnAssistantFlag);

            dgv.Columns.Add(ColumnMRealCode);

        }

        #endregion

        #region 给DataGridView添加事件

        /// <summary>
        /// 给DataGridView添加事件
        /// </summary>
        private static void BandingDataGridViewEvent(DataGridView dgv)
        {
            //为DataGridView增加行号事件
            //为DataGridView的行标题增加当前行序号
            dgv.RowPostPaint += dgv_RowPostPaint;

            // Attaching a DataError handler stops the grid from showing its own error dialog, so
            // only the handler below decides what the user sees.
            dgv.DataError += dgv_DataError;

        }

        #region 用户编辑过程数据的检查，如检查数据类型与单元格的类型是否一致，不一致则回滚数据并报警等

        private static void dgv_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // The sender is the grid that raised the event, which lets one static handler serve
            // any grid initialized here.
            System.Windows.Forms.DataGridView dgv = sender as System.Windows.Forms.DataGridView;

            // The text box spans the row header width less 4 pixels, so the right-aligned number
            // keeps a small gap from the cells.
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, dgv.RowHeadersWidth - 4, e.RowBounds.Height);

            // RowIndex is 0-based, so the first row shows 1 and the tenth shows 10. Because the
            // number is repainted on every row paint, it follows inserts and deletes.
            System.Windows.Forms.TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), dgv.RowHeadersDefaultCellStyle.Font, rect, dgv.RowHeadersDefaultCellStyle.ForeColor, System.Windows.Forms.TextFormatFlags.VerticalCenter | System.Windows.Forms.TextFormatFlags.Right);
        }

        /// <summary>
        /// 检查用户编辑的数据类型是否正确
        /// </summary>
        private static void dgv_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            Type excepetionType = e.Exception.GetType();

            int errorRow = e.RowIndex;

            int errorColumn = e.ColumnIndex;

            // The exception type is matched by its full name, so only an exact FormatException
            // shows the message; derived types and all other data errors are dropped silently.
            if (string.Equals(excepetionType.ToString(), "System.FormatException"))
            {
                MessageBox.Show("输入的数据类型出错，请输入数字类型！", "ZwCAD信息");
            }

        }
        #endregion

        #endregion

    }
}
