/*
 * Dialog that shows one summary-sheet block reference as rows in a grid, lets the user copy,
 * paste, insert and delete rows, and writes the rows back. It holds the caller's transaction and
 * the block reference id. Load fills the grid through that transaction, and OK writes the grid
 * back through the same transaction and then closes with DialogResult.OK. Every grid action goes
 * through OperateSummaryTable, so an exception shows a warning and leaves the form open. The form
 * never commits; the caller decides from the dialog result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZwSoft.ZwCAD.DatabaseServices;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.EditSummaryTable
{
    /// <summary> 编辑材料清册窗体 </summary>
    public class EditSummaryTableForm : Form
    {
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel_Buttons;
        private DataGridView dataGridView_SummaryTable;
        private Button button_CopyRow;
        private Button button_PasteRow;
        private Button button_InsertRow;
        private Button button_DeleteRow;
        private Button button_Ok;

        /// <summary>
        /// Owned by the caller: the form reads and writes through it but neither commits nor
        /// disposes it.
        /// </summary>
        private readonly Transaction mTransaction;
        private readonly ObjectId mSummaryTableBlockReferenceId;

        private IContainer components = null;

        /// <summary> 编辑材料清册窗体：在这个事务中读写这个材料清册块参照 </summary>
        public EditSummaryTableForm(Transaction trans, ObjectId summaryTableBlockReferenceId)
        {
            // Controls must exist before the grid is set up and the buttons are wired below.
            InitializeComponent();

            mTransaction = trans;
            mSummaryTableBlockReferenceId = summaryTableBlockReferenceId;

            // 初始化DataGridView.
            EditSummaryTableDataGridView.IntializeDataGridView(this.dataGridView_SummaryTable);

            this.button_CopyRow.Click += (sender, e) => this.OperateSummaryTable(EditSummaryTableOperate.CopyCurrentRowToClipBoard);
            this.button_PasteRow.Click += (sender, e) => this.OperateSummaryTable(EditSummaryTableOperate.PasteClipBoardDataToCurrentRow);
            this.button_InsertRow.Click += (sender, e) => this.OperateSummaryTable(EditSummaryTableOperate.InsertRow);
            this.button_DeleteRow.Click += (sender, e) => this.OperateSummaryTable(EditSummaryTableOperate.DeleteRow);
            // If writing the grid back throws, the two lines after it are skipped, so the dialog
            // stays open without an OK result and the caller does not commit.
            this.button_Ok.Click += (sender, e) => this.OperateSummaryTable(dgv =>
            {
                EditSummaryTable.DataGridViewToSummaryTableReference(dgv, mSummaryTableBlockReferenceId, mTransaction);
                this.DialogResult = DialogResult.OK;
                this.Close();
            });
        }

        #region << ======== 窗体事件 ======== >>

        /// <summary> 窗体加载：材料清册块参照的数据 </summary>
        private void EditSummaryTableForm_Load(object sender, EventArgs e)
        {
            // Runs on Load, after the constructor has set up the grid columns; a read error is
            // shown as a warning and the form still opens.
            this.OperateSummaryTable(dgv => EditSummaryTable.SummaryTableReferenceToDataGridView(mTransaction, mSummaryTableBlockReferenceId, dgv));
        }

        /// <summary> 对表格执行一步操作，出错时提示 </summary>
        private void OperateSummaryTable(Action<DataGridView> operate)
        {
            // Passing null as the error text makes the warning show only the exception message.
            OrderFormHelper.Operate(null, () => operate(this.dataGridView_SummaryTable));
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
            this.tableLayoutPanel_Buttons = new TableLayoutPanel();
            this.dataGridView_SummaryTable = new DataGridView();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel_Buttons.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView_SummaryTable)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1: 表格, 按钮
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.dataGridView_SummaryTable, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel_Buttons, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
            // 
            // dataGridView_SummaryTable
            // 
            this.dataGridView_SummaryTable.Dock = DockStyle.Fill;
            this.dataGridView_SummaryTable.Name = "dataGridView_SummaryTable";
            // 
            // tableLayoutPanel_Buttons: 复制, 粘贴, 插入, 删除, 确定
            // 
            this.tableLayoutPanel_Buttons.ColumnCount = 5;
            for (int i = 0; i < 5; i++)
            {
                this.tableLayoutPanel_Buttons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            }
            this.tableLayoutPanel_Buttons.Dock = DockStyle.Fill;
            this.tableLayoutPanel_Buttons.Name = "tableLayoutPanel_Buttons";
            this.tableLayoutPanel_Buttons.RowCount = 1;
            this.button_CopyRow = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_CopyRow", "复制行", 0);
            this.button_PasteRow = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_PasteRow", "粘贴行", 1);
            this.button_InsertRow = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_InsertRow", "插入行", 2);
            this.button_DeleteRow = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_DeleteRow", "删除行", 3);
            this.button_Ok = TableLayoutPanelControls.AddButton(this.tableLayoutPanel_Buttons, "button_Ok", "确定", 4);
            // 
            // EditSummaryTableForm
            // 
            this.ClientSize = new Size(1200, 800);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "EditSummaryTableForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "编辑材料清册";
            this.Load += new EventHandler(this.EditSummaryTableForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel_Buttons.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridView_SummaryTable)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion << ======== 窗体设计 ======== >>
    }
}
