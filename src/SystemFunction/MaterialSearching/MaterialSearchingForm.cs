/*
 * Dialog for looking up materials in three categories and returning the rows the user picks. The
 * category combo box decides which filter boxes are enabled and which search routine the Search
 * button runs, and each routine fills the grid from the entered filters. OK converts the grid's
 * selected rows, according to the current category, into a ZwCAD DataTable exposed through
 * AddingMaterialDataTableCad, then closes with DialogResult.OK. Errors in searching or converting
 * are shown as warnings and keep the form open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MessageForm = CKB.DotNet.ZwCAD.CSharpLib.MessageForm;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.MaterialSearching
{
    /// <summary> 搜索物料窗体 </summary>
    public class MaterialSearchingForm : Form
    {
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private ComboBox comboBox_Category;
        private TextBox textBox_Code;
        private TextBox textBox_Name;
        private TextBox textBox_Desc;
        private TextBox textBox_ExtendCode;
        private TextBox textBox_ExtendDesc;
        private Button button_Search;
        private Button button_Ok;
        private DataGridView dataGridView_Material;

        /// <summary> 选中的物料(确定后), 没有选中时为null </summary>
        public ZwSoft.ZwCAD.DatabaseServices.DataTable AddingMaterialDataTableCad
        {
            get { return mAddingMaterialDataTableCad; }
        }
        /// <summary>
        /// Stays null until OK succeeds, so a caller should read it only after DialogResult.OK.
        /// </summary>
        private ZwSoft.ZwCAD.DatabaseServices.DataTable mAddingMaterialDataTableCad = null;

        private IContainer components = null;

        /// <summary> 搜索物料窗体 </summary>
        public MaterialSearchingForm()
        {
            InitializeComponent();

            // 初始化DataGridView.
            MaterialSearchingDataGridView.IntializeDataGridView(this.dataGridView_Material);

            // 物料类型，搜索，确定事件.
            this.comboBox_Category.SelectedIndexChanged += new EventHandler(comboBox_Category_SelectedIndexChanged);
            this.button_Search.Click += new EventHandler(button_Search_Click);
            this.button_Ok.Click += new EventHandler(button_Ok_Click);
            // Set after the handler is attached, so the first category's filter states are applied
            // at construction; with DropDownList style the Text then matches one of the three
            // items the switch handles.
            this.comboBox_Category.SelectedIndex = 0;
        }

        #region << ======== 窗体事件 ======== >>

        /// <summary> 物料类型: 只开放该类型搜索所用的条件, 清空上次的结果 </summary>
        private void comboBox_Category_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Code is used for 单料 and 套料 only, and the extend fields for 单料 only; disabled boxes
            // keep their text, but each search passes only the fields its category uses.
            string category = this.comboBox_Category.Text;
            this.textBox_Code.Enabled = category != "其他物料";
            this.textBox_ExtendCode.Enabled = category == "单料";
            this.textBox_ExtendDesc.Enabled = category == "单料";
            // Clearing the grid stops OK from converting rows that were found under a different
            // category.
            this.dataGridView_Material.DataSource = null;
        }

        /// <summary> 搜索 </summary>
        private void button_Search_Click(object sender, EventArgs e)
        {
            try
            {
                switch (this.comboBox_Category.Text)
                {
                    case "单料":
                        MaterialSearchingDatabaseBandingToDataGridView.BandingDanLiaoDataTable(this.dataGridView_Material,
                            this.textBox_Code.Text, this.textBox_Name.Text, this.textBox_Desc.Text, this.textBox_ExtendCode.Text, this.textBox_ExtendDesc.Text);
                        break;
                    case "套料":
                        MaterialSearchingDatabaseBandingToDataGridView.BandingTaoLiaoDataTable(this.dataGridView_Material,
                            this.textBox_Code.Text, this.textBox_Name.Text, this.textBox_Desc.Text);
                        break;
                    case "其他物料":
                        MaterialSearchingDatabaseBandingToDataGridView.BandingQiTaWuLiaoDataTable(this.dataGridView_Material,
                            this.textBox_Name.Text, this.textBox_Desc.Text);
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageForm.WarningForm.Show("搜索物料出错！" + "\n" + ex.ToString());
            }
        }

        /// <summary> 确定: 选中的行转换为数据集 </summary>
        private void button_Ok_Click(object sender, EventArgs e)
        {
            try
            {
                // The category text tells the converter which kind of rows the grid holds; a
                // category change clears the grid, so the two always agree.
                mAddingMaterialDataTableCad = MaterialSearchingDataGridViewToAddingDataTable.SelectRowsToDataTableCadAdding(this.comboBox_Category.Text, this.dataGridView_Material);

                // Reached only if conversion did not throw; on an exception the field keeps its
                // earlier value and the form stays open.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageForm.WarningForm.Show("选择物料数据出错！" + "\n" + ex.ToString());
            }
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
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.comboBox_Category = new ComboBox();
            this.textBox_Code = new TextBox();
            this.textBox_Name = new TextBox();
            this.textBox_Desc = new TextBox();
            this.textBox_ExtendCode = new TextBox();
            this.textBox_ExtendDesc = new TextBox();
            this.button_Search = new Button();
            this.button_Ok = new Button();
            this.dataGridView_Material = new DataGridView();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView_Material)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1: 搜索条件, 物料表格, 确定
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.dataGridView_Material, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.button_Ok, 0, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 70F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 45F));
            // 
            // tableLayoutPanel2: 每个条件一列, 标题在上
            // 
            this.tableLayoutPanel2.ColumnCount = 7;
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.AddFilter("物料类型", this.comboBox_Category, "comboBox_Category", 0);
            this.AddFilter("物料代码", this.textBox_Code, "textBox_Code", 1);
            this.AddFilter("物料名称", this.textBox_Name, "textBox_Name", 2);
            this.AddFilter("物料描述", this.textBox_Desc, "textBox_Desc", 3);
            this.AddFilter("物料扩展代码", this.textBox_ExtendCode, "textBox_ExtendCode", 4);
            this.AddFilter("物料扩展描述", this.textBox_ExtendDesc, "textBox_ExtendDesc", 5);
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.tableLayoutPanel2.Controls.Add(this.button_Search, 6, 1);
            this.comboBox_Category.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_Category.Items.AddRange(new object[] { "单料", "套料", "其他物料" });
            // 
            // dataGridView_Material
            // 
            this.dataGridView_Material.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_Material.Dock = DockStyle.Fill;
            this.dataGridView_Material.Name = "dataGridView_Material";
            // 
            // button_Search
            // 
            this.button_Search.Dock = DockStyle.Fill;
            this.button_Search.Name = "button_Search";
            this.button_Search.Text = "搜索";
            this.button_Search.UseVisualStyleBackColor = true;
            // 
            // button_Ok
            // 
            this.button_Ok.Anchor = AnchorStyles.Right;
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.Size = new Size(120, 35);
            this.button_Ok.Text = "确定";
            this.button_Ok.UseVisualStyleBackColor = true;
            // 
            // MaterialSearchingForm
            // 
            this.AcceptButton = this.button_Search;
            this.ClientSize = new Size(1200, 700);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "MaterialSearchingForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "搜索物料";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridView_Material)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary> 一个搜索条件: 标题在上, 输入在下 </summary>
        private void AddFilter(string title, Control input, string name, int column)
        {
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.Text = title;
            label.TextAlign = ContentAlignment.MiddleLeft;
            input.Dock = DockStyle.Fill;
            input.Name = name;
            // Each call adds one percent column of a sixth of the width, so the six filters share
            // the space equally; the search button's fixed 120-pixel column is added after them as
            // the seventh.
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F / 6));
            this.tableLayoutPanel2.Controls.Add(label, column, 0);
            this.tableLayoutPanel2.Controls.Add(input, column, 1);
        }

        #endregion << ======== 窗体设计 ======== >>
    }
}
