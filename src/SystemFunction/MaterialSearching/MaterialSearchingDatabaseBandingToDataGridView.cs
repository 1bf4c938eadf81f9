/*
 * Runs a material search for one category, binds the result to the grid, then sets up its columns.
 * Single materials use the five-argument search and the eight-column layout. Set materials use the
 * three-argument search, other materials the two-argument search, and both use the six-column
 * layout.
 */
using System.Data;
using System.Windows.Forms;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.MaterialSearching
{
    class MaterialSearchingDatabaseBandingToDataGridView
    {
        /*
         * DanLiao
         * 搜索物料以后，物料绑定数据表格！
         */
        public static void BandingDanLiaoDataTable(DataGridView dgvMaterial, string my_MCode, string my_MName, string my_MDescription, string my_MExtendCode, string my_MExtendDescription)
        {
            // Clearing the source first means a failed or empty search leaves the grid empty
            // instead of showing the previous result.
            dgvMaterial.DataSource = null;
            DataTable dataTableMaterial = MaterialDatabase.SearchMaterialDataTable(my_MCode, my_MName, my_MDescription, my_MExtendCode, my_MExtendDescription);
            // A null result (an exception in the search) and zero rows are handled alike; the
            // column setup runs only when there are columns to rename.
            if (dataTableMaterial != null && dataTableMaterial.Rows.Count != 0)
            {
                dgvMaterial.DataSource = dataTableMaterial; //Banding data source
                MaterialSearchingDataGridViewReSet.ReSetColumnsOfDanLiao(dgvMaterial);
            }
        }
        /*
         * TaoLiao
         * 搜索物料以后，物料绑定数据表格！
         */
        public static void BandingTaoLiaoDataTable(DataGridView dgvMaterial, string my_MCode, string my_MName, string my_MDescription)
        {
            dgvMaterial.DataSource = null;
            DataTable dataTableMaterial = MaterialDatabase.SearchMaterialDataTable(my_MCode, my_MName, my_MDescription);
            if (dataTableMaterial != null && dataTableMaterial.Rows.Count != 0)
            {
                dgvMaterial.DataSource = dataTableMaterial; //Banding data source
                MaterialSearchingDataGridViewReSet.ReSetColumnsOfTaoLiao(dgvMaterial);
            }
        }
        /*
         * QiTaWuLiao
         * 搜索物料以后，物料绑定数据表格！
         */
        public static void BandingQiTaWuLiaoDataTable(DataGridView dgvMaterial, string my_MName, string my_MDescription)
        {
            dgvMaterial.DataSource = null;
            DataTable dataTableMaterial = MaterialDatabase.SearchMaterialDataTable(my_MName, my_MDescription);
            if (dataTableMaterial != null && dataTableMaterial.Rows.Count != 0)
            {
                dgvMaterial.DataSource = dataTableMaterial; //Banding data source
                // Other materials return the same six columns as set materials, so the
                // set-material layout fits them.
                MaterialSearchingDataGridViewReSet.ReSetColumnsOfTaoLiao(dgvMaterial);
            }
        }
    }
}
