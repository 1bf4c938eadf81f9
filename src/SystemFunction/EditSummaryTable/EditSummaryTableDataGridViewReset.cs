/*
 * Reapplies the header text, editability and no-sort setting to the six material columns, found by
 * the names AddColumnsToDataGridView gives them. The values match those set when the columns are
 * created. If any of the six names is missing, the indexer returns null and the property access
 * throws.
 */
using System.Windows.Forms;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.EditSummaryTable
{
    class EditSummaryTableDataGridViewReset
    {
        /// <summary>
        /// adjust the columns
        /// </summary>
        /// <param name="dgv"></param>
        public static void ForColumns(DataGridView dgv)
        {
            dgv.Columns["my_m_code"].HeaderText = "物料代码";
            dgv.Columns["my_m_name"].HeaderText = "物料名称";
            dgv.Columns["my_m_desc"].HeaderText = "物料描述";
            dgv.Columns["my_m_unit_name"].HeaderText = "单位";
            dgv.Columns["my_count"].HeaderText = "数量";
            dgv.Columns["my_m_remark"].HeaderText = "备注";

            dgv.Columns["my_m_code"].ReadOnly = false;
            dgv.Columns["my_m_name"].ReadOnly = false;
            dgv.Columns["my_m_desc"].ReadOnly = false;
            dgv.Columns["my_m_unit_name"].ReadOnly = false;
            dgv.Columns["my_count"].ReadOnly = false;
            dgv.Columns["my_m_remark"].ReadOnly = false;

            // NotSortable keeps the row order as entered. Sorting would reorder rows that the row
            // operations address by index.
            dgv.Columns["my_m_code"].SortMode = DataGridViewColumnSortMode.NotSortable;
            dgv.Columns["my_m_name"].SortMode = DataGridViewColumnSortMode.NotSortable;
            dgv.Columns["my_m_desc"].SortMode = DataGridViewColumnSortMode.NotSortable;
            dgv.Columns["my_m_unit_name"].SortMode = DataGridViewColumnSortMode.NotSortable;
            dgv.Columns["my_count"].SortMode = DataGridViewColumnSortMode.NotSortable;
            dgv.Columns["my_m_remark"].SortMode = DataGridViewColumnSortMode.NotSortable;
        }

    }
}
