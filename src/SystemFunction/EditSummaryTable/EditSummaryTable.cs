/*
 * Moves table rows between a summary-table block reference in the drawing and a DataGridView. Row
 * i of the block is stored in attributes tagged "i-1" to "i-6", matched in order to the grid
 * columns my_m_code, my_m_name, my_m_desc, my_m_unit_name, my_count and my_m_remark.
 * SummaryTableReferenceToDataGridView appends one grid row per block row, taking the row count
 * from which tag set the block has. DataGridViewToSummaryTableReference writes the grid back by
 * position, so grid row n goes to tags "n-1" to "n-6". Both methods work inside the caller's
 * Transaction and do nothing for a null id.
 */
using System;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using CKB.DotNet.ZwCAD.CSharpLib.Block;
using System.Windows.Forms;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.EditSummaryTable
{
    /// <summary>
    /// 编辑汇总表
    /// </summary>
    internal class EditSummaryTable
    {
        /// <summary>
        /// 获取汇总表块参照的表体数据记录行数 
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="blockRef"></param>
        /// <returns></returns>
        private static int GetSummaryTableBlockReferenceDataRows(
            Transaction trans, BlockReference blockRef)
        {
            // The 61-row layout is checked first, so a block with tag "61-1" counts as 61 rows.
            // One with neither "61-1" nor "28-1" gives 0, and reading then adds no grid rows.
            int dataRows = 0;

            if (AcadBlockWithAttributes.HasTag(trans, blockRef, "61" + "-" + "1"))
            {
                dataRows = 61;
            }
            else if (AcadBlockWithAttributes.HasTag(trans, blockRef, "28" + "-" + "1"))
            {
                dataRows = 28;
            }

            return dataRows;
        }

        /// <summary>
        /// 将汇总表中的块参照数据输出到数据表格中！
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="summaryTableBlockReferenceId"></param>
        /// <param name="dgv"></param>
        public static void SummaryTableReferenceToDataGridView(Transaction trans, ObjectId summaryTableBlockReferenceId,
            DataGridView dgv)
        {
            if (!summaryTableBlockReferenceId.IsNull)
            {
                BlockReference blockRef = trans.GetObject(summaryTableBlockReferenceId, OpenMode.ForRead) as BlockReference;
                // The loop bound is re-evaluated on every pass, so the tag check runs once per
                // row. Its result does not change during the loop.
                for (int i = 1; i <= GetSummaryTableBlockReferenceDataRows(trans, blockRef); i++)
                {
                    string my_m_code_name = i.ToString() + "-" + "1";
                    string my_m_code_value = AcadBlockWithAttributes.GetTagValue(trans, blockRef, my_m_code_name);

                    string my_m_name_name = i.ToString() + "-" + "2";
                    string my_m_name_value = AcadBlockWithAttributes.GetTagValue(trans, blockRef, my_m_name_name);

                    string my_m_desc_name = i.ToString() + "-" + "3";
                    string my_m_desc_value = AcadBlockWithAttributes.GetTagValue(trans, blockRef, my_m_desc_name);

                    string my_m_unit_name_name = i.ToString() + "-" + "4";
                    string my_m_unit_name_value = AcadBlockWithAttributes.GetTagValue(trans, blockRef, my_m_unit_name_name);

                    string my_count_name = i.ToString() + "-" + "5";
                    string my_count_value = AcadBlockWithAttributes.GetTagValue(trans, blockRef, my_count_name);

                    string m_remark_name = i.ToString() + "-" + "6";
                    string m_remark_value = AcadBlockWithAttributes.GetTagValue(trans, blockRef, m_remark_name);

                    // An empty count attribute leaves the cell as empty text. Otherwise the parsed
                    // number is stored: "12.5" becomes 12.5, and text that fails to parse, such as
                    // "abc", becomes 0.
                    double dCount = 0;
                    object objCount = string.Empty;
                    double.TryParse(my_count_value, out dCount);
                    if (!string.IsNullOrEmpty(my_count_value))
                    {
                        objCount = dCount;
                    }

                    DataGridViewRow dgvrNew = new DataGridViewRow();

                    dgv.Rows.Add(dgvrNew);

                    // With AllowUserToAddRows on, the row is placed before the placeholder, so its
                    // index is looked up instead of taken as the last one.
                    int dgvrNewIndex = dgv.Rows.IndexOf(dgvrNew);

                    // Replace strips every space, including inner ones, so "A B" is read as "AB";
                    // tabs and other whitespace are kept.
                    dgv.Rows[dgvrNewIndex].Cells["my_m_code"].Value = my_m_code_value.Replace(" ", "");
                    dgv.Rows[dgvrNewIndex].Cells["my_m_name"].Value = my_m_name_value.Replace(" ", "");
                    dgv.Rows[dgvrNewIndex].Cells["my_m_desc"].Value = my_m_desc_value.Replace(" ", "");
                    dgv.Rows[dgvrNewIndex].Cells["my_m_unit_name"].Value = my_m_unit_name_value.Replace(" ", "");
                    dgv.Rows[dgvrNewIndex].Cells["my_count"].Value = objCount;
                    dgv.Rows[dgvrNewIndex].Cells["my_m_remark"].Value = m_remark_value.Replace(" ", "");
                }
            }
        }

        /// <summary>
        /// 将数据表格中的数据重新更新到汇总表中
        /// </summary>
        /// <param name="dgv"></param>
        /// <param name="summaryTableBlockReferenceId"></param>
        /// <param name="trans"></param>
        public static void DataGridViewToSummaryTableReference(DataGridView dgv, ObjectId summaryTableBlockReferenceId,
            Transaction trans)
        {
            // order numbers the grid rows from 1 to choose the tag row. Block rows past the grid's
            // row count are not written and keep their old values.
            int order = 0;
            if (!summaryTableBlockReferenceId.IsNull)
            {
                BlockReference blockRef = trans.GetObject(summaryTableBlockReferenceId, OpenMode.ForRead) as BlockReference;
                foreach (DataGridViewRow dgvr in dgv.Rows)
                {
                    order++;
                    // A null cell throws here, except the count: InsertRow and DeleteRow leave it
                    // null, and it is written as empty text.
                    string my_m_code = dgvr.Cells["my_m_code"].Value.ToString();
                    string my_m_name = dgvr.Cells["my_m_name"].Value.ToString();
                    string my_m_desc = dgvr.Cells["my_m_desc"].Value.ToString();
                    string my_m_unit_name = dgvr.Cells["my_m_unit_name"].Value.ToString();
                    string my_count = Convert.ToString(dgvr.Cells["my_count"].Value);
                    string my_m_remark = dgvr.Cells["my_m_remark"].Value.ToString();

                    AcadBlockWithAttributes.SetTagValue(trans, blockRef, order.ToString() + "-" + "1", my_m_code);
                    // Only the name and description are wrapped, with IntelligentNewLine(…, 40,
                    // 2), and the other four fields are written unchanged.
                    AcadBlockWithAttributes.SetTagValue(trans, blockRef, order.ToString() + "-" + "2",
                        ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.StringOperate.StringHelper.IntelligentNewLine(my_m_name, 40, 2));
                    AcadBlockWithAttributes.SetTagValue(trans, blockRef, order.ToString() + "-" + "3",
                        ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.StringOperate.StringHelper.IntelligentNewLine(my_m_desc, 40, 2));
                    AcadBlockWithAttributes.SetTagValue(trans, blockRef, order.ToString() + "-" + "4", my_m_unit_name);
                    AcadBlockWithAttributes.SetTagValue(trans, blockRef, order.ToString() + "-" + "5", my_count);
                    AcadBlockWithAttributes.SetTagValue(trans, blockRef, order.ToString() + "-" + "6", my_m_remark);
                }
            }
        }
    }
}
