/*
 * Copies every row of a summary grid into a new DataSet for upload. ToDataSet defines a
 * sixteen-column string table and reads twelve named cells from each grid row. It adds one table
 * row per grid row and fills the header columns from its four string parameters. The grid's column
 * names must match the ones SummaryMaterialTableDataGridView creates.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.SummaryMaterialTable
{
    internal  class MaterialSummaryGrid
    {
        public static DataSet ToDataSet(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuZhangHao, string myXiangMuMingCheng, DataGridView dgvSrc)
        {
            //准备datatable，拷贝DataGridView中数据到此datatable中
            DataTable dt = new DataTable("SummaryTable");
            //构造DataTable Schema列
            dt.Columns.Add("M_CODE",typeof(string)); //物料代码
            dt.Columns.Add("M_NAME", typeof(string)); //物料名称
            dt.Columns.Add("M_DESC", typeof(string)); //规格
            dt.Columns.Add("M_UNIT", typeof(string));//单位
            dt.Columns.Add("M_COUNT", typeof(string));//数量
            dt.Columns.Add("M_REMARK", typeof(string));//备注
            // ENTITY_ID is filled with an empty string for every row in the loop below.
            dt.Columns.Add("ENTITY_ID",typeof(string));//系统中物料ID=组件ID
            dt.Columns.Add("DJ_NO", typeof(string));//单据编号
            dt.Columns.Add("PROJECT_NO", typeof(string));//项目编号
            dt.Columns.Add("PROJECT_NAME", typeof(string));//项目名称
            dt.Columns.Add("ROW_GUID", typeof(string));//行GUID
            dt.Columns.Add("M_EXTENCODE", typeof(string)); //扩展代码
            dt.Columns.Add("M_ID", typeof(string));//系统中物料ID
            dt.Columns.Add("M_EXTEND_DESC", typeof(string));//扩展描述
            dt.Columns.Add("M_TYPE", typeof(string));//类型
            dt.Columns.Add("PROJECT_CODE", typeof(string));//项目代码

            string assistantFlag, m_code, m_name, m_desc, m_unit_name, m_count,
                m_remark, m_type, m_id, m_extend_code, m_extend_desc,m_row_guid;
            foreach (DataGridViewRow row in dgvSrc.Rows)
            {
                // Each of these cells must hold a value, because Value.ToString() is called on it
                // with no null check.
                assistantFlag = row.Cells["my_m_assitant_flag"].Value.ToString();
                // M_CODE takes the hidden column my_m_real_code, not the visible my_m_code column
                // that OutputSummaryTable prints.
                m_code = row.Cells["my_m_real_code"].Value.ToString();
                m_name = row.Cells["my_m_name"].Value.ToString();
                m_desc = row.Cells["my_m_desc"].Value.ToString();
                m_unit_name = row.Cells["my_m_unit_name"].Value.ToString();
                m_count = row.Cells["my_count"].Value.ToString();             
                m_remark = row.Cells["my_m_remark"].Value.ToString();
                m_type = row.Cells["my_m_category"].Value.ToString();
                m_id = row.Cells["my_m_id"].Value.ToString();
                m_extend_code = row.Cells["my_m_extend_code"].Value.ToString();
                m_extend_desc = row.Cells["my_m_extend_desc"].Value.ToString();
                m_row_guid = row.Cells["my_m_row_guid"].Value.ToString();

                
                // Values are positional and must follow the column order above. The third
                // parameter, myXiangMuZhangHao, lands in the last column PROJECT_CODE, while
                // myXiangMuMingCheng fills PROJECT_NAME.
                dt.Rows.Add(new Object[] { m_code, m_name, m_desc, m_unit_name,
                    m_count, m_remark, string.Empty, myDanJuBianHao, myXiangMuBianHao,
                    myXiangMuMingCheng, m_row_guid, m_extend_code,
                    m_id, m_extend_desc, m_type,myXiangMuZhangHao});
            }

            // The DataSet holds only this table, and AppendToDatabase passes it as the single
            // web-service argument.
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }
    }
}
