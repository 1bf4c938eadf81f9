/*
 * Main materials summary-sheet dialog, with a header of four order fields, a grid of sheet rows
 * and nine buttons. On Load the header is filled from the active drawing's task folder. The
 * buttons rebuild the grid from the drawing or from the database queried with header values, add
 * rows through the material search dialog, insert or delete rows at the current row, or hand the
 * grid to output and upload routines. Every button action runs through OperateSummaryTable, so a
 * thrown exception becomes a warning and the form stays open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MessageForm = CKB.DotNet.ZwCAD.CSharpLib.MessageForm;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.MaterialSearching;
using Application = ZwSoft.ZwCAD.ApplicationServices.Application;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.SummaryMaterialTable
{
    /// <summary> 材料清册窗体 </summary>
    public class SummaryMaterialTableForm : Form
    {
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel_Header;
        private TableLayoutPanel tableLayoutPanel_Buttons;
        private TextBox textBox_DanJuBianHao;
        private TextBox textBox_XiangMuBianHao;
        private TextBox textBox_XiangMuZhangHao;
        private TextBox textBox_XiangMuMingCheng;
        private DataGridView dataGridView_SummaryTable;
        private Button button_LoadDwg;
        private Button button_LoadDatabase;
        private Button button_AppendMaterial;
        private Button button_InsertMaterial;
        private Button button_InsertMajorRow;
        private Button button_InsertAssistantRow;
        private Button button_DeleteRow;
        private Button button_OutPut;
        private Button button_Upload;

        private IContainer components = null;

        /// <summary> 材料清册窗体 </summary>
        public SummaryMaterialTableForm()
        {
            InitializeComponent();

            // 初始化DataGridView.
            MaterialSummaryDataGridView.IntializeDataGridView(this.dataGridView_SummaryTable);

            this.button_LoadDwg.Click += (sender, e) => this.OperateSummaryTable(dgv =>
            {
                // Both load buttons clear the grid first, so loading replaces the rows instead of
                // appending; clearing does not delete anything from the database.
                dgv.Rows.Clear();
                SummaryMaterialLoad.DwgDatabaseMaterialToSummaryDataGridView(Application.DocumentManager.MdiActiveDocument.Database, dgv);
            });
            this.button_LoadDatabase.Click += (sender, e) => this.OperateSummaryTable(dgv =>
            {
                dgv.Rows.Clear();
                // The query is built from three header boxes: document number, project number and
                // project name.
                SummaryMaterialLoad.DatabaseMaterialToSummaryDataGridView(MaterialSummaryDatabaseSearch.FromDatabase(
                    this.textBox_DanJuBianHao.Text, this.textBox_XiangMuBianHao.Text, this.textBox_XiangMuMingCheng.Text), dgv);
            });
            // Append and insert share AddSearchedMaterial and differ only in where the returned
            // rows go: at the end, or at a position given by the current row index.
            this.button_AppendMaterial.Click += (sender, e) => this.OperateSummaryTable(dgv => this.AddSearchedMaterial(dtCadAdding =>
                MaterialDatabaseSearch.AppendToSummaryDataGridView(dtCadAdding, dgv)));
            this.button_InsertMaterial.Click += (sender, e) => this.OperateSummaryTable(dgv => this.AddSearchedMaterial(dtCadAdding =>
                MaterialDatabaseSearch.InsertDownToSummaryDataGridView(dtCadAdding, dgv, CurrentRowIndex(dgv))));
            // With no current row CurrentRowIndex gives -1, which the insert routines receive
            // unchanged.
            this.button_InsertMajorRow.Click += (sender, e) => this.OperateSummaryTable(dgv =>
                SummaryMaterialTableRow.InsertMajorRowFromNative(CurrentRowIndex(dgv), dgv));
            this.button_InsertAssistantRow.Click += (sender, e) => this.OperateSummaryTable(dgv =>
                SummaryMaterialTableRow.InsertAssistantRowFromNative(CurrentRowIndex(dgv), dgv));
            this.button_DeleteRow.Click += (sender, e) => this.OperateSummaryTable(DeleteCurrentRow);
            this.button_OutPut.Click += (sender, e) => this.OperateSummaryTable(SummaryMaterialTableFormToBlockReference.StartOutPut);
            this.button_Upload.Click += (sender, e) => this.OperateSummaryTable(this.Upload);
        }

        #region << ======== 窗体事件 ======== >>

        /// <summary> 窗体加载：单据信息取自当前图纸所在的订单文件夹 </summary>
        private void SummaryMaterialTableForm_Load(object sender, EventArgs e)
        {
            // Errors here are prefixed with the load error text, and the form still opens.
            OrderFormHelper.Operate("加载数据出错!", () =>
                OrderFormHelper.FillFromActiveDrawing(this.textBox_DanJuBianHao, this.textBox_XiangMuBianHao, this.textBox_XiangMuZhangHao, this.textBox_XiangMuMingCheng));
        }

        /// <summary> 对材料清册表格执行一步操作，出错时提示 </summary>
        private void OperateSummaryTable(Action<DataGridView> operate)
        {
            OrderFormHelper.Operate(null, () => operate(this.dataGridView_SummaryTable));
        }

        /// <summary> 当前行的序号，没有当前行时为-1(加在最前) </summary>
        private static int CurrentRowIndex(DataGridView dgv)
        {
            return dgv.CurrentRow == null ? -1 : dgv.CurrentRow.Index;
        }

        /// <summary> 搜索物料，不重复时加入清册 </summary>
        private void AddSearchedMaterial(Action<ZwSoft.ZwCAD.DatabaseServices.DataTable> add)
        {
            using (MaterialSearchingForm materialSearchingForm = new MaterialSearchingForm())
            {
                if (Application.ShowModalDialog(IntPtr.Zero, materialSearchingForm, false) != DialogResult.OK)
                {
                    return;
                }
                // When the duplicate check reports a repeat, the whole returned table is rejected
                // and nothing is added.
                if (MaterialDatabaseSearch.HasRepetedMaterialInDataGridView(materialSearchingForm.AddingMaterialDataTableCad, this.dataGridView_SummaryTable))
                {
                    MessageForm.InformationForm.Show("不能添加重复的物料，请重新添加！");
                    return;
                }
                // The table is read only after the dialog closed with OK, when the search form has
                // set it; the search form is disposed after add returns.
                add(materialSearchingForm.AddingMaterialDataTableCad);
            }
        }

        /// <summary> 删除当前行，也从数据库中删除 </summary>
        private static void DeleteCurrentRow(DataGridView dgv)
        {
            DataGridViewRow row = dgv.CurrentRow;
            if (row == null)
            {
                return;
            }
            // The database row is deleted first, keyed by the my_m_row_guid cell; a negative
            // result throws, so the grid row stays and the warning is shown.
            if (MaterialDatabaseManage.DeleteMaterialRowFromDatabase(Convert.ToString(row.Cells["my_m_row_guid"].Value)) < 0)
            {
                throw new Exception("从数据库删除物料出错！");
            }
            // Reached only when the database delete returned zero or more.
            dgv.Rows.Remove(row);
        }

        /// <summary> 材料清册上传到数据库 </summary>
        private void Upload(DataGridView dgv)
        {
            OutputSummaryMaterialTableDatabase outputDatabase = new OutputSummaryMaterialTableDatabase();
            outputDatabase.DanJuBianHao = this.textBox_DanJuBianHao.Text;
            outputDatabase.XiangMuBianHao = this.textBox_XiangMuBianHao.Text;
            outputDatabase.XiangMuZhangHao = this.textBox_XiangMuZhangHao.Text;
            outputDatabase.XiangMuMingCheng = this.textBox_XiangMuMingCheng.Text;
            outputDatabase.SrcDataGridView = dgv;
            // The four header values travel with the grid; a false return becomes an exception, so
            // OperateSummaryTable shows the failure and the success message is skipped.
            if (!outputDatabase.AppendToDatabase())
            {
                throw new Exception("材料汇总表数据入库出错!");
            }
            MessageForm.InformationForm.Show("材料汇总表数据入库成功!");
        }

        #endregion << ======== 窗体事件 ======== >>

        #region << ======== 窗体设计 ======== >>

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tableLayoutPanel_Header = new TableLayoutPanel();
            this.tableLayoutPanel_Buttons = new TableLayoutPanel();
            this.dataGridView_SummaryTable = new DataGridView();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel_Header.SuspendLayout();
            this.tableLayoutPanel_Buttons.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView_SummaryTable)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1: 单据信息, 材料清册表格, 按钮
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel_Header, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.dataGridView_SummaryTable, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel_Buttons, 0, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            // 
            // tableLayoutPanel_Header: 四组标签与文本框
            // 
            OrderFormHelper.AddOrderTextBoxes(this.tableLayoutPanel_Header, 0,
                out this.textBox_DanJuBianHao, out this.textBox_XiangMuBianHao, out this.textBox_XiangMuZhangHao, out this.textBox_XiangMuMingCheng);
            // 
            // dataGridView_SummaryTable
            // 
            this.dataGridView_SummaryTable.Dock = DockStyle.Fill;
            this.dataGridView_SummaryTable.Name = "dataGridView_SummaryTable";
            // 
            // tableLayoutPanel_Buttons: 统计、加载、行编辑、输出与上传按钮
            // 
            this.tableLayoutPanel_Buttons.ColumnCount = 9;
            for (int i = 0; i < 9; i++)
            {
                this.tableLayoutPanel_Buttons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F / 9));
            }
            this.tableLayoutPanel_Buttons.Dock = DockStyle.Fill;
            this.tableLayoutPanel_Buttons.Name = "tableLayoutPanel_Buttons";
            this.tableLayoutPanel_Buttons.RowCount = 1;
            this.button_LoadDwg = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_LoadDwg", "统计材料", 0);
            this.button_LoadDatabase = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_LoadDatabase", "加载清册", 1);
            this.button_AppendMaterial = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_AppendMaterial", "追加物料", 2);
            this.button_InsertMaterial = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_InsertMaterial", "插入物料", 3);
            this.button_InsertMajorRow = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_InsertMajorRow", "插入主料", 4);
            this.button_InsertAssistantRow = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_InsertAssistantRow", "插入辅料", 5);
            this.button_DeleteRow = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_DeleteRow", "删除行", 6);
            this.button_OutPut = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_OutPut", "输出清册", 7);
            this.button_Upload = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_Upload", "上传清册", 8);
            // 
            // SummaryMaterialTableForm
            // 
            this.ClientSize = new Size(1400, 800);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SummaryMaterialTableForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "材料清册";
            this.Load += new EventHandler(this.SummaryMaterialTableForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel_Header.ResumeLayout(false);
            this.tableLayoutPanel_Buttons.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridView_SummaryTable)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion << ======== 窗体设计 ======== >>
    }
}
