namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemUIDesign.TZML
{
    public class Form3 : System.Windows.Forms.Form
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Form3()
        {
            InitializeComponent();
        }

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
            // Form3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1781, 975);
            this.Controls.Add(this.tabControl_DrawingList);
            this.Name = "Form3";
            this.Text = "Form3";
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
    }
}
