/*
 * Sets up a read-only DataGridView that lists drawing files in four text columns
 * (my_DesignFileName, my_DesignFileCreateTime, my_DesignFileLastWriteTime, my_DesignFilePath) and
 * opens a row's file when the row is double-clicked. IntializeDataGridView is the only public
 * entry: it styles the grid, adds the columns and attaches two handlers. One handler paints
 * 1-based row numbers into the row headers, and the other reads the path cell of the clicked row
 * and opens that file in the CAD application. Each call adds the columns and attaches both
 * handlers again, so it should run once per grid.
 */
using System;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using System.Windows.Forms;
using System.Drawing;
using CKB.DotNet.ZwCAD.CSharpLib.CadEntity;
using CKB.DotNet.ZwCAD.CSharpLib.MessageForm;
using CKB.DotNet.ZwCAD.CSharpLib.DwgFile;
using CKB.DotNet.ZwCAD.CSharpLib.Block;
using CKB.DotNet.ZwCAD.CSharpLib.Extention;
using CKB.DotNet.ZwCAD.CSharpLib.Symbol;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList.WorkingDataGridView
{
    public class DwgDesignFilesDataGridView
    {
        public static void IntializeDataGridView(DataGridView dgv)
        {
            SetDataGridViewStyle(dgv);

            AddColumnsToDataGridView(dgv);

            BandingDataGridViewEvent(dgv);
        }

        #region DataGridView Setting
        private static void SetDataGridViewStyle(DataGridView dgv)
        {
            //设置整个表的背景色
            dgv.BackgroundColor = SystemColors.HighlightText;

            //设置禁用列标题的可视化效果
            dgv.EnableHeadersVisualStyles = false;

            //设置列标题的颜色与文字
            dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(186, 214, 233);
            dgv.ColumnHeadersDefaultCellStyle.ForeColor = Color.FromArgb(22, 70, 109);
            dgv.ColumnHeadersDefaultCellStyle.Font = new Font("宋体", 10, FontStyle.Bold);

            //设置列标题的高度
            dgv.ColumnHeadersHeightSizeMode =
                System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            // This height holds because the size mode above is EnableResizing. Under AutoSize the
            // header height would be computed and this value ignored.
            dgv.ColumnHeadersHeight = 35;

            //设置自动沾满控件宽度
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // With row auto-sizing off, every row keeps the 35-pixel template height set below.
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;

            //设置行的高度
            dgv.RowTemplate.Height = 35;
            dgv.RowTemplate.MinimumHeight = 35;
            dgv.RowHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);
            dgv.RowsDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);

            //选中区域属性设置
            dgv.MultiSelect = false;
            // FullRowSelect together with MultiSelect off means at most one whole row is selected
            // at a time.
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // Rows come and go only through code, because users can neither add nor delete them
            // from the grid.
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;

            //设置为不可编辑
            dgv.ReadOnly = true;
        }

        private static void AddColumnsToDataGridView(DataGridView dgv)
        {
            DataGridViewTextBoxColumn my_DesignFileName = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn my_CreateTime= new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn my_LastWriteTime = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn my_DesignFilePath = new DataGridViewTextBoxColumn();

            // The four columns share one template instance. The grid clones the template for each
            // new cell, so rows do not end up sharing cells.
            DataGridViewTextBoxCell my_DtCell = new DataGridViewTextBoxCell();
            my_DesignFileName.CellTemplate = my_DtCell;
            my_CreateTime.CellTemplate = my_DtCell;
            my_LastWriteTime.CellTemplate = my_DtCell;
            my_DesignFilePath.CellTemplate = my_DtCell;

            my_DesignFileName.HeaderText = "文件名称";
            my_CreateTime.HeaderText = "创建时间";
            my_LastWriteTime.HeaderText = "更改时间";
            my_DesignFilePath.HeaderText = "文件路径";

            // Code reads cells by these names, and the double-click handler looks up the path
            // through "my_DesignFilePath", so whatever fills the rows must use the same names.
            my_DesignFileName.Name = "my_DesignFileName";
            my_CreateTime.Name = "my_DesignFileCreateTime";
            my_LastWriteTime.Name = "my_DesignFileLastWriteTime";
            my_DesignFilePath.Name = "my_DesignFilePath";

            dgv.Columns.Add(my_DesignFileName);
            dgv.Columns.Add(my_CreateTime);
            dgv.Columns.Add(my_LastWriteTime);
            dgv.Columns.Add(my_DesignFilePath);
        }

        private static void BandingDataGridViewEvent(DataGridView dgv)
        {
            dgv.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dgv_RowPostPaint);
            dgv.CellDoubleClick += new DataGridViewCellEventHandler(dgv_CellDoubleClick);
        }

        private static void dgv_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            DataGridView my_dgv = sender as DataGridView;
            // The text box is the row header minus 4 pixels on its right edge. The number is drawn
            // right-aligned and vertically centred, so row index 0 shows "1".
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X,
                e.RowBounds.Location.Y,
                my_dgv.RowHeadersWidth - 4,
                e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(),
                my_dgv.RowHeadersDefaultCellStyle.Font,
                rectangle,
                my_dgv.RowHeadersDefaultCellStyle.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }

        private static void dgv_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                DataGridView dgv = sender as DataGridView;

                // A double-click on the column header reports RowIndex -1 and only shows a
                // message.
                if (e.RowIndex < 0)
                {
                    InformationForm.Show("没有正确选中行！");
                    return;
                }
                DataGridViewRow dgvRow = dgv.Rows[e.RowIndex];
                // A null path cell throws here, and that error, like any failure from OpenDwgFile,
                // ends in the warning message below instead of propagating.
                string dwgFilePath = dgvRow.Cells["my_DesignFilePath"].Value.ToString();

                AcadDwgFile.OpenDwgFile(dwgFilePath);
            }
            catch(Exception ex)
            {
                WarningForm.Show("打开文档出错!" + ex.Message);
            }
        }
        #endregion
    }
}
