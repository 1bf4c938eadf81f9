/*
 * Row editing commands for the material grid: copy the selected row, paste six tab-separated
 * fields into the current row, insert a blank row below, and delete the current row. Each command
 * first requires a current row, and throws an Exception with a message if there is none. Any
 * failure is rethrown as a new plain Exception carrying only the message, so callers must catch it
 * and show it. Insert and delete keep the row count unchanged, since insert drops the last row and
 * delete appends a blank one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.EditSummaryTable
{
    public class EditSummaryTableOperate
    {
        // ****** Copy ******
        /// <summary>
        /// 复制当前行
        /// </summary>
        /// <param name="dgvCurrent"></param>
        public static void CopyCurrentRowToClipBoard(DataGridView dgvCurrent)
        {
            try
            {
                DataGridViewRow row = dgvCurrent.CurrentRow;
                if (row == null)
                {
                    throw new Exception("没有选中数据行，请先选中行！");
                }

                // 复制选中内容到剪切板
                if (dgvCurrent.SelectedCells.Count > 0)
                {
                    // With full-row selection this copies the whole current row, in the
                    // header-less tab-separated format set on the grid.
                    Clipboard.SetDataObject(dgvCurrent.GetClipboardContent());
                }

            }
            catch (Exception ex)
            {
                // Only the message survives; the original exception type and stack trace are not
                // passed on.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 粘贴到当前行
        /// </summary>
        /// <param name="dgvCurrent"></param>
        public static void PasteClipBoardDataToCurrentRow(DataGridView dgvCurrent)
        {
            try
            {
                DataGridViewRow row = dgvCurrent.CurrentRow;
                if (row == null)
                {
                    throw new Exception("没有选中数据行，请先选中行！");
                }

                string currentClipText = System.Windows.Forms.Clipboard.GetText(); // 剪切剪切中的文字
                // For example, "A1\tBolt\tM8\tpcs\t4\tspare" splits into six fields. Any other
                // count, such as a single copied cell, leaves the row unchanged without any
                // message.
                string[] currentClipLine = currentClipText.Split('\t'); // 剪切板文字转为数组
                if (currentClipLine.Length == 6)
                {
                    // 当前行
                    int cRow = row.Index;
                    dgvCurrent.Rows[cRow].Cells["my_m_code"].Value = currentClipLine[0];
                    dgvCurrent.Rows[cRow].Cells["my_m_name"].Value = currentClipLine[1];
                    dgvCurrent.Rows[cRow].Cells["my_m_desc"].Value = currentClipLine[2];
                    dgvCurrent.Rows[cRow].Cells["my_m_unit_name"].Value = currentClipLine[3];
                    dgvCurrent.Rows[cRow].Cells["my_count"].Value = currentClipLine[4];
                    dgvCurrent.Rows[cRow].Cells["my_m_remark"].Value = currentClipLine[5];
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 插入行
        /// </summary>
        /// <param name="dgvCurrent"></param>
        public static void InsertRow(DataGridView dgvCurrent)
        {
            try
            {
                // 插入当前行下一行
                DataGridViewRow row = dgvCurrent.CurrentRow;
                if (row == null)
                {
                    throw new Exception("没有选中数据行，请先选中行！");
                }
                int currentIndex = dgvCurrent.CurrentRow.Index;
                DataGridViewRow rowTemp = new DataGridViewRow();
                // Inserts directly below the current row: if the current index is 2, the new row
                // lands at index 3.
                dgvCurrent.Rows.Insert(currentIndex + 1, rowTemp);
                int cRow = dgvCurrent.Rows.IndexOf(rowTemp);

                dgvCurrent.Rows[cRow].Cells["my_m_code"].Value = string.Empty;
                dgvCurrent.Rows[cRow].Cells["my_m_name"].Value = string.Empty;
                dgvCurrent.Rows[cRow].Cells["my_m_desc"].Value = string.Empty;
                dgvCurrent.Rows[cRow].Cells["my_m_unit_name"].Value = string.Empty;
                // Count is cleared to null rather than an empty string, because the column is
                // typed as double.
                dgvCurrent.Rows[cRow].Cells["my_count"].Value = null;
                dgvCurrent.Rows[cRow].Cells["my_m_remark"].Value = string.Empty;

                // Removing the last row restores the count before the insert. If the current row
                // was the last one, the row just inserted is the one removed. For example, with 5
                // rows and current index 4, the new row goes to index 5 and is then dropped.
                dgvCurrent.Rows.RemoveAt(dgvCurrent.Rows.Count - 1);  // 从最后删除一个空行
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 删除当前行
        /// </summary>
        /// <param name="dgvCurrent"></param>
        public static void DeleteRow(DataGridView dgvCurrent)
        {
            try
            {
                DataGridViewRow row = dgvCurrent.CurrentRow;
                if (row == null)
                {
                    throw new Exception("没有选中数据行，请先选中行！");
                }
                dgvCurrent.Rows.Remove(row);

                // 从最后添加一行，避免编辑时，新行不对；
                DataGridViewRow rowTemp = new DataGridViewRow();
                // Appends a blank row, so the count matches what it was before the delete.
                dgvCurrent.Rows.Add(rowTemp);
                int cRow = dgvCurrent.Rows.IndexOf(rowTemp);

                dgvCurrent.Rows[cRow].Cells["my_m_code"].Value = string.Empty;
                dgvCurrent.Rows[cRow].Cells["my_m_name"].Value = string.Empty;
                dgvCurrent.Rows[cRow].Cells["my_m_desc"].Value = string.Empty;
                dgvCurrent.Rows[cRow].Cells["my_m_unit_name"].Value = string.Empty;
                dgvCurrent.Rows[cRow].Cells["my_count"].Value = null;
                dgvCurrent.Rows[cRow].Cells["my_m_remark"].Value = string.Empty;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
}
