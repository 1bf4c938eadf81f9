/*
 * Static helpers that work on a drawing-list DataGridView by looking up four columns by name:
 * my_drawinglist_tuhao, my_drawinglist_tuming, my_drawinglist_zhangshu and
 * my_drawinglist_banbenhao. Those columns must already exist, as
 * DrawingListDataGridView.IntializeDataGridView creates them. The row methods add, insert, remove,
 * copy and paste around the grid's CurrentRow. EditTable and UnEditTable switch the same four
 * columns between editable and read-only. Each method rethrows any exception as a plain Exception
 * that carries only the message, and RowComparer orders rows by the my_drawinglist_tuhao cell.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList
{
    public class DrawingListOperateHelper
    {
        /// <summary>
        /// 添加行，没有indext参数默认插入最后
        /// </summary>
        public static void AppendRow(DataGridView dgvCurrent)
        {
            try
            {
                // The cells are filled only after the row is added, because a row made with the
                // default constructor gets its cells from the grid's columns when it joins the
                // collection. IndexOf then finds where Add placed it.
                DataGridViewRow row = new DataGridViewRow();
                dgvCurrent.Rows.Add(row);
                int index = dgvCurrent.Rows.IndexOf(row);
                dgvCurrent.Rows[index].Cells["my_drawinglist_tuhao"].Value = string.Empty;
                dgvCurrent.Rows[index].Cells["my_drawinglist_tuming"].Value = string.Empty;
                // A new row starts with a count of 1 and empty strings elsewhere; InsertRow uses
                // the same defaults.
                dgvCurrent.Rows[index].Cells["my_drawinglist_zhangshu"].Value = 1;
                dgvCurrent.Rows[index].Cells["my_drawinglist_banbenhao"].Value = string.Empty;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 插入行，默认行插入位置为当前选中行下移一行
        /// </summary>
        public static void InsertRow(DataGridView dgvCurrent)
        {
            try
            {
                if (dgvCurrent.CurrentRow == null)
                {
                    throw new Exception("没有选中数据行，请先选中行！");
                }
                int current = dgvCurrent.CurrentRow.Index;
                DataGridViewRow row = new DataGridViewRow();
                // The new row goes directly below the current one. With current row 2, it lands at
                // index 3 and the old rows from 3 on move down one. On the last row, current + 1
                // equals the row count, which Insert accepts, so the row goes to the end.
                dgvCurrent.Rows.Insert(current + 1, row);
                int index = dgvCurrent.Rows.IndexOf(row);
                dgvCurrent.Rows[index].Cells["my_drawinglist_tuhao"].Value = string.Empty;
                dgvCurrent.Rows[index].Cells["my_drawinglist_tuming"].Value = string.Empty;
                dgvCurrent.Rows[index].Cells["my_drawinglist_zhangshu"].Value = 1;
                dgvCurrent.Rows[index].Cells["my_drawinglist_banbenhao"].Value = string.Empty;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 删除行，直接删除当前选择行
        /// </summary>
        public static void RemoveRow(DataGridView dgvCurrent)
        {
            try
            {
                DataGridViewRow rowToRemove = dgvCurrent.CurrentRow;
                if (rowToRemove == null)
                {
                    throw new Exception("没有选中数据行，请先选中行！");
                }
                // Only the current row is removed, and there is no confirmation step.
                dgvCurrent.Rows.Remove(rowToRemove);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 复制行到剪切板
        /// </summary>
        /// <param name="dgvCurrent"></param>
        public static void CopyRowToClipBoard(DataGridView dgvCurrent)
        {
            try
            {
                if (dgvCurrent.CurrentRow == null)
                {
                    throw new Exception("没有选中数据行，请先选中行！");
                }
                // The grid uses FullRowSelect with MultiSelect off, so the selected cells belong
                // to one row. GetClipboardContent packs them into a data object whose
                // tab-separated text PasteClipBoardToRow reads back.
                if (dgvCurrent.SelectedCells.Count > 0)
                {
                    Clipboard.SetDataObject(dgvCurrent.GetClipboardContent());
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }

        }

        /// <summary>
        /// 粘贴剪切板到当前行
        /// </summary>
        /// <param name="dgvCurrent"></param>
        public static void PasteClipBoardToRow(DataGridView dgvCurrent)
        {
            try
            {
                var row = dgvCurrent.CurrentRow;
                if (row == null)
                {
                    throw new Exception("没有选中数据行，请先选中行！");
                }
                string text = Clipboard.GetText();
                // The text must split on tabs into exactly five fields, or the row stays
                // unchanged. Field 0 is skipped and fields 1 to 4 fill the four columns in grid
                // order. For example, five fields ending in "A-01", "name", "2", "B" set
                // my_drawinglist_tuhao to "A-01".
                string[] splitStrs = text.Split(new char[] { '\t' });
                if (splitStrs.Length == 5)
                {
                    int index = row.Index;
                    dgvCurrent.Rows[index].Cells["my_drawinglist_tuhao"].Value = splitStrs[1];
                    dgvCurrent.Rows[index].Cells["my_drawinglist_tuming"].Value = splitStrs[2];
                    dgvCurrent.Rows[index].Cells["my_drawinglist_zhangshu"].Value = splitStrs[3];
                    dgvCurrent.Rows[index].Cells["my_drawinglist_banbenhao"].Value = splitStrs[4];
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 编辑表格，可以编辑固定的几列
        /// </summary>
        public static void EditTable(DataGridView dgvCurrent)
        {
            // Only these four columns are unlocked. The grid itself is not read-only, so column
            // ReadOnly alone decides editing, and the yellow background marks edit mode until
            // UnEditTable undoes both.
            try
            {
                //打开编辑权限
                dgvCurrent.Columns["my_drawinglist_tuhao"].ReadOnly = false;
                dgvCurrent.Columns["my_drawinglist_tuming"].ReadOnly = false;
                dgvCurrent.Columns["my_drawinglist_zhangshu"].ReadOnly = false;
                dgvCurrent.Columns["my_drawinglist_banbenhao"].ReadOnly = false;
                //编辑状态背景色设置为黄色
                dgvCurrent.Columns["my_drawinglist_tuhao"].DefaultCellStyle.BackColor = System.Drawing.Color.Yellow;
                dgvCurrent.Columns["my_drawinglist_tuming"].DefaultCellStyle.BackColor = System.Drawing.Color.Yellow;
                dgvCurrent.Columns["my_drawinglist_zhangshu"].DefaultCellStyle.BackColor = System.Drawing.Color.Yellow;
                dgvCurrent.Columns["my_drawinglist_banbenhao"].DefaultCellStyle.BackColor = System.Drawing.Color.Yellow;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 取消编辑状态
        /// </summary>
        public static void UnEditTable(DataGridView dgvCurrent)
        {
            // The background returns to SystemColors.HighlightText, the same colour
            // SetDataGridViewStyle gives the grid.
            try
            {
                //关闭编辑权限
                dgvCurrent.Columns["my_drawinglist_tuhao"].ReadOnly = true;
                dgvCurrent.Columns["my_drawinglist_tuming"].ReadOnly = true;
                dgvCurrent.Columns["my_drawinglist_zhangshu"].ReadOnly = true;
                dgvCurrent.Columns["my_drawinglist_banbenhao"].ReadOnly = true;
                //恢复白色背景色
                dgvCurrent.Columns["my_drawinglist_tuhao"].DefaultCellStyle.BackColor = System.Drawing.SystemColors.HighlightText;
                dgvCurrent.Columns["my_drawinglist_tuming"].DefaultCellStyle.BackColor = System.Drawing.SystemColors.HighlightText;
                dgvCurrent.Columns["my_drawinglist_zhangshu"].DefaultCellStyle.BackColor = System.Drawing.SystemColors.HighlightText;
                dgvCurrent.Columns["my_drawinglist_banbenhao"].DefaultCellStyle.BackColor = System.Drawing.SystemColors.HighlightText;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
    }

    //按照图号对行进行排序的自定义重载方法
    public class RowComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            // Both arguments must be DataGridViewRow objects whose my_drawinglist_tuhao value is
            // not null.
            DataGridViewRow left = (DataGridViewRow)x;
            DataGridViewRow right = (DataGridViewRow)y;
            var leftCell = left.Cells["my_drawinglist_tuhao"];
            var rightCell = right.Cells["my_drawinglist_tuhao"];
            string leftTZH = leftCell.Value.ToString();
            string rightTZH = rightCell.Value.ToString();
            char[] splitChar = new char[] { '-' };
            string[] leftSplit = leftTZH.Split(splitChar);
            string[] rightSplit = rightTZH.Split(splitChar);
            // Only the text after the last '-' is compared, or the whole value when there is none,
            // and the prefix plays no part. The comparison is culture-aware string order, so
            // "B-10" sorts before "A-2" because "10" precedes "2" by its first character.
            string leftValue = leftSplit[leftSplit.Length - 1];
            string rightValue = rightSplit[rightSplit.Length - 1];
            //下面的语句等效于 return leftValue.CompareTo(rightValue);
            return string.Compare(leftValue, rightValue);
        }
    }
}
