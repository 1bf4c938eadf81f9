/*
 * Converts a material list between two shapes and attaches it to drawing objects. Grid rows become
 * a nine-column text table, and that table can be written to the extension dictionary of each
 * selected object. Reading goes the other way: the table is taken from the first selected object
 * and then used to fill the grid. The grid and the table share the same nine column names, and
 * both directions rely on these names to match cells. The two entity methods need a transaction
 * that the caller opens and commits.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Runtime;

using CKB.DotNet.ZwCAD.CSharpLib.CadDictionary;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.EntityMaterialBanding
{
    /// <summary>
    /// Moves material lists between a drawing-side DataTable and a grid, and stores them on
    /// entities under the key "CylariaBandingMaterialDataTable".
    /// </summary>
    class EntityMaterialBandingHelper
    {
        /// <summary>
        /// Appends one grid row per table row and leaves existing grid rows in place, so the grid
        /// must be cleared first if it is to show only this table. A null table adds nothing. The
        /// grid needs columns with the nine names used below, because cells are addressed by those
        /// names.
        /// </summary>
        public static void BandingDataTableToDataGridView(DataTable dtCad, DataGridView dgv)
        {
            if (dtCad != null)
            {
                // Column positions are looked up once by name before the loop, so the table's
                // column order does not matter here, only its column names.
                int my_m_category_index = dtCad.GetColumnIndexAtName("my_m_category");
                int my_m_id_index = dtCad.GetColumnIndexAtName("my_m_id");
                int my_m_code_index = dtCad.GetColumnIndexAtName("my_m_code");
                int my_m_name_index = dtCad.GetColumnIndexAtName("my_m_name");
                int my_m_desc_index = dtCad.GetColumnIndexAtName("my_m_desc");
                int my_m_extend_code_index = dtCad.GetColumnIndexAtName("my_m_extend_code");
                int my_m_extend_desc_index = dtCad.GetColumnIndexAtName("my_m_extend_desc");
                int my_m_unit_name_index = dtCad.GetColumnIndexAtName("my_m_unit_name");
                int my_m_remark_index = dtCad.GetColumnIndexAtName("my_m_remark");
                for (int i = 0; i < dtCad.NumRows; i++)
                {
                    DataGridViewRow dgvNewRow = new DataGridViewRow();
                    // Rows.Add returns the index of the row it added, and that index is used to
                    // reach the new row's cells by column name.
                    int dgvNewRowIndex = dgv.Rows.Add(dgvNewRow);
                    dgv.Rows[dgvNewRowIndex].Cells["my_m_category"].Value = dtCad.GetCellAt(i, my_m_category_index).Value.ToString();
                    dgv.Rows[dgvNewRowIndex].Cells["my_m_id"].Value = dtCad.GetCellAt(i, my_m_id_index).Value.ToString();
                    dgv.Rows[dgvNewRowIndex].Cells["my_m_code"].Value = dtCad.GetCellAt(i, my_m_code_index).Value.ToString();
                    dgv.Rows[dgvNewRowIndex].Cells["my_m_name"].Value = dtCad.GetCellAt(i, my_m_name_index).Value.ToString();
                    dgv.Rows[dgvNewRowIndex].Cells["my_m_desc"].Value = dtCad.GetCellAt(i, my_m_desc_index).Value.ToString();
                    dgv.Rows[dgvNewRowIndex].Cells["my_m_extend_code"].Value = dtCad.GetCellAt(i, my_m_extend_code_index).Value.ToString();
                    dgv.Rows[dgvNewRowIndex].Cells["my_m_extend_desc"].Value = dtCad.GetCellAt(i, my_m_extend_desc_index).Value.ToString();
                    dgv.Rows[dgvNewRowIndex].Cells["my_m_unit_name"].Value = dtCad.GetCellAt(i, my_m_unit_name_index).Value.ToString();
                    dgv.Rows[dgvNewRowIndex].Cells["my_m_remark"].Value = dtCad.GetCellAt(i, my_m_remark_index).Value.ToString();
                }
            }
        }

        /// <summary>
        /// Always returns a new table. For a null grid the table has no columns and no rows.
        /// </summary>
        public static DataTable DataGridViewAllRowsToBandingDataTable(DataGridView dgv)
        {
            DataTable dtCad = new DataTable();
            if (dgv != null)  
            {
                // Every column holds text, and each value is stored as the string from ToString of
                // the grid cell's value.
                dtCad.AppendColumn(CellType.CharPtr, "my_m_category");
                dtCad.AppendColumn(CellType.CharPtr, "my_m_id");
                dtCad.AppendColumn(CellType.CharPtr, "my_m_code");
                dtCad.AppendColumn(CellType.CharPtr, "my_m_name");
                dtCad.AppendColumn(CellType.CharPtr, "my_m_desc");
                dtCad.AppendColumn(CellType.CharPtr, "my_m_extend_code");
                dtCad.AppendColumn(CellType.CharPtr, "my_m_extend_desc");
                dtCad.AppendColumn(CellType.CharPtr, "my_m_unit_name");
                dtCad.AppendColumn(CellType.CharPtr, "my_m_remark");
                foreach (DataGridViewRow rowDGV in dgv.Rows)
                {
                    DataCellCollection dcCollection = new DataCellCollection();
                    DataCell dcMyMCategory = new DataCell();
                    DataCell dcMyMId = new DataCell();
                    DataCell dcMyMCode = new DataCell();
                    DataCell dcMyMName = new DataCell();
                    DataCell dcMyMDesc = new DataCell();
                    DataCell dcMyMExtendCode = new DataCell();
                    DataCell dcMyMExtendDesc = new DataCell();
                    DataCell dcMyMUnitName = new DataCell();
                    DataCell dcMyMRemark = new DataCell();
                    dcMyMCategory.SetString(rowDGV.Cells["my_m_category"].Value.ToString());
                    dcMyMId.SetString(rowDGV.Cells["my_m_id"].Value.ToString());
                    dcMyMCode.SetString(rowDGV.Cells["my_m_code"].Value.ToString());
                    dcMyMName.SetString(rowDGV.Cells["my_m_name"].Value.ToString());
                    dcMyMDesc.SetString(rowDGV.Cells["my_m_desc"].Value.ToString());
                    dcMyMExtendCode.SetString(rowDGV.Cells["my_m_extend_code"].Value.ToString());
                    dcMyMExtendDesc.SetString(rowDGV.Cells["my_m_extend_desc"].Value.ToString());
                    dcMyMUnitName.SetString(rowDGV.Cells["my_m_unit_name"].Value.ToString());
                    dcMyMRemark.SetString(rowDGV.Cells["my_m_remark"].Value.ToString());
                    // Cells are added in the same order in which the columns were appended,
                    // because a row is matched to the columns by position. Reordering either list
                    // would shift values into the wrong columns.
                    dcCollection.Add(dcMyMCategory);
                    dcCollection.Add(dcMyMId);
                    dcCollection.Add(dcMyMCode);
                    dcCollection.Add(dcMyMName);
                    dcCollection.Add(dcMyMDesc);
                    dcCollection.Add(dcMyMExtendCode);
                    dcCollection.Add(dcMyMExtendDesc);
                    dcCollection.Add(dcMyMUnitName);
                    dcCollection.Add(dcMyMRemark);
                    dtCad.AppendRow(dcCollection, true);
                }
            }
            return dtCad;
        }


        /// <summary>
        /// Attaches the form's BandingMaterialDataTableCad to every selected object whose id is not
        /// null, each under the same key, so a later read from any of those objects finds it.
        /// </summary>
        public static void FormToSelectSet(Transaction trans, EntityMaterialBandingForm fm, SelectionSet ss)
        {
            ObjectId[] ids = ss.GetObjectIds();
            foreach (ObjectId id in ids)
            {
                if (!id.IsNull)
                {
                    AcadExtensionDictionary.AddDBObjectToExtensionDictionary(trans, id, fm.BandingMaterialDataTableCad, "CylariaBandingMaterialDataTable");
                }
            }
        } 

        /// <summary>
        /// Only the first selected object is read. If the selection is empty, or that object has no
        /// entry under the key, the form's table is left as it was.
        /// </summary>
        public static void SelectSetToForm(Transaction trans, SelectionSet ss, EntityMaterialBandingForm fm)
        {
           ObjectId[] ids = ss.GetObjectIds();
           if (ids.Count() != 0)
           {
               ObjectId id = AcadExtensionDictionary.DBObjectExisitsInExtensionDictionary(trans, ids[0], "CylariaBandingMaterialDataTable");
               if (!id.IsNull)
               {
                   // The cast uses as, so an entry under the key that is not a DataTable gives the
                   // form a null table.
                   DataTable dtBandingCad = trans.GetObject(id, OpenMode.ForRead) as DataTable;
                   fm.BandingMaterialDataTableCad = dtBandingCad;
               }
           }
        }
    }
}
