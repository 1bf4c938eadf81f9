/*
 * Moves material rows from a ZwCAD DataTable (not System.Data) into the summary grid, and checks
 * that grid for duplicates first. Appending and inserting both walk every table row in order and
 * hand each row to SummaryMaterialTableRow. The duplicate check compares each row's pair of
 * category and id columns against every grid row.
 */
using ZwSoft.ZwCAD.DatabaseServices;

using System.Windows.Forms;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.SummaryMaterialTable
{
    /// <summary>
    /// 从数据库查找物料信息
    /// </summary>
    class MaterialDatabaseSearch
    {
        #region 添加物料到物料清册DataGridView中

        public static void AppendToSummaryDataGridView(DataTable dtCadAdding, DataGridView dgv)
        {
            if (dtCadAdding == null)
            {
                return;
            }

            for (int i = 0; i < dtCadAdding.NumRows; i++)
            {
                SummaryMaterialTableRow.AddMajorRowFromSearchingDatabase(dtCadAdding, i, dgv);

            }

        }
        #endregion

        #region 插入插入物料到物料清册DataGridView中
        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="dtCadAdding"></param>
        /// <param name="dgv"></param>
        /// <param name="insertIndex"></param>
        public static void InsertDownToSummaryDataGridView(DataTable dtCadAdding, DataGridView dgv,int insertIndex)
        {
            if (dtCadAdding == null)
            {
                return;
            }

            for (int i = 0; i < dtCadAdding.NumRows; i++)
            {
                // Every row is passed the same insertIndex; where the rows end up is decided by
                // SummaryMaterialTableRow.
                SummaryMaterialTableRow.InsertMajorRowFromSearchingDatabase(dtCadAdding, i, dgv,insertIndex);

            }

        }

        #endregion

        /// <summary>
        /// 物料是否被添加进清册中
        /// </summary>
        public static bool HasRepetedMaterialInDataGridView(DataTable dtCadAdding, DataGridView dgv)
        {
            if (dtCadAdding == null)
            {
                return false;
            }

            // Column positions are looked up once by name and reused for each row.
            int indexMcategory = dtCadAdding.GetColumnIndexAtName("my_m_category");

            int indexMid = dtCadAdding.GetColumnIndexAtName("my_m_id");
            for (int i = 0; i < dtCadAdding.NumRows; i++)
            {
                string mCategory = dtCadAdding.GetCellAt(i, indexMcategory).Value.ToString();
                string mid = dtCadAdding.GetCellAt(i, indexMid).Value.ToString();

                // Stops at the first table row that is already in the grid, so one duplicate is
                // enough to return true.
                if (MaterialRepetedInDataGridView(mCategory, mid, dgv))
                {
                    return true;
                }
            }

            return false;

        }

        /// <summary>
        /// mCategory类别和mid(物料Id)都相同的话才相等，否则不等
        /// </summary>
        private static bool MaterialRepetedInDataGridView(string mCategory, string mid, DataGridView dgv)
        {
            // The id and the category must both match in the same grid row; a row with the same id
            // but another category does not count, e.g. (A,7) against (B,7).
            foreach (DataGridViewRow dgvr in dgv.Rows)
            {
                if (dgvr.Cells["my_m_id"].Value.ToString() == mid
                     && dgvr.Cells["my_m_category"].Value.ToString() == mCategory)
                {
                    return true;
                }

            }
            return false;
        }

    }

}
