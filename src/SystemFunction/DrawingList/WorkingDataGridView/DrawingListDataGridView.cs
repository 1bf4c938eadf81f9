/*
 * Prepares an empty DataGridView as the drawing list. IntializeDataGridView applies look and
 * selection rules, adds four named text columns, then hooks row-number painting and data-error
 * handling. The column names set here are the keys that DrawingListOperateHelper and RowComparer
 * use to look up cells, so renaming one breaks those lookups. Columns start read-only and do not
 * sort on a header click; EditTable unlocks them.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList.WorkingDataGridView
{
    class DrawingListDataGridView
    {
        /// <summary>
        /// 图册列表表格前置加载方法
        /// </summary>
        /// <param name="dgv">要操作的表格对象</param>
        public static void IntializeDataGridView(DataGridView dgv)
        {
            // Style is applied before the columns are added, so Fill sizing and the row template
            // already hold when columns and later rows arrive.
            SetDataGridViewStyle(dgv);
            AddColumnsToDataGridView(dgv);
            BandingDataGridViewEvent(dgv);
        }

        /// <summary>
        /// 图册表格控件风格
        /// </summary>
        private static void SetDataGridViewStyle(DataGridView dgv)
        {
            //总体样式
            dgv.BackgroundColor = SystemColors.HighlightText;

            //列表头样式高度等
            dgv.EnableHeadersVisualStyles = false;
            dgv.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(186, 214, 233);
            dgv.ColumnHeadersDefaultCellStyle.ForeColor = Color.FromArgb(22, 70, 109);
            dgv.ColumnHeadersDefaultCellStyle.Font = new Font("宋体", 10F, FontStyle.Bold);
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            dgv.ColumnHeadersHeight = 35;
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;//所有列等宽

            //行
            dgv.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            // Height 35 goes into RowTemplate, which later rows are built from; rows already
            // present keep their height.
            dgv.RowTemplate.Height = 35;
            dgv.RowTemplate.MinimumHeight = 35;
            dgv.RowHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);
            dgv.RowsDefaultCellStyle.SelectionBackColor = Color.FromArgb(112, 112, 112);

            //功能
            dgv.MultiSelect = false;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // Users cannot add or delete rows directly; code such as AppendRow and RemoveRow does
            // that. Grid-level ReadOnly stays false, so column ReadOnly decides editing.
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.ReadOnly = false;
        }

        /// <summary>
        /// 在表格dgv上，添加[图号]、[图名]、[张数]、[版本号]四个DataGridViewTextBoxColumn列。
        /// </summary>
        /// <param name="dgv">DataGridView</param>
        private static void AddColumnsToDataGridView(DataGridView dgv)
        {
            DataGridViewTextBoxColumn TuHao = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn TuMing = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn ZhangShu = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn BanBenHao = new DataGridViewTextBoxColumn();
            // One cell instance is the template for all four columns; the grid copies templates
            // when it creates cells.
            DataGridViewTextBoxCell textBoxCell = new DataGridViewTextBoxCell();

            TuHao.CellTemplate = textBoxCell;
            TuMing.CellTemplate = textBoxCell;
            ZhangShu.CellTemplate = textBoxCell;
            BanBenHao.CellTemplate = textBoxCell;

            TuHao.HeaderText = "图号";
            TuMing.HeaderText = "图名";
            ZhangShu.HeaderText = "张数";
            BanBenHao.HeaderText = "版本号";

            TuHao.Name = "my_drawinglist_tuhao";
            TuMing.Name = "my_drawinglist_tuming";
            ZhangShu.Name = "my_drawinglist_zhangshu";
            BanBenHao.Name = "my_drawinglist_banbenhao";

            TuHao.ValueType = typeof(string);
            TuMing.ValueType = typeof(string);
            // ZhangShu holds ints, so typed text that fails to convert raises the DataError event
            // handled below.
            ZhangShu.ValueType = typeof(int);
            BanBenHao.ValueType = typeof(string);

            TuHao.ReadOnly = true;
            TuMing.ReadOnly = true;
            ZhangShu.ReadOnly = true;
            BanBenHao.ReadOnly = true;

            // Programmatic mode stops a header click from sorting; rows are reordered only when
            // code calls Sort.
            TuHao.SortMode = DataGridViewColumnSortMode.Programmatic;
            TuMing.SortMode = DataGridViewColumnSortMode.Programmatic;
            ZhangShu.SortMode = DataGridViewColumnSortMode.Programmatic;
            BanBenHao.SortMode = DataGridViewColumnSortMode.Programmatic;

            //绑定到DataGridView控件上
            dgv.Columns.Add(TuHao);
            dgv.Columns.Add(TuMing);
            dgv.Columns.Add(ZhangShu);
            dgv.Columns.Add(BanBenHao);
        }

        /// <summary>
        /// 图册在DataGridView中的事件绑定
        /// </summary>
        /// <param name="dgv"></param>
        private static void BandingDataGridViewEvent(DataGridView dgv)
        {
            dgv.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dgv_RowPostPaint);
            dgv.DataError += new DataGridViewDataErrorEventHandler(dgv_DataError);
        }

        #region 事件
        /// <summary>
        /// 表格绑定row头事件
        /// </summary>
        private static void dgv_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            DataGridView gridView = sender as DataGridView;
            // The number is drawn inside the row header, 4 pixels narrower than it, right-aligned
            // and vertically centred. RowIndex is 0-based, so the first row shows 1.
            Rectangle rectangle = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, gridView.RowHeadersWidth - 4, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), gridView.RowHeadersDefaultCellStyle.Font, rectangle, gridView.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }

        /// <summary>
        /// 表格绑定DataError事件
        /// </summary>
        private static void dgv_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Handling DataError shows only the exception message in place of the grid's default
            // error dialog.
            MessageBox.Show(e.Exception.Message, "ZwCAD信息");
        }
        #endregion
    }
}
