/*
 * Shows and edits a stored workspace folder path in a fixed, centred dialog. On load the path read
 * through WorkSpaceSetConfig fills the text box, and Browse can replace it from a folder picker.
 * OK writes the text box back through the same class and closes, while Cancel closes without
 * writing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.WorkSpaceSet
{
    public partial class WorkSpaceSetForm : Form
    {
        public WorkSpaceSetForm()
        {
            // Must run first, because the settings and event hookups below use the controls it
            // creates.
            InitializeComponent();

            // 禁用最大化按钮
            this.MaximizeBox = false;

            // 禁用最小化按钮
            this.MinimizeBox = false;

            // 设置窗体边框样式为固定对话框样式，使其更像对话框
            this.FormBorderStyle = FormBorderStyle.FixedDialog;

            // 设置窗体起始位置为屏幕中心
            this.StartPosition = FormStartPosition.CenterScreen;

            this.Load += new EventHandler(WorkSpaceSetForm_Load);
            this.button_Browse.Click += new EventHandler(button_Browse_Click);
            this.button_Ok.Click += new EventHandler(button_Ok_Click);
            this.button_Cancel.Click += new EventHandler(button_Cancel_Click);

        }
        private void WorkSpaceSetForm_Load(object sender, EventArgs e)
        {
            string workSpaceFolderPath = WorkSpaceSetConfig.ReadWorkSpaceFolderPathXml();

            this.textBox_WorkSpaceFolder.Text = workSpaceFolderPath;
        }
        private void button_Browse_Click(object sender, EventArgs e)
        {
            using (var fbd = new FolderBrowserDialog())
            {
                fbd.Description = "选择文件夹";
                fbd.ShowNewFolderButton = true;

                // Only an OK result replaces the text, so cancelling the picker keeps the loaded
                // or typed path.
                if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.textBox_WorkSpaceFolder.Text = fbd.SelectedPath;
                }
            }
        }
        private void button_Ok_Click(object sender, EventArgs e)
        {
            // The text is written as typed, with no check in this form that the folder exists or
            // is non-empty.
            WorkSpaceSetConfig.WriteWorkSpaceFolderPathXml(this.textBox_WorkSpaceFolder.Text);

            this.Close();
        }
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            // Closing without writing leaves the stored path unchanged and drops any edits in the
            // text box.
            this.Close();
        }
    }
}
