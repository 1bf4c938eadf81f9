/*
 * Sets up a read-only WinForms grid that lists materials. The steps run in a fixed order: style
 * the grid, add nine text columns with fixed names and fill weights, and hook a handler that draws
 * 1-based row numbers in the row headers. Nothing else in the class is public, so
 * IntializeDataGridView is the only entry point. It adds columns and handlers each time it is
 * called, so one grid should go through it only once.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.EntityMaterialBanding
{
    class EntityMaterialBandingDataGridView
    {
        public static void IntializeDataGridView(DataGridView dgv)
        {
            // Styling comes first so that the row template height is set before any rows exist,
            // because rows are built from the template.
            SetDataGridViewStyle(dgv);

            AddColumnsToDataGridView(dgv);

            BandingDataGridViewEvent(dgv);
        }

        /// <summary>
        /// 设置DataGridView的样式
        /// </summary>
        private static void SetDataGridViewStyle(DataGridView dgv)
        {
            //背景色
            dgv.BackgroundColor = System.Drawing.SystemColors.HighlightText;
            // Header visual styles are turned off because, while they are on, WinForms ignores the
            // custom header BackColor and ForeColor set below.
            dgv.EnableHeadersVisualStyles = false;

            dgv.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(186, 214, 233);
            dgv.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.Color.FromArgb(22, 70, 109);
            dgv.ColumnHeadersDefaultCellStyle.Font = new Font("宋体", 10.0F, FontStyle.Bold);
            dgv.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            dgv.ColumnHeadersHeight = 35;

            // With Fill mode, the columns split the grid width in proportion to their FillWeight
            // values instead of sizing to their content.
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;

            // Row height is fixed at 35 because row auto-sizing is off above, so long text is
            // clipped rather than wrapped.
            dgv.RowTemplate.Height = 35;
            dgv.RowTemplate.MinimumHeight = 35;

            //选中时的背景色
            dgv.RowHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);
            dgv.RowsDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);

            //选中的多个数据块
            dgv.MultiSelect = true;
            //选中的方式
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            // ReadOnly, no add rows and no delete rows together mean the grid only displays what
            // code puts into it. Full-row multi-select lets users pick several whole rows.
            dgv.ReadOnly = true;
        }

        /// <summary>
        /// 为DataGridView添加列
        /// </summary>
        /// <param name="dgv"></param>
        private static void AddColumnsToDataGridView(DataGridView dgv)
        {
            DataGridViewTextBoxColumn m_category = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn m_id = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn m_code = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn m_name = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn m_desc = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn m_extend_code = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn m_extend_desc = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn m_unit_name = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn m_remark = new DataGridViewTextBoxColumn();

            // One cell instance serves as the template for all columns. A template is cloned for
            // each new cell, so the columns do not share cell state.
            DataGridViewTextBoxCell tc = new DataGridViewTextBoxCell();
            m_category.CellTemplate = tc;
            m_id.CellTemplate = tc;
            m_code.CellTemplate = tc;
            m_name.CellTemplate = tc;
            m_desc.CellTemplate = tc;
            m_extend_code.CellTemplate = tc;
            m_extend_desc.CellTemplate = tc;
            m_unit_name.CellTemplate = tc;
            m_remark.CellTemplate = tc;

            m_category.HeaderText = "物料类型";
            m_id.HeaderText = "物料ID";
            m_code.HeaderText = "物料代码";
            m_name.HeaderText = "物料名称";
            m_desc.HeaderText = "物料描述";
            m_extend_code.HeaderText = "物料扩展代码";
            m_extend_desc.HeaderText = "物料扩展描述";
            m_unit_name.HeaderText = "单位";
            m_remark.HeaderText = "备注";

            // Columns[name] lookups match these Name values, not the header texts. Renaming one
            // would break any code that indexes columns by name.
            m_category.Name = "my_m_category";
            m_id.Name = "my_m_id";
            m_code.Name = "my_m_code";
            m_name.Name = "my_m_name";
            m_desc.Name = "my_m_desc";
            m_extend_code.Name = "my_m_extend_code";
            m_extend_desc.Name = "my_m_extend_desc";
            m_unit_name.Name = "my_m_unit_name";
            m_remark.Name = "my_m_remark";

            // Fill weights: all nine add up to 110, but the ID column is hidden, so the visible
            // ones add up to 100. On a 1000-pixel-wide area, each description column gets about
            // 180 px, the extended code 140 px, and each other visible column 100 px.
            m_category.FillWeight = 10;
            m_id.FillWeight = 10;
            m_code.FillWeight = 10;
            m_name.FillWeight = 10;
            m_desc.FillWeight = 18;
            m_extend_code.FillWeight = 14;
            m_extend_desc.FillWeight = 18;
            m_unit_name.FillWeight = 10;
            m_remark.FillWeight = 10;

            m_category.Visible = true;
            // The material ID column is present for storing and reading values but hidden, so it
            // takes no width and the user does not see it.
            m_id.Visible = false;
            m_code.Visible = true;
            m_name.Visible = true;
            m_desc.Visible = true;
            m_extend_code.Visible = true;
            m_extend_desc.Visible = true;
            m_unit_name.Visible = true;
            m_remark.Visible = true;

            // The order of these Add calls sets the column indexes, 0 for category through 8 for
            // remark. Code that reads cells by index relies on this order.
            dgv.Columns.Add(m_category);
            dgv.Columns.Add(m_id);
            dgv.Columns.Add(m_code);
            dgv.Columns.Add(m_name);
            dgv.Columns.Add(m_desc);
            dgv.Columns.Add(m_extend_code);
            dgv.Columns.Add(m_extend_desc);
            dgv.Columns.Add(m_unit_name);
            dgv.Columns.Add(m_remark);
        }

        private static void BandingDataGridViewEvent(DataGridView dgv)
        {
            dgv.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dgv_RowPostPaint);
        }

        private static void dgv_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            // The text box covers the row header width minus 4 pixels, so the right-aligned number
            // sits 4 pixels in from the header's right edge.
            Rectangle rec = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, dgv.RowHeadersWidth - 4, e.RowBounds.Height);
            // The numbers are drawn after each row paints, from the row's current index. Index 0
            // shows as "1", and numbers follow the display position after sorting rather than
            // staying with the data.
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), dgv.RowHeadersDefaultCellStyle.Font, rec, dgv.RowHeadersDefaultCellStyle.ForeColor,
                TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
        }
    }
}
