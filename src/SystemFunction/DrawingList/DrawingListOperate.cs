/*
 * Static helpers that edit a drawing-list DataGridView in place through four named columns
 * (my_drawinglist_tuhao, my_drawinglist_tuming, my_drawinglist_zhangshu,
 * my_drawinglist_banbenhao), which the grid must already contain. The row helpers add a row at the
 * end, insert one below the current row, remove the current row, and copy it to or paste it from
 * the clipboard. Insert, remove, copy and paste need a current row and throw when there is none.
 * New rows get empty text in three columns and 1 in my_drawinglist_zhangshu. EditTable and
 * UnEditTable switch the same four columns between writable with a yellow background and read-only
 * with the HighlightText colour, and every method rethrows any failure as a new Exception carrying
 * only the original message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList
{
    /// <summary>
    /// 图纸目录表格操作
    /// </summary>
    public class DrawingListOperate
    {
        /// <summary>
        /// 添加表格行
        /// </summary>
        /// <param name="dgvCurrent"></param>
        public static void AppendRow(DataGridView dgvCurrent)
        {
            // The catch below replaces any exception with a plain Exception holding just its
            // message, so callers lose the original type and stack trace, for example the error
            // raised when a column name is not in the grid.
            try
            {
                DataGridViewRow dgvrNew = new DataGridViewRow();

                dgvCurrent.Rows.Add(dgvrNew);

                // With AllowUserToAddRows on, Add places the row before the new-row placeholder,
                // so its index is looked up by reference rather than assumed to be Count - 1.
                int dgvrNewIndex = dgvCurrent.Rows.IndexOf(dgvrNew);

                dgvCurrent.Rows[dgvrNewIndex].Cells["my_drawinglist_tuhao"].Value = string.Empty;
                dgvCurrent.Rows[dgvrNewIndex].Cells["my_drawinglist_tuming"].Value = string.Empty;
                // The sheet count starts as the integer 1, while PasteClipBoardToRow writes this
                // cell as a string.
                dgvCurrent.Rows[dgvrNewIndex].Cells["my_drawinglist_zhangshu"].Value = 1;
                dgvCurrent.Rows[dgvrNewIndex].Cells["my_drawinglist_banbenhao"].Value = string.Empty;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 插入表格行
        /// </summary>
        /// <param name="dgvCurrent"></param>
        public static void InsertRow(DataGridView dgvCurrent)
        {
            try
            {
                DataGridViewRow dgvrCurrent = dgvCurrent.CurrentRow;
                // CurrentRow is null when the grid has no rows or no current cell, and that case
                // is reported instead of inserting at an arbitrary place.
                if (dgvrCurrent == null)
                {
                    throw new Exception("没有选中数据行，请先选中行！");
                }

                int currentRowIndex = dgvCurrent.CurrentRow.Index;

                DataGridViewRow newRow = new DataGridViewRow();

                // Inserting at the current index + 1 puts the row directly below the current one:
                // with current row 3 the new row lands at 4 and the rows after it shift down by
                // one.
                dgvCurrent.Rows.Insert(currentRowIndex + 1, newRow);

                int newRowIndex = dgvCurrent.Rows.IndexOf(newRow);
                dgvCurrent.Rows[newRowIndex].Cells["my_drawinglist_tuhao"].Value = string.Empty;
                dgvCurrent.Rows[newRowIndex].Cells["my_drawinglist_tuming"].Value = string.Empty;
                dgvCurrent.Rows[newRowIndex].Cells["my_drawinglist_zhangshu"].Value = 1;
                dgvCurrent.Rows[newRowIndex].Cells["my_drawinglist_banbenhao"].Value = string.Empty;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 删除表格行
        /// </summary>
        /// <param name="dgvCurrent"></param>
        public static void RemoveRow(DataGridView dgvCurrent)
        {
            try
            {
                DataGridViewRow dgvrCurrent = dgvCurrent.CurrentRow;
                if (dgvrCurrent == null)
                {
                    throw new Exception("没有选中数据行，请先选中行！");
                }

                // Only the current row is removed, whatever other rows are selected.
                dgvCurrent.Rows.Remove(dgvrCurrent);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 拷贝表格行到粘贴板
        /// </summary>
        /// <param name="dgvCurrent"></param>
        public static void CopyRowToClipBoard(DataGridView dgvCurrent)
        {
            try
            {
                DataGridViewRow dgvrCurrent = dgvCurrent.CurrentRow;
                if (dgvrCurrent == null)
                {
                    throw new Exception("没有选中数据行，请先选中行！");
                }

                // The clipboard is left untouched, with no error, when no cell is selected. The
                // copied text follows the grid's ClipboardCopyMode, which decides whether row
                // header text comes first.
                if (dgvCurrent.GetCellCount(DataGridViewElementStates.Selected) > 0)
                {
                    Clipboard.SetDataObject(dgvCurrent.GetClipboardContent());
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 覆盖粘贴板到表格行
        /// </summary>
        /// <param name="dgvCurrent"></param>
        public static void PasteClipBoardToRow(DataGridView dgvCurrent)
        {
            try
            {
                DataGridViewRow dgvrCurrent = dgvCurrent.CurrentRow;
                if (dgvrCurrent == null)
                {
                    throw new Exception("没有选中数据行，请先选中行！");
                }

                // GetText returns an empty string when the clipboard holds no text, and Split then
                // yields a single field, so nothing is pasted.
                string txtFromExcel = Clipboard.GetText();
                string[] strData = txtFromExcel.Split('\t');
                // Only text with exactly five tab-separated fields is pasted. Field 0 is skipped
                // and fields 1–4 fill the four columns in order: "7\tA-01\tPlan\t2\tB" sets A-01,
                // Plan, "2" and B. Any other field count leaves the row unchanged and raises no
                // error.
                if (strData.Length == 5)
                {
                    int dgvrCurentIndex = dgvrCurrent.Index;

                    dgvCurrent.Rows[dgvrCurentIndex].Cells["my_drawinglist_tuhao"].Value = strData[1];
                    dgvCurrent.Rows[dgvrCurentIndex].Cells["my_drawinglist_tuming"].Value = strData[2];
                    dgvCurrent.Rows[dgvrCurentIndex].Cells["my_drawinglist_zhangshu"].Value = strData[3];
                    dgvCurrent.Rows[dgvrCurentIndex].Cells["my_drawinglist_banbenhao"].Value = strData[4];
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 使表格可编辑
        /// </summary>
        /// <param name="dgvCurrent"></param>
        public static void EditTable(DataGridView dgvCurrent)
        {
            try
            {
                // The column indexer returns null for an unknown name, so a missing column fails
                // here with a NullReferenceException that is then rethrown as a plain Exception.
                dgvCurrent.Columns["my_drawinglist_tuhao"].ReadOnly = false;
                dgvCurrent.Columns["my_drawinglist_tuming"].ReadOnly = false;
                dgvCurrent.Columns["my_drawinglist_zhangshu"].ReadOnly = false;
                dgvCurrent.Columns["my_drawinglist_banbenhao"].ReadOnly = false;

                dgvCurrent.Columns["my_drawinglist_tuhao"].DefaultCellStyle.BackColor = Color.Yellow;
                dgvCurrent.Columns["my_drawinglist_tuming"].DefaultCellStyle.BackColor = Color.Yellow;
                dgvCurrent.Columns["my_drawinglist_zhangshu"].DefaultCellStyle.BackColor = Color.Yellow;
                dgvCurrent.Columns["my_drawinglist_banbenhao"].DefaultCellStyle.BackColor = Color.Yellow;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 使表格不可编辑
        /// </summary>
        /// <param name="dgvCurrent"></param>
        public static void UnEditTable(DataGridView dgvCurrent)
        {
            try
            {
                dgvCurrent.Columns["my_drawinglist_tuhao"].ReadOnly = true;
                dgvCurrent.Columns["my_drawinglist_tuming"].ReadOnly = true;
                dgvCurrent.Columns["my_drawinglist_zhangshu"].ReadOnly = true;
                dgvCurrent.Columns["my_drawinglist_banbenhao"].ReadOnly = true;

                // HighlightText is used as the ordinary background, undoing the yellow that
                // EditTable applied.
                dgvCurrent.Columns["my_drawinglist_tuhao"].DefaultCellStyle.BackColor = SystemColors.HighlightText;
                dgvCurrent.Columns["my_drawinglist_tuming"].DefaultCellStyle.BackColor = SystemColors.HighlightText;
                dgvCurrent.Columns["my_drawinglist_zhangshu"].DefaultCellStyle.BackColor = SystemColors.HighlightText;
                dgvCurrent.Columns["my_drawinglist_banbenhao"].DefaultCellStyle.BackColor = SystemColors.HighlightText;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

    }
}
