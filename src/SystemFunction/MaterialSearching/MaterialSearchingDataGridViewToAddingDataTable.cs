/*
 * Copies the selected rows of the material grid into a ZWCAD DatabaseServices DataTable with nine
 * string columns: the eight my_m_* fields plus the material category. The category string picks
 * one of three loops, and every loop builds rows in the same column order, copying values as text
 * via ToString. Set and other materials, whose grids have no extend columns, get empty strings in
 * those columns. It returns null when the grid has no rows or no selected rows, and a table with
 * columns but no rows when the category is none of the three literals.
 */
using System.Windows.Forms;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwDataTable = ZwSoft.ZwCAD.DatabaseServices.DataTable;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.MaterialSearching
{
    class MaterialSearchingDataGridViewToAddingDataTable
    {
        /*
         * Input dataGridView's RowCollection!
         * 将Grid结合的ACAD.DataTable数据形式 加入到对象表上，准备插入到图形
         */
        public static ZwDataTable SelectRowsToDataTableCadAdding(string mMaterialCategory, DataGridView dgv)
        {
            // The table is created before the checks, so on an early return it is simply dropped.
            ZwDataTable dataTableMatrial = new ZwDataTable();
            //0.Explod
            if (dgv.Rows.Count == 0)
            {
                return null;
            }
            // Rows may exist with none selected; nothing is copied in that case either.
            if (dgv.SelectedRows.Count == 0)
            {
                return null;
            }
            //1.Add All
            dataTableMatrial.AppendColumn(CellType.CharPtr, "my_m_id");
            dataTableMatrial.AppendColumn(CellType.CharPtr, "my_m_code");
            dataTableMatrial.AppendColumn(CellType.CharPtr, "my_m_name");
            dataTableMatrial.AppendColumn(CellType.CharPtr, "my_m_desc");
            dataTableMatrial.AppendColumn(CellType.CharPtr, "my_m_extend_code");
            dataTableMatrial.AppendColumn(CellType.CharPtr, "my_m_extend_desc");
            dataTableMatrial.AppendColumn(CellType.CharPtr, "my_m_unit_name");
            dataTableMatrial.AppendColumn(CellType.CharPtr, "my_m_remark");
            // The ninth column keeps the category passed in for each row.
            dataTableMatrial.AppendColumn(CellType.CharPtr, "my_m_category");
            //2.item by item
            if (mMaterialCategory == "单料")
            {
                // Rows are appended in the order SelectedRows enumerates them.
                foreach (DataGridViewRow dr in dgv.SelectedRows)
                {
                    //1.Get all
                    string my_m_id = dr.Cells["my_m_id"].Value.ToString();
                    string my_m_code = dr.Cells["my_m_code"].Value.ToString();
                    string my_m_name = dr.Cells["my_m_name"].Value.ToString();
                    string my_m_desc = dr.Cells["my_m_desc"].Value.ToString();
                    string my_m_extend_code = dr.Cells["my_m_extend_code"].Value.ToString();
                    string my_m_extend_desc = dr.Cells["my_m_extend_desc"].Value.ToString();
                    string my_m_unit_name = dr.Cells["my_m_unit_name"].Value.ToString();
                    string my_m_remark = dr.Cells["my_m_remark"].Value.ToString();
                    //2.set datarow
                    DataCellCollection dataCellCollection1 = new DataCellCollection();
                    DataCell dataCell1 = new DataCell();
                    DataCell dataCell2 = new DataCell();
                    DataCell dataCell3 = new DataCell();
                    DataCell dataCell4 = new DataCell();
                    DataCell dataCell5 = new DataCell();
                    DataCell dataCell6 = new DataCell();
                    DataCell dataCell7 = new DataCell();
                    DataCell dataCell8 = new DataCell();
                    DataCell dataCell9 = new DataCell();
                    dataCell1.SetString(my_m_id);
                    dataCell2.SetString(my_m_code);
                    dataCell3.SetString(my_m_name);
                    dataCell4.SetString(my_m_desc);
                    dataCell5.SetString(my_m_extend_code);
                    dataCell6.SetString(my_m_extend_desc);
                    dataCell7.SetString(my_m_unit_name);
                    dataCell8.SetString(my_m_remark);
                    // The category cell gets the mMaterialCategory argument itself, here "单料".
                    dataCell9.SetString(mMaterialCategory);
                    dataCellCollection1.Add(dataCell1);
                    dataCellCollection1.Add(dataCell2);
                    dataCellCollection1.Add(dataCell3);
                    dataCellCollection1.Add(dataCell4);
                    dataCellCollection1.Add(dataCell5);
                    dataCellCollection1.Add(dataCell6);
                    dataCellCollection1.Add(dataCell7);
                    dataCellCollection1.Add(dataCell8);
                    dataCellCollection1.Add(dataCell9);
                    //3.add to dataTable
                    dataTableMatrial.AppendRow(dataCellCollection1, true);
                }
            }
            else if (mMaterialCategory == "套料")
            {
                // Set materials are read from a grid laid out by ReSetColumnsOfTaoLiao, which has
                // no extend columns.
                foreach (DataGridViewRow dr in dgv.SelectedRows)
                {
                    //1.Get all
                    string my_m_id = dr.Cells["my_m_id"].Value.ToString();
                    string my_m_code = dr.Cells["my_m_code"].Value.ToString();
                    string my_m_name = dr.Cells["my_m_name"].Value.ToString();
                    string my_m_desc = dr.Cells["my_m_desc"].Value.ToString();
                    // The extend fields are filled with empty strings, so the row still has nine
                    // cells in the shared order.
                    string my_m_extend_code = string.Empty;
                    string my_m_extend_desc = string.Empty;
                    string my_m_unit_name = dr.Cells["my_m_unit_name"].Value.ToString();
                    string my_m_remark = dr.Cells["my_m_remark"].Value.ToString();
                    //2.set datarow
                    DataCellCollection dataCellCollection1 = new DataCellCollection();
                    DataCell dataCell1 = new DataCell();
                    DataCell dataCell2 = new DataCell();
                    DataCell dataCell3 = new DataCell();
                    DataCell dataCell4 = new DataCell();
                    DataCell dataCell5 = new DataCell();
                    DataCell dataCell6 = new DataCell();
                    DataCell dataCell7 = new DataCell();
                    DataCell dataCell8 = new DataCell();
                    DataCell dataCell9 = new DataCell();
                    dataCell1.SetString(my_m_id);
                    dataCell2.SetString(my_m_code);
                    dataCell3.SetString(my_m_name);
                    dataCell4.SetString(my_m_desc);
                    dataCell5.SetString(my_m_extend_code);
                    dataCell6.SetString(my_m_extend_desc);
                    dataCell7.SetString(my_m_unit_name);
                    dataCell8.SetString(my_m_remark);
                    dataCell9.SetString(mMaterialCategory);
                    dataCellCollection1.Add(dataCell1);
                    dataCellCollection1.Add(dataCell2);
                    dataCellCollection1.Add(dataCell3);
                    dataCellCollection1.Add(dataCell4);
                    dataCellCollection1.Add(dataCell5);
                    dataCellCollection1.Add(dataCell6);
                    dataCellCollection1.Add(dataCell7);
                    dataCellCollection1.Add(dataCell8);
                    dataCellCollection1.Add(dataCell9);
                    //3.add to dataTable
                    dataTableMatrial.AppendRow(dataCellCollection1, true);
                }
            }
            else if (mMaterialCategory == "其他物料")
            {
                // Other materials use the same six grid columns and produce the same layout as set
                // materials.
                foreach (DataGridViewRow dr in dgv.SelectedRows)
                {
                    //1.Get all
                    string omCode = dr.Cells["my_m_id"].Value.ToString();
                    string omName = dr.Cells["my_m_code"].Value.ToString();
                    string omDesc = dr.Cells["my_m_name"].Value.ToString();
                    string omExpend = dr.Cells["my_m_desc"].Value.ToString();
                    // Both extend fields are empty, because the other-material query returns no
                    // extend columns.
                    string omExDesc = string.Empty;
                    string omExtDesc = string.Empty;
                    string omUnit = dr.Cells["my_m_unit_name"].Value.ToString();
                    string omRemark = dr.Cells["my_m_remark"].Value.ToString();
                    //2.set datarow
                    DataCellCollection dataCellCollection1 = new DataCellCollection();
                    DataCell dataCell1 = new DataCell();
                    DataCell dataCell2 = new DataCell();
                    DataCell dataCell3 = new DataCell();
                    DataCell dataCell4 = new DataCell();
                    DataCell dataCell5 = new DataCell();
                    DataCell dataCell6 = new DataCell();
                    DataCell dataCell7 = new DataCell();
                    DataCell dataCell8 = new DataCell();
                    DataCell dataCell9 = new DataCell();
                    dataCell1.SetString(omCode);
                    dataCell2.SetString(omName);
                    dataCell3.SetString(omDesc);
                    dataCell4.SetString(omExpend);
                    dataCell5.SetString(omExDesc);
                    dataCell6.SetString(omExtDesc);
                    dataCell7.SetString(omUnit);
                    dataCell8.SetString(omRemark);
                    dataCell9.SetString(mMaterialCategory);
                    dataCellCollection1.Add(dataCell1);
                    dataCellCollection1.Add(dataCell2);
                    dataCellCollection1.Add(dataCell3);
                    dataCellCollection1.Add(dataCell4);
                    dataCellCollection1.Add(dataCell5);
                    dataCellCollection1.Add(dataCell6);
                    dataCellCollection1.Add(dataCell7);
                    dataCellCollection1.Add(dataCell8);
                    dataCellCollection1.Add(dataCell9);
                    //3.add to dataTable
                    dataTableMatrial.AppendRow(dataCellCollection1, true);
                }
            }
            // A category outside the three literals reaches here with the nine columns and no
            // rows.
            return dataTableMatrial;
        }
    }
}
