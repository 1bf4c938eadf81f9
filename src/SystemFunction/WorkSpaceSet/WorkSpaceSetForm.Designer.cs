namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.WorkSpaceSet
{
    partial class WorkSpaceSetForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_WorkSpaceFolder;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_Ok;
        private System.Windows.Forms.Button button_Browse;
        private System.Windows.Forms.TextBox textBox_WorkSpaceFolder;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_WorkSpaceFolder = new System.Windows.Forms.Label();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_Ok = new System.Windows.Forms.Button();
            this.button_Browse = new System.Windows.Forms.Button();
            this.textBox_WorkSpaceFolder = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label_WorkSpaceFolder
            // 
            this.label_WorkSpaceFolder.AutoSize = true;
            this.label_WorkSpaceFolder.Location = new System.Drawing.Point(35, 31);
            this.label_WorkSpaceFolder.Name = "label_WorkSpaceFolder";
            this.label_WorkSpaceFolder.Size = new System.Drawing.Size(442, 24);
            this.label_WorkSpaceFolder.TabIndex = 9;
            this.label_WorkSpaceFolder.Text = "工作路径/工作文件夹/工程文件存放位置";
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(1153, 150);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(115, 45);
            this.button_Cancel.TabIndex = 8;
            this.button_Cancel.Text = "取消";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // button_Ok
            // 
            this.button_Ok.Location = new System.Drawing.Point(1017, 150);
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.Size = new System.Drawing.Size(115, 45);
            this.button_Ok.TabIndex = 7;
            this.button_Ok.Text = "确定";
            this.button_Ok.UseVisualStyleBackColor = true;
            // 
            // button_Browse
            // 
            this.button_Browse.Location = new System.Drawing.Point(1153, 78);
            this.button_Browse.Name = "button_Browse";
            this.button_Browse.Size = new System.Drawing.Size(115, 45);
            this.button_Browse.TabIndex = 6;
            this.button_Browse.Text = "浏览";
            this.button_Browse.UseVisualStyleBackColor = true;
            // 
            // textBox_WorkSpaceFolder
            // 
            this.textBox_WorkSpaceFolder.Location = new System.Drawing.Point(39, 82);
            this.textBox_WorkSpaceFolder.Name = "textBox_WorkSpaceFolder";
            this.textBox_WorkSpaceFolder.Size = new System.Drawing.Size(1093, 35);
            this.textBox_WorkSpaceFolder.TabIndex = 5;
            // 
            // WorkSpaceSetForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1303, 226);
            this.Controls.Add(this.label_WorkSpaceFolder);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_Ok);
            this.Controls.Add(this.button_Browse);
            this.Controls.Add(this.textBox_WorkSpaceFolder);
            this.Name = "WorkSpaceSetForm";
            this.Text = "工作路径设置";
            this.Load += new System.EventHandler(this.WorkSpaceSetForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
