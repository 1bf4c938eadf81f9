/*
 * Sets up a WinForms DataGridView as a read-only, single-row-selection list of design files with
 * four text columns. It also draws row numbers in the row headers and opens the drawing named in a
 * row when any of its cells is double-clicked. IntializeDataGridView is the only public entry and
 * runs style, columns and events in that order. Column names come from
 * DWGDesignFilesDataGridViewColumn, and the double-click handler finds the path cell by one of
 * those names. Rows must therefore carry a path value in that column for opening to work.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DataGridViewManager
{
    /// <summary>
    /// 矢量图设计文件清单DataGridView
    /// </summary>
    class DWGDesignFilesDataGridView
    {
        /// <summary>
        /// Call this once per grid. Each call adds four more columns and subscribes both handlers
        /// again.
        /// </summary>
        public static void IntializeDataGridView(DataGridView dgv)
        {
            SetDataGridViewStyle(dgv);
            AddColumnsToDataGridView(dgv);
            BandingDataGridViewEvent(dgv);
        }

        /// <summary>
        /// 设置显示风格
        /// </summary>
        /// <param name="dgv"></param>
        private static void SetDataGridViewStyle(DataGridView dgv)
        {
            dgv.BackgroundColor = System.Drawing.SystemColors.HighlightText;
            // Turned off so that the header colours and font set below are used. With visual
            // styles on, WinForms draws column headers in the system theme instead.
            dgv.EnableHeadersVisualStyles = false;
            dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(186, 214, 233);
            dgv.ColumnHeadersDefaultCellStyle.ForeColor = Color.FromArgb(22, 70, 109);
            dgv.ColumnHeadersDefaultCellStyle.Font = new Font("宋体", 10, FontStyle.Bold);
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            // The fixed 35-pixel header height only holds because the size mode above is
            // EnableResizing rather than AutoSize.
            dgv.ColumnHeadersHeight = 35;

            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // Rows keep the 35-pixel template height because automatic row sizing is off.
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            dgv.RowTemplate.Height = 35;
            dgv.RowTemplate.MinimumHeight = 35;

            dgv.RowHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);
            dgv.RowsDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);
            dgv.MultiSelect = false;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            // The grid is read-only, so a double-click does not start a cell edit and only raises
            // the open handler.
            dgv.ReadOnly = true;
        }

        /// <summary>
        /// 添加列到DataGridView
        /// </summary>
        /// <param name="dgv"></param>
        private static void AddColumnsToDataGridView(DataGridView dgv)
        {
            DataGridViewTextBoxColumn my_DesignFileName = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn my_DesignFileCreateTime = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn my_DesignFileLastWriteTime = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn my_DesignFilePath = new DataGridViewTextBoxColumn();
            // One template cell is shared by all four columns. DataGridView clones the template
            // for each new cell, so the cells do not share state.
            DataGridViewTextBoxCell dataGridViewCell = new DataGridViewTextBoxCell();

            my_DesignFileName.CellTemplate = dataGridViewCell;
            my_DesignFileCreateTime.CellTemplate = dataGridViewCell;
            my_DesignFileLastWriteTime.CellTemplate = dataGridViewCell;
            my_DesignFilePath.CellTemplate = dataGridViewCell;

            my_DesignFileName.HeaderText = DWGDesignFilesDataGridViewColumn.DESIGN_FILE_NAME_CHINESE;
            my_DesignFileCreateTime.HeaderText = DWGDesignFilesDataGridViewColumn.DESIGN_FILE_CREATE_TIME_CHINESE;
            my_DesignFileLastWriteTime.HeaderText = DWGDesignFilesDataGridViewColumn.DESIGN_FILE_UPDATE_TIME_CHINESE;
            my_DesignFilePath.HeaderText = DWGDesignFilesDataGridViewColumn.DESIGN_FILE_PATH_CHINESE;

            // These names are the keys that dgv_CellDoubleClick uses to look up the path cell, so
            // they must match the constants it reads.
            my_DesignFileName.Name = DWGDesignFilesDataGridViewColumn.DESIGN_FILE_NAME_ENGLISH;
            my_DesignFileCreateTime.Name = DWGDesignFilesDataGridViewColumn.DESIGN_FILE_CREATE_TIME_ENGLISH;
            my_DesignFileLastWriteTime.Name = DWGDesignFilesDataGridViewColumn.DESIGN_FILE_UPDATE_TIME_ENGLISH;
            my_DesignFilePath.Name = DWGDesignFilesDataGridViewColumn.DESIGN_FILE_PATH_ENGLISH;

            dgv.Columns.Add(my_DesignFileName);
            dgv.Columns.Add(my_DesignFileCreateTime);
            dgv.Columns.Add(my_DesignFileLastWriteTime);
            dgv.Columns.Add(my_DesignFilePath);
        }

        /// <summary>
        /// 绑定事件
        /// </summary>
        /// <param name="dgv"></param>
        private static void BandingDataGridViewEvent(DataGridView dgv)
        {
            dgv.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dgv_RowPostPaint);
            dgv.CellDoubleClick += new DataGridViewCellEventHandler(dgv_CellDoubleClick);
        }

        /// <summary>
        /// 行号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void dgv_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            System.Windows.Forms.DataGridView dgv = sender as DataGridView;

            // The box starts at the row header's left edge and leaves 4 pixels free on the right.
            // For example, a 41-pixel header gives a 37-pixel box for the right-aligned number.
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X,
                                                e.RowBounds.Location.Y,
                                                dgv.RowHeadersWidth - 4,
                                                e.RowBounds.Height);

            // RowIndex is zero-based, so adding one makes the first row show 1.
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(),
                                dgv.RowHeadersDefaultCellStyle.Font,
                                rectangle,
                                dgv.RowHeadersDefaultCellStyle.ForeColor,
                                TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }

        /// <summary>
        /// 打开当前行的设计文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void dgv_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                DataGridView dgv = sender as DataGridView;

                // A double-click on a column header arrives with RowIndex -1, which is reported
                // and then ignored.
                if (e.RowIndex < 0)
                {
                    CKB.DotNet.ZwCAD.CSharpLib.MessageForm.InformationForm.Show("没有正确选中行！");
                    return;
                }
                DataGridViewRow dgvr = dgv.Rows[e.RowIndex];
                // A null value in the path cell makes ToString throw here, and the catch below
                // reports it like any other failure.
                string openDesignFilePath = dgvr.Cells[DWGDesignFilesDataGridViewColumn.DESIGN_FILE_PATH_ENGLISH].Value.ToString();

                CKB.DotNet.ZwCAD.CSharpLib.DwgFile.AcadDwgFile.OpenDwgFile(openDesignFilePath);
            }
            catch(Exception ex)
            {
                // The whole exception text, including its stack trace, is appended to the warning.
                CKB.DotNet.ZwCAD.CSharpLib.MessageForm.WarningForm.Show("打开文档出错！\n" + ex.ToString());
            }
        }
    }
}
