/*
 * Builds rows of a material summary grid from four sources: blank rows entered by hand, an ADO.NET
 * DataRow, a Material object, and one row of a ZWCAD DataTable. Each method writes into the same
 * thirteen named cells, so the target DataGridView must already define columns with those names.
 * The Insert methods place the new row directly under a given row, and the Add methods append it
 * to the end. The displayed my_m_code depends on the category: "单料" shows the extend code and "套料"
 * shows the material code. For rows built from a source, my_m_real_code keeps the material code.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.SummaryMaterialTable
{
    /// <summary>
    /// Static row builders with no state of their own; each call receives the target grid.
    /// </summary>
    class SummaryMaterialTableRow
    {
        /// <summary>
        /// Inserts a blank auxiliary row (category "辅料", flag 1) directly below the row at
        /// insertIndex. Because insertIndex + 1 must lie between 0 and the row count, insertIndex
        /// ranges from -1 (new first row) to Count - 1. For example, insertIndex 3 puts the row at
        /// position 4 and moves the old row 4 down by one.
        /// </summary>
        public static void InsertAssistantRowFromNative(int insertIndex,DataGridView dgv)
        {
            DataGridViewRow dgvr = new DataGridViewRow();
            dgv.Rows.Insert(insertIndex + 1, dgvr);
            // Finds where the new row object actually sits instead of assuming insertIndex + 1,
            // and every cell write below goes through this index.
            int index = dgv.Rows.IndexOf(dgvr);
            dgv.Rows[index].Cells["my_m_code"].Value = string.Empty; ;
            dgv.Rows[index].Cells["my_m_name"].Value = string.Empty; ;
            dgv.Rows[index].Cells["my_m_desc"].Value = string.Empty; ;
            dgv.Rows[index].Cells["my_m_unit_name"].Value = string.Empty; ;
            // Count starts at the int 1, while the text cells start empty.
            dgv.Rows[index].Cells["my_count"].Value = 1; ;
            dgv.Rows[index].Cells["my_m_remark"].Value = string.Empty; ;
            dgv.Rows[index].Cells["my_m_category"].Value = "辅料"; ;
            dgv.Rows[index].Cells["my_m_id"].Value = string.Empty; ;
            dgv.Rows[index].Cells["my_m_extend_code"].Value = string.Empty; ;
            dgv.Rows[index].Cells["my_m_extend_desc"].Value = string.Empty; ;
            // A fresh GUID gives the row an identity that does not depend on its position.
            dgv.Rows[index].Cells["my_m_row_guid"].Value = Guid.NewGuid().ToString();
            // Flag 1 marks the auxiliary row; every other builder in this class sets 0.
            dgv.Rows[index].Cells["my_m_assitant_flag"].Value = 1;
            dgv.Rows[index].Cells["my_m_real_code"].Value = string.Empty;
        }
        /// <summary>
        /// Same as the auxiliary insert except the category is "主料" and the flag is 0, so a column
        /// added to one cell list must also be added to the other.
        /// </summary>
        public static void InsertMajorRowFromNative(int insertIndex, DataGridView dgv)
        {
            DataGridViewRow dgvr = new DataGridViewRow();
            dgv.Rows.Insert(insertIndex + 1, dgvr);
            int index = dgv.Rows.IndexOf(dgvr);
            dgv.Rows[index].Cells["my_m_code"].Value = string.Empty;
            dgv.Rows[index].Cells["my_m_name"].Value = string.Empty;
            dgv.Rows[index].Cells["my_m_desc"].Value = string.Empty;
            dgv.Rows[index].Cells["my_m_unit_name"].Value = string.Empty;
            dgv.Rows[index].Cells["my_count"].Value = 1;
            dgv.Rows[index].Cells["my_m_remark"].Value = string.Empty;
            dgv.Rows[index].Cells["my_m_category"].Value = "主料";
            dgv.Rows[index].Cells["my_m_id"].Value = string.Empty;
            dgv.Rows[index].Cells["my_m_extend_code"].Value = string.Empty;
            dgv.Rows[index].Cells["my_m_extend_desc"].Value = string.Empty;
            dgv.Rows[index].Cells["my_m_row_guid"].Value = Guid.NewGuid().ToString();
            dgv.Rows[index].Cells["my_m_assitant_flag"].Value = 0;
            dgv.Rows[index].Cells["my_m_real_code"].Value = string.Empty;
        }
        //+++添加行
        public static void AddMajorRowFromDatabase(DataRow dr, DataGridView dgvSummaryTable)
        {
            // Appends one DataRow to the grid; the row must have every column read below. A
            // database null comes back as DBNull, whose ToString is an empty string, so a missing
            // value becomes an empty cell.
            string m_TYPE = dr["M_TYPE"].ToString();
            // m_CODE stays empty when M_TYPE is neither "单料" nor "套料", so such a row shows no
            // code.
            string m_CODE=string.Empty;
            // M_CODE is kept separately so that my_m_real_code holds the material code even when
            // the displayed code is the extend code.
            string m_REAL_CODE = dr["M_CODE"].ToString();
            // For example, with M_TYPE "单料", M_CODE "A1" and M_EXTENCODE "A1-02", the grid shows
            // "A1-02" as the code and keeps "A1" as the real code.
            if (string.Equals(m_TYPE, "单料"))
            {
                m_CODE = dr["M_EXTENCODE"].ToString();
            }
            if (string.Equals(m_TYPE, "套料"))
            {
                m_CODE = dr["M_CODE"].ToString();
            }
            string m_NAME = dr["M_NAME"].ToString();
            string m_DESC = dr["M_DESC"].ToString();
            string m_UNIT = dr["M_UNIT"].ToString();
            // The count is copied as text and not parsed, so this cell holds a string, while the
            // native and search builders put the int 1 there.
            string m_COUNT = dr["M_COUNT"].ToString();
            string m_REMARK = dr["M_REMARK"].ToString();
            string m_ID = dr["M_ID"].ToString();
            string m_EXTENCODE = dr["M_EXTENCODE"].ToString();
            string m_EXTEND_DESC = dr["M_EXTEND_DESC"].ToString();
            // The stored ROW_GUID is reused rather than a new one being generated, so a row loaded
            // from the database keeps its identity.
            string ROW_GUID = dr["ROW_GUID"].ToString();

            //---DataGridView，添加一行
            DataGridViewRow dgvr = new DataGridViewRow();
            // Rows.Add returns the index of the appended row, and all the cell writes below use
            // that index.
            int rowIndex = dgvSummaryTable.Rows.Add(dgvr);
            //---将各字段数据装入DataGridView指定单元格
            dgvSummaryTable.Rows[rowIndex].Cells["my_m_code"].Value = m_CODE;            //代码
            dgvSummaryTable.Rows[rowIndex].Cells["my_m_name"].Value = m_NAME;           //名称
            dgvSummaryTable.Rows[rowIndex].Cells["my_m_desc"].Value = m_DESC;            //规格
            dgvSummaryTable.Rows[rowIndex].Cells["my_m_unit_name"].Value = m_UNIT;      //单位
            dgvSummaryTable.Rows[rowIndex].Cells["my_count"].Value = m_COUNT;                    //数量
            dgvSummaryTable.Rows[rowIndex].Cells["my_m_remark"].Value = m_REMARK;         //备注
            dgvSummaryTable.Rows[rowIndex].Cells["my_m_category"].Value = m_TYPE;        //类别
            dgvSummaryTable.Rows[rowIndex].Cells["my_m_id"].Value = m_ID;        //料架ID，修正
            dgvSummaryTable.Rows[rowIndex].Cells["my_m_extend_code"].Value = m_EXTENCODE;
            dgvSummaryTable.Rows[rowIndex].Cells["my_m_extend_desc"].Value = m_EXTEND_DESC;
            dgvSummaryTable.Rows[rowIndex].Cells["my_m_row_guid"].Value = ROW_GUID;
            dgvSummaryTable.Rows[rowIndex].Cells["my_m_assitant_flag"].Value = 0;
            dgvSummaryTable.Rows[rowIndex].Cells["my_m_real_code"].Value = m_REAL_CODE;

        }
        /// <summary>
        /// Appends a row built from a Material object. Unlike the database path, this takes a new
        /// GUID on every call, so adding the same Material twice gives two rows with different
        /// GUIDs.
        /// </summary>
        public static void AddMajorRowFromDwgGroup(Material groupMaterial, DataGridView dgv)
        {
            DataGridViewRow dgvr = new DataGridViewRow();
            int rowIndex = dgv.Rows.Add(dgvr);

            // If MaterialCategory matches neither "单料" nor "套料", my_m_code is never written and
            // keeps the new cell's default value.
            if (string.Equals(groupMaterial.MaterialCategory, "单料"))
            {
                dgv.Rows[rowIndex].Cells["my_m_code"].Value = groupMaterial.MaterialExtendCode;
            }
            if (string.Equals(groupMaterial.MaterialCategory, "套料"))
            {
                dgv.Rows[rowIndex].Cells["my_m_code"].Value = groupMaterial.MaterialCode;
            }

            dgv.Rows[rowIndex].Cells["my_m_name"].Value = groupMaterial.MaterialName;   
            dgv.Rows[rowIndex].Cells["my_m_desc"].Value = groupMaterial.MaterialDesc;
            dgv.Rows[rowIndex].Cells["my_m_unit_name"].Value = groupMaterial.MaterialUnitName;
            dgv.Rows[rowIndex].Cells["my_count"].Value = groupMaterial.MaterialCount;
            dgv.Rows[rowIndex].Cells["my_m_remark"].Value = groupMaterial.MaterialRemark;    
            dgv.Rows[rowIndex].Cells["my_m_category"].Value = groupMaterial.MaterialCategory; 
            dgv.Rows[rowIndex].Cells["my_m_id"].Value = groupMaterial.MaterialId;
            dgv.Rows[rowIndex].Cells["my_m_extend_code"].Value = groupMaterial.MaterialExtendCode;
            dgv.Rows[rowIndex].Cells["my_m_extend_desc"].Value = groupMaterial.MaterialExtendDesc;
            dgv.Rows[rowIndex].Cells["my_m_row_guid"].Value = Guid.NewGuid().ToString();
            dgv.Rows[rowIndex].Cells["my_m_assitant_flag"].Value = 0;
            // The real code is MaterialCode whatever the category.
            dgv.Rows[rowIndex].Cells["my_m_real_code"].Value = groupMaterial.MaterialCode;

        }

        /// <summary>
        /// Appends a grid row built from row i of a ZWCAD DataTable whose column names match the
        /// grid's column names. Column positions are looked up by name on every call, so the column
        /// order in the CAD table does not matter.
        /// </summary>
        public static void AddMajorRowFromSearchingDatabase(ZwSoft.ZwCAD.DatabaseServices.DataTable dtCadAdding, int i,DataGridView dgv)
        {
            int colIndex_my_m_id = dtCadAdding.GetColumnIndexAtName("my_m_id");   //料架ID，修正
            int colIndex_my_m_code = dtCadAdding.GetColumnIndexAtName("my_m_code");
            int colIndex_my_m_name = dtCadAdding.GetColumnIndexAtName("my_m_name");
            int colIndex_my_m_desc = dtCadAdding.GetColumnIndexAtName("my_m_desc");
            int colIndex_my_m_extend_code = dtCadAdding.GetColumnIndexAtName("my_m_extend_code");
            int colIndex_my_m_extend_desc = dtCadAdding.GetColumnIndexAtName("my_m_extend_desc");
            int colIndex_my_m_unit_name = dtCadAdding.GetColumnIndexAtName("my_m_unit_name");
            int colIndex_my_m_remark = dtCadAdding.GetColumnIndexAtName("my_m_remark");
            int colIndex_my_m_category = dtCadAdding.GetColumnIndexAtName("my_m_category");
            //---DataGridView，添加一行
            DataGridViewRow dgvr = new DataGridViewRow();
            int rowIndex = dgv.Rows.Add(dgvr);

            //---将单元格的内容放进DataGridView中指定的单元格--
            if(string.Equals(dtCadAdding.GetCellAt(i, colIndex_my_m_category).Value.ToString(), "单料"))
            { dgv.Rows[rowIndex].Cells["my_m_code"].Value = dtCadAdding.GetCellAt(i, colIndex_my_m_extend_code).Value.ToString(); }//代码
            // The category cell is read again for this second test; any category other than these
            // two leaves my_m_code unset.
            if (string.Equals(dtCadAdding.GetCellAt(i, colIndex_my_m_category).Value.ToString(), "套料"))
            { dgv.Rows[rowIndex].Cells["my_m_code"].Value = dtCadAdding.GetCellAt(i, colIndex_my_m_code).Value.ToString(); }//代码

            dgv.Rows[rowIndex].Cells["my_m_name"].Value = dtCadAdding.GetCellAt(i, colIndex_my_m_name).Value.ToString();   //名称
            dgv.Rows[rowIndex].Cells["my_m_desc"].Value = dtCadAdding.GetCellAt(i, colIndex_my_m_desc).Value.ToString();   //规格
            dgv.Rows[rowIndex].Cells["my_m_unit_name"].Value = dtCadAdding.GetCellAt(i, colIndex_my_m_unit_name).Value.ToString();    //单位
            // The count is fixed at 1 instead of being read from the CAD table; no count column is
            // looked up above.
            dgv.Rows[rowIndex].Cells["my_count"].Value = 1;    //数量
            dgv.Rows[rowIndex].Cells["my_m_remark"].Value = dtCadAdding.GetCellAt(i, colIndex_my_m_remark).Value.ToString();          //备注
            dgv.Rows[rowIndex].Cells["my_m_category"].Value = dtCadAdding.GetCellAt(i, colIndex_my_m_category).Value.ToString();  //类别
            dgv.Rows[rowIndex].Cells["my_m_id"].Value = dtCadAdding.GetCellAt(i, colIndex_my_m_id).Value.ToString();   //料架ID，修正
            dgv.Rows[rowIndex].Cells["my_m_extend_code"].Value = dtCadAdding.GetCellAt(i, colIndex_my_m_extend_code).Value.ToString();
            dgv.Rows[rowIndex].Cells["my_m_extend_desc"].Value = dtCadAdding.GetCellAt(i, colIndex_my_m_extend_desc).Value.ToString();
            dgv.Rows[rowIndex].Cells["my_m_row_guid"].Value = Guid.NewGuid().ToString();
            dgv.Rows[rowIndex].Cells["my_m_assitant_flag"].Value = 0;
            // The real code comes from the CAD table's my_m_code column regardless of category.
            dgv.Rows[rowIndex].Cells["my_m_real_code"].Value = dtCadAdding.GetCellAt(i, colIndex_my_m_code).Value.ToString();
            //+++将单元格的内容放进DataGridView中指定的单元格
        }
        /// <summary>
        /// Uses the same mapping as AddMajorRowFromSearchingDatabase, but inserts the row directly
        /// below insertIndex, with the same range of -1 to Count - 1 as the native inserts. The
        /// parameter i still selects the source row in the CAD table.
        /// </summary>
        public static void InsertMajorRowFromSearchingDatabase(ZwSoft.ZwCAD.DatabaseServices.DataTable dtCadAdding, int i, DataGridView dgv,int insertIndex)
        {
            int colIndex_my_m_id = dtCadAdding.GetColumnIndexAtName("my_m_id");   //料架ID，修正
            int colIndex_my_m_code = dtCadAdding.GetColumnIndexAtName("my_m_code");
            int colIndex_my_m_name = dtCadAdding.GetColumnIndexAtName("my_m_name");
            int colIndex_my_m_desc = dtCadAdding.GetColumnIndexAtName("my_m_desc");
            int colIndex_my_m_extend_code = dtCadAdding.GetColumnIndexAtName("my_m_extend_code");
            int colIndex_my_m_extend_desc = dtCadAdding.GetColumnIndexAtName("my_m_extend_desc");
            int colIndex_my_m_unit_name = dtCadAdding.GetColumnIndexAtName("my_m_unit_name");
            int colIndex_my_m_remark = dtCadAdding.GetColumnIndexAtName("my_m_remark");
            int colIndex_my_m_category = dtCadAdding.GetColumnIndexAtName("my_m_category");
            //---DataGridView，插入一行
            DataGridViewRow dgvr = new DataGridViewRow();
            dgv.Rows.Insert(insertIndex + 1, dgvr);
            // IndexOf gives the row's actual position for the cell writes that follow.
            int rowIndex = dgv.Rows.IndexOf(dgvr);
            //---将单元格的内容放进DataGridView中指定的单元格
            if (string.Equals(dtCadAdding.GetCellAt(i, colIndex_my_m_category).Value.ToString(), "单料"))
            { dgv.Rows[rowIndex].Cells["my_m_code"].Value = dtCadAdding.GetCellAt(i, colIndex_my_m_extend_code).Value.ToString(); }//代码
            if (string.Equals(dtCadAdding.GetCellAt(i, colIndex_my_m_category).Value.ToString(), "套料"))
            { dgv.Rows[rowIndex].Cells["my_m_code"].Value = dtCadAdding.GetCellAt(i, colIndex_my_m_code).Value.ToString(); }//代码

            dgv.Rows[rowIndex].Cells["my_m_name"].Value = dtCadAdding.GetCellAt(i, colIndex_my_m_name).Value.ToString();   //名称
            dgv.Rows[rowIndex].Cells["my_m_desc"].Value = dtCadAdding.GetCellAt(i, colIndex_my_m_desc).Value.ToString();   //规格
            dgv.Rows[rowIndex].Cells["my_m_unit_name"].Value = dtCadAdding.GetCellAt(i, colIndex_my_m_unit_name).Value.ToString();    //单位
            dgv.Rows[rowIndex].Cells["my_count"].Value = 1;    //数量
            dgv.Rows[rowIndex].Cells["my_m_remark"].Value = dtCadAdding.GetCellAt(i, colIndex_my_m_remark).Value.ToString();          //备注
            dgv.Rows[rowIndex].Cells["my_m_category"].Value = dtCadAdding.GetCellAt(i, colIndex_my_m_category).Value.ToString();  //类别
            dgv.Rows[rowIndex].Cells["my_m_id"].Value = dtCadAdding.GetCellAt(i, colIndex_my_m_id).Value.ToString();   //料架ID，修正
            dgv.Rows[rowIndex].Cells["my_m_extend_code"].Value = dtCadAdding.GetCellAt(i, colIndex_my_m_extend_code).Value.ToString();
            dgv.Rows[rowIndex].Cells["my_m_extend_desc"].Value = dtCadAdding.GetCellAt(i, colIndex_my_m_extend_desc).Value.ToString();
            dgv.Rows[rowIndex].Cells["my_m_row_guid"].Value = Guid.NewGuid().ToString();
            dgv.Rows[rowIndex].Cells["my_m_assitant_flag"].Value = 0;
            dgv.Rows[rowIndex].Cells["my_m_real_code"].Value = dtCadAdding.GetCellAt(i, colIndex_my_m_code).Value.ToString();
            //+++将单元格的内容放进DataGridView中指定的单元格
        }
    }
}
