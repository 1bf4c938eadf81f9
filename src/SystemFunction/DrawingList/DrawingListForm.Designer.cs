namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList
{
    public partial class DrawingListForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl_DrawingList = new System.Windows.Forms.TabControl();
            this.tabPage_FileList = new System.Windows.Forms.TabPage();
            this.dataGridView_FileList = new System.Windows.Forms.DataGridView();
            this.tabPage_DrawingList = new System.Windows.Forms.TabPage();
            this.dataGridView_DrawingList = new System.Windows.Forms.DataGridView();
            this.tableLayoutPanel_Header = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel_Buttons = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel_Header.SuspendLayout();
            this.tableLayoutPanel_Buttons.SuspendLayout();
            this.tabControl_DrawingList.SuspendLayout();
            this.tabPage_FileList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_FileList)).BeginInit();
            this.tabPage_DrawingList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_DrawingList)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl_DrawingList
            // 
            this.tabControl_DrawingList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl_DrawingList.Controls.Add(this.tabPage_FileList);
            this.tabControl_DrawingList.Controls.Add(this.tabPage_DrawingList);
            this.tabControl_DrawingList.Location = new System.Drawing.Point(64, 130);
            this.tabControl_DrawingList.Margin = new System.Windows.Forms.Padding(4);
            this.tabControl_DrawingList.Name = "tabControl_DrawingList";
            this.tabControl_DrawingList.SelectedIndex = 0;
            this.tabControl_DrawingList.Size = new System.Drawing.Size(1556, 687);
            this.tabControl_DrawingList.TabIndex = 82;
            // 
            // tabPage_FileList
            // 
            this.tabPage_FileList.Controls.Add(this.dataGridView_FileList);
            this.tabPage_FileList.Location = new System.Drawing.Point(8, 39);
            this.tabPage_FileList.Margin = new System.Windows.Forms.Padding(4);
            this.tabPage_FileList.Name = "tabPage_FileList";
            this.tabPage_FileList.Padding = new System.Windows.Forms.Padding(4);
            this.tabPage_FileList.Size = new System.Drawing.Size(1540, 640);
            this.tabPage_FileList.TabIndex = 0;
            this.tabPage_FileList.Text = "文件列表";
            this.tabPage_FileList.UseVisualStyleBackColor = true;
            // 
            // dataGridView_FileList
            // 
            this.dataGridView_FileList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_FileList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_FileList.Location = new System.Drawing.Point(4, 4);
            this.dataGridView_FileList.Margin = new System.Windows.Forms.Padding(4);
            this.dataGridView_FileList.Name = "dataGridView_FileList";
            this.dataGridView_FileList.RowTemplate.Height = 37;
            this.dataGridView_FileList.Size = new System.Drawing.Size(1532, 632);
            this.dataGridView_FileList.TabIndex = 0;
            // 
            // tabPage_DrawingList
            // 
            this.tabPage_DrawingList.Controls.Add(this.dataGridView_DrawingList);
            this.tabPage_DrawingList.Location = new System.Drawing.Point(8, 39);
            this.tabPage_DrawingList.Margin = new System.Windows.Forms.Padding(4);
            this.tabPage_DrawingList.Name = "tabPage_DrawingList";
            this.tabPage_DrawingList.Padding = new System.Windows.Forms.Padding(4);
            this.tabPage_DrawingList.Size = new System.Drawing.Size(2369, 618);
            this.tabPage_DrawingList.TabIndex = 1;
            this.tabPage_DrawingList.Text = "图纸目录";
            this.tabPage_DrawingList.UseVisualStyleBackColor = true;
            // 
            // dataGridView_DrawingList
            // 
            this.dataGridView_DrawingList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_DrawingList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_DrawingList.Location = new System.Drawing.Point(4, 4);
            this.dataGridView_DrawingList.Margin = new System.Windows.Forms.Padding(4);
            this.dataGridView_DrawingList.Name = "dataGridView_DrawingList";
            this.dataGridView_DrawingList.RowTemplate.Height = 37;
            this.dataGridView_DrawingList.Size = new System.Drawing.Size(2361, 610);
            this.dataGridView_DrawingList.TabIndex = 1;
            // 
            // tableLayoutPanel_Header: 图纸目录的表头，每行五组标签与文本框
            // 
            this.tableLayoutPanel_Header.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel_Header.ColumnCount = 10;
            for (int i = 0; i < 5; i++)
            {
                this.tableLayoutPanel_Header.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
                this.tableLayoutPanel_Header.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            }
            this.tableLayoutPanel_Header.Location = new System.Drawing.Point(64, 8);
            this.tableLayoutPanel_Header.Name = "tableLayoutPanel_Header";
            this.tableLayoutPanel_Header.RowCount = 3;
            this.tableLayoutPanel_Header.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tableLayoutPanel_Header.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tableLayoutPanel_Header.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 34F));
            this.tableLayoutPanel_Header.Size = new System.Drawing.Size(1556, 118);
            this.tableLayoutPanel_Header.TabIndex = 81;
            this.textBox_TuZhiMuLu = this.AddHeaderTextBox("textBox_TuZhiMuLu", "图纸目录", 0, 0);
            this.textBox_BuFen = this.AddHeaderTextBox("textBox_BuFen", "?部分", 1, 0);
            this.textBox_DiJuan = this.AddHeaderTextBox("textBox_DiJuan", "第?卷", 2, 0);
            this.textBox_DiCe = this.AddHeaderTextBox("textBox_DiCe", "第?册", 3, 0);
            this.textBox_JuanCeSuYinHao = this.AddHeaderTextBox("textBox_JuanCeSuYinHao", "卷册索引号", 4, 0);
            this.textBox_JuanCeMingCheng1 = this.AddHeaderTextBox("textBox_JuanCeMingCheng1", "卷册名称1", 0, 1);
            this.textBox_JuanCeMingCheng2 = this.AddHeaderTextBox("textBox_JuanCeMingCheng2", "卷册名称2", 1, 1);
            this.textBox_TuZhiZhangBen = this.AddHeaderTextBox("textBox_TuZhiZhangBen", "图纸?张?本", 2, 1);
            this.textBox_ShuoMingBen = this.AddHeaderTextBox("textBox_ShuoMingBen", "说明?本", 3, 1);
            this.textBox_QingCeBen = this.AddHeaderTextBox("textBox_QingCeBen", "清册?本", 4, 1);
            this.textBox_Nian = this.AddHeaderTextBox("textBox_Nian", "年", 0, 2);
            this.textBox_Yue = this.AddHeaderTextBox("textBox_Yue", "月", 1, 2);
            this.textBox_Ri = this.AddHeaderTextBox("textBox_Ri", "日", 2, 2);
            // 
            // tableLayoutPanel_Buttons: 生成、行编辑与输出按钮
            // 
            this.tableLayoutPanel_Buttons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel_Buttons.ColumnCount = 9;
            for (int i = 0; i < 9; i++)
            {
                this.tableLayoutPanel_Buttons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 11.1F));
            }
            this.tableLayoutPanel_Buttons.Location = new System.Drawing.Point(64, 830);
            this.tableLayoutPanel_Buttons.Name = "tableLayoutPanel_Buttons";
            this.tableLayoutPanel_Buttons.RowCount = 1;
            this.tableLayoutPanel_Buttons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Buttons.Size = new System.Drawing.Size(1556, 70);
            this.tableLayoutPanel_Buttons.TabIndex = 83;
            this.button_Generate = this.AddButton("button_Generate", "生成目录", 0);
            this.button_AppendRow = this.AddButton("button_AppendRow", "添加行", 1);
            this.button_InsertRow = this.AddButton("button_InsertRow", "插入行", 2);
            this.button_RemoveRow = this.AddButton("button_RemoveRow", "删除行", 3);
            this.button_CopyRow = this.AddButton("button_CopyRow", "复制行", 4);
            this.button_PasteRow = this.AddButton("button_PasteRow", "粘贴行", 5);
            this.button_EditTable = this.AddButton("button_EditTable", "编辑", 6);
            this.button_UnEditTable = this.AddButton("button_UnEditTable", "锁定", 7);
            this.button_OutPut = this.AddButton("button_OutPut", "输出目录", 8);
            // 
            // DrawingListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1781, 975);
            this.Controls.Add(this.tableLayoutPanel_Header);
            this.Controls.Add(this.tabControl_DrawingList);
            this.Controls.Add(this.tableLayoutPanel_Buttons);
            this.Name = "DrawingListForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "图纸目录";
            this.tableLayoutPanel_Header.ResumeLayout(false);
            this.tableLayoutPanel_Header.PerformLayout();
            this.tableLayoutPanel_Buttons.ResumeLayout(false);
            this.tabControl_DrawingList.ResumeLayout(false);
            this.tabPage_FileList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_FileList)).EndInit();
            this.tabPage_DrawingList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_DrawingList)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        private System.Windows.Forms.TabControl tabControl_DrawingList;
        private System.Windows.Forms.TabPage tabPage_FileList;
        private System.Windows.Forms.DataGridView dataGridView_FileList;
        private System.Windows.Forms.TabPage tabPage_DrawingList;
        private System.Windows.Forms.DataGridView dataGridView_DrawingList;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Header;
        private System.Windows.Forms.TextBox textBox_TuZhiMuLu;
        private System.Windows.Forms.TextBox textBox_BuFen;
        private System.Windows.Forms.TextBox textBox_DiJuan;
        private System.Windows.Forms.TextBox textBox_DiCe;
        private System.Windows.Forms.TextBox textBox_JuanCeMingCheng1;
        private System.Windows.Forms.TextBox textBox_JuanCeMingCheng2;
        private System.Windows.Forms.TextBox textBox_JuanCeSuYinHao;
        private System.Windows.Forms.TextBox textBox_TuZhiZhangBen;
        private System.Windows.Forms.TextBox textBox_ShuoMingBen;
        private System.Windows.Forms.TextBox textBox_QingCeBen;
        private System.Windows.Forms.TextBox textBox_Nian;
        private System.Windows.Forms.TextBox textBox_Yue;
        private System.Windows.Forms.TextBox textBox_Ri;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Buttons;
        private System.Windows.Forms.Button button_Generate;
        private System.Windows.Forms.Button button_AppendRow;
        private System.Windows.Forms.Button button_InsertRow;
        private System.Windows.Forms.Button button_RemoveRow;
        private System.Windows.Forms.Button button_CopyRow;
        private System.Windows.Forms.Button button_PasteRow;
        private System.Windows.Forms.Button button_EditTable;
        private System.Windows.Forms.Button button_UnEditTable;
        private System.Windows.Forms.Button button_OutPut;
    }
}
