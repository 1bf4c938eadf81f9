/*
 * Code side of the drawing-list dialog: it exposes the 13 header text boxes as string properties
 * and wires nine buttons to operations on the drawing-list grid. On Load, it fills the file-list
 * grid and then the drawing-list grid, giving the second loader the form itself as well. Generate
 * copies the file list into the drawing list and switches to that tab. Output hands both the form
 * and the grid to DrawingListFormToBlockReference. Every button goes through OperateDrawingList,
 * so each one targets the drawing-list grid and reports errors through OrderFormHelper.Operate.
 */
using System;
using System.Windows.Forms;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList.FormLoadManager;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList.WorkingDataGridView;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList
{
    /// <summary> 图纸目录窗体 </summary>
    public partial class DrawingListForm : Form
    {
        #region << ======== 表头 ======== >>

        /// <summary> 图纸目录 </summary>
        public string TuZhiMuLu { get { return this.textBox_TuZhiMuLu.Text; } set { this.textBox_TuZhiMuLu.Text = value; } }
        /// <summary> ?部分 </summary>
        public string _BuFen { get { return this.textBox_BuFen.Text; } set { this.textBox_BuFen.Text = value; } }
        /// <summary> 第?卷 </summary>
        public string Di_Juan { get { return this.textBox_DiJuan.Text; } set { this.textBox_DiJuan.Text = value; } }
        /// <summary> 第?册 </summary>
        public string Di_Ce { get { return this.textBox_DiCe.Text; } set { this.textBox_DiCe.Text = value; } }
        /// <summary> 卷册名称1 </summary>
        public string JuanCeMingCheng1 { get { return this.textBox_JuanCeMingCheng1.Text; } set { this.textBox_JuanCeMingCheng1.Text = value; } }
        /// <summary> 卷册名称2 </summary>
        public string JuanCeMingCheng2 { get { return this.textBox_JuanCeMingCheng2.Text; } set { this.textBox_JuanCeMingCheng2.Text = value; } }
        /// <summary> 卷册索引号 </summary>
        public string JuanCeSuYinHao { get { return this.textBox_JuanCeSuYinHao.Text; } set { this.textBox_JuanCeSuYinHao.Text = value; } }
        /// <summary> 图纸?张?本 </summary>
        public string TuZhi_Zhang_Ben { get { return this.textBox_TuZhiZhangBen.Text; } set { this.textBox_TuZhiZhangBen.Text = value; } }
        /// <summary> 说明?本 </summary>
        public string ShuoMing_Ben { get { return this.textBox_ShuoMingBen.Text; } set { this.textBox_ShuoMingBen.Text = value; } }
        /// <summary> 清册?本 </summary>
        public string QingCe_Ben { get { return this.textBox_QingCeBen.Text; } set { this.textBox_QingCeBen.Text = value; } }
        /// <summary> 年 </summary>
        public string Nian { get { return this.textBox_Nian.Text; } set { this.textBox_Nian.Text = value; } }
        /// <summary> 月 </summary>
        public string Yue { get { return this.textBox_Yue.Text; } set { this.textBox_Yue.Text = value; } }
        /// <summary> 日 </summary>
        public string Ri { get { return this.textBox_Ri.Text; } set { this.textBox_Ri.Text = value; } }

        #endregion << ======== 表头 ======== >>

        /// <summary> 图纸目录窗体 </summary>
        public DrawingListForm()
        {
            // Must run first, because the grids and buttons used below are created here.
            InitializeComponent();

            // 初始化文件列表与图纸目录表格.
            DwgDesignFilesDataGridView.IntializeDataGridView(this.dataGridView_FileList);
            // Both grids get their columns before Load runs, because Load and Generate write rows
            // into them.
            DrawingListDataGridView.IntializeDataGridView(this.dataGridView_DrawingList);

            this.Load += new EventHandler(DrawingListForm_Load);
            // Generate reads the file-list grid and writes into the drawing-list grid. It then
            // selects the drawing-list tab so the result is visible.
            this.button_Generate.Click += (sender, e) => this.OperateDrawingList(dgv =>
            {
                DrawingListGenerate.LoadDesignFilesToDrawingListData(this.dataGridView_FileList, dgv);
                this.tabControl_DrawingList.SelectedTab = this.tabPage_DrawingList;
            });
            // Each row helper is passed as a method group that takes the grid, so
            // OperateDrawingList supplies the same drawing-list grid to every one of them.
            this.button_AppendRow.Click += (sender, e) => this.OperateDrawingList(DrawingListOperateHelper.AppendRow);
            this.button_InsertRow.Click += (sender, e) => this.OperateDrawingList(DrawingListOperateHelper.InsertRow);
            this.button_RemoveRow.Click += (sender, e) => this.OperateDrawingList(DrawingListOperateHelper.RemoveRow);
            this.button_CopyRow.Click += (sender, e) => this.OperateDrawingList(DrawingListOperateHelper.CopyRowToClipBoard);
            this.button_PasteRow.Click += (sender, e) => this.OperateDrawingList(DrawingListOperateHelper.PasteClipBoardToRow);
            // Edit and lock are separate buttons, each handing the grid to its own helper.
            this.button_EditTable.Click += (sender, e) => this.OperateDrawingList(DrawingListOperateHelper.EditTable);
            this.button_UnEditTable.Click += (sender, e) => this.OperateDrawingList(DrawingListOperateHelper.UnEditTable);
            // Output also gets the form, so the header values can be read through the public
            // properties above.
            this.button_OutPut.Click += (sender, e) => this.OperateDrawingList(dgv => DrawingListFormToBlockReference.StartOutPut(this, dgv));
        }

        /// <summary> 窗体加载：订单的设计文件列表，以及当前图纸中已有的图纸目录 </summary>
        private void DrawingListForm_Load(object sender, EventArgs e)
        {
            // Both loads share one error message, so a failure in either one is reported the same
            // way.
            OrderFormHelper.Operate("加载数据出错!", () =>
            {
                DrawingListFormLoad.StatrtLoadFileList(this.dataGridView_FileList);
                // This loader receives the form as well as the grid, giving it access to the
                // header properties.
                DrawingListFormLoad.StartLoadDocumentDrawingListData(this.dataGridView_DrawingList, this);
            });
        }

        /// <summary> 对图纸目录表格执行一步操作，出错时提示 </summary>
        private void OperateDrawingList(Action<DataGridView> operate)
        {
            // Passes null as the message, unlike the load, which passes its own text.
            OrderFormHelper.Operate(null, () => operate(this.dataGridView_DrawingList));
        }

        /// <summary>
        /// 在表头第 column 组、第 row 行添加标签与文本框
        /// </summary>
        private TextBox AddHeaderTextBox(string name, string labelText, int column, int row)
        {
            // Each group is a label plus a text box, so the header's ten columns hold five groups
            // per row and three rows hold thirteen fields.
            return TableLayoutPanelControls.AddLabeledTextBox(this.tableLayoutPanel_Header, name, labelText, column, row);
        }

        /// <summary>
        /// 在按钮栏第 column 列添加按钮
        /// </summary>
        private Button AddButton(string name, string text, int column)
        {
            // The button bar has nine equal columns of 11.1%, one per button, indexed 0 to 8.
            return TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, name, text, column);
        }
    }
}
