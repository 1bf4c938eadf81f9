/*
 * Applies Chinese header text, fill weights and visibility to the columns of a bound search
 * result. Each column is addressed by its my_m_* alias from the SQL queries, so these methods must
 * run after DataSource is set, and an absent column name throws. ReSetColumnsOfDanLiao covers the
 * eight single-material columns, and ReSetColumnsOfTaoLiao covers the six columns shared by set
 * and other materials.
 */
using System.Windows.Forms;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.MaterialSearching
{
    class MaterialSearchingDataGridViewReSet
    {
        /*
         * 1.单料
         */
        public static void ReSetColumnsOfDanLiao(DataGridView dgv)
        {
            dgv.Columns["my_m_id"].HeaderText = "物料ID";
            dgv.Columns["my_m_code"].HeaderText = "物料代码";
            dgv.Columns["my_m_name"].HeaderText = "物料名称";
            dgv.Columns["my_m_desc"].HeaderText = "物料描述";
            dgv.Columns["my_m_extend_code"].HeaderText = "物料扩展代码";
            dgv.Columns["my_m_extend_desc"].HeaderText = "物料扩展描述";
            dgv.Columns["my_m_unit_name"].HeaderText = "物料单位";
            dgv.Columns["my_m_remark"].HeaderText = "备注";
            // Under the grid's Fill mode these weights are proportional. They sum to 100, and with
            // the id column hidden the visible columns share 90, so the description gets 18/90 =
            // 20% of the width.
            dgv.Columns["my_m_id"].FillWeight = 10;
            dgv.Columns["my_m_code"].FillWeight = 10;
            dgv.Columns["my_m_name"].FillWeight = 10;
            dgv.Columns["my_m_desc"].FillWeight = 18;
            dgv.Columns["my_m_extend_code"].FillWeight = 14;
            dgv.Columns["my_m_extend_desc"].FillWeight = 18;
            dgv.Columns["my_m_unit_name"].FillWeight = 10;
            dgv.Columns["my_m_remark"].FillWeight = 10;
            // The id column is hidden but stays in the grid, where the CAD copy code reads it.
            dgv.Columns["my_m_id"].Visible = false;
            dgv.Columns["my_m_code"].Visible = true;
            dgv.Columns["my_m_name"].Visible = true;
            dgv.Columns["my_m_desc"].Visible = true;
            dgv.Columns["my_m_extend_code"].Visible = true;
            dgv.Columns["my_m_extend_desc"].Visible = true;
            dgv.Columns["my_m_unit_name"].Visible = true;
            dgv.Columns["my_m_remark"].Visible = true;
        }
        /*
         * 1.套料
         * 2.其他物料
         */
        public static void ReSetColumnsOfTaoLiao(DataGridView dgv)
        {
            dgv.Columns["my_m_id"].HeaderText = "物料ID";
            dgv.Columns["my_m_code"].HeaderText = "物料代码";
            dgv.Columns["my_m_name"].HeaderText = "物料名称";
            dgv.Columns["my_m_desc"].HeaderText = "物料描述";
            dgv.Columns["my_m_unit_name"].HeaderText = "物料单位";
            dgv.Columns["my_m_remark"].HeaderText = "备注";
            // These weights also sum to 100; with the id hidden, the description gets 50/90, about
            // 56% of the width.
            dgv.Columns["my_m_id"].FillWeight = 10;
            dgv.Columns["my_m_code"].FillWeight = 10;
            dgv.Columns["my_m_name"].FillWeight = 10;
            dgv.Columns["my_m_desc"].FillWeight = 50;
            dgv.Columns["my_m_unit_name"].FillWeight = 10;
            dgv.Columns["my_m_remark"].FillWeight = 10;
            dgv.Columns["my_m_id"].Visible = false;
            dgv.Columns["my_m_code"].Visible = true;
            dgv.Columns["my_m_name"].Visible = true;
            dgv.Columns["my_m_desc"].Visible = true;
            dgv.Columns["my_m_unit_name"].Visible = true;
            dgv.Columns["my_m_remark"].Visible = true;
        }
    }
}
