/*
 * Small fixed-size dialog that shows the stored user name and password in two text boxes and saves
 * whatever is typed when OK is pressed. Load reads the pair through LoginConfig, OK writes it back
 * and closes, and Cancel closes without writing. Enter triggers OK through AcceptButton.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.Login
{
    /// <summary> 登录窗体：用户名和密码保存到Login.xml </summary>
    public class LoginForm : Form
    {
        private Label label_UserName;
        private Label label_PassWord;
        private TextBox textBox_UserName;
        private TextBox textBox_PassWord;
        private Button button_Ok;
        private Button button_Cancel;

        /// <summary> 登录窗体 </summary>
        public LoginForm()
        {
            InitializeComponent();

            // 背景图片和图标(PowerSystem\Login)，图片经流读入.
            this.BackgroundImage = Image.FromStream(new MemoryStream(File.ReadAllBytes(LoginConfig.GetLoginBackGroundImagePath())));
            // The background image and icon come from paths supplied by LoginConfig, so a missing
            // file makes the constructor throw before the form is shown.
            this.Icon = new Icon(LoginConfig.GetLoginCadIcoPath());

            this.Load += new EventHandler(LoginForm_Load);
            this.button_Ok.Click += new EventHandler(button_Ok_Click);
            this.button_Cancel.Click += new EventHandler(button_Cancel_Click);
        }

        /// <summary> 显示保存的用户名和密码 </summary>
        private void LoginForm_Load(object sender, EventArgs e)
        {
            string userName;
            string passWord;
            LoginConfig.ReadLoginXml(out userName, out passWord);
            this.textBox_UserName.Text = userName;
            this.textBox_PassWord.Text = passWord;
        }

        /// <summary> 保存用户名和密码，关闭 </summary>
        private void button_Ok_Click(object sender, EventArgs e)
        {
            // Writes exactly the text box contents, empty strings included, with no check on them.
            LoginConfig.WriteLoginXml(this.textBox_UserName.Text, this.textBox_PassWord.Text);
            this.Close();
        }

        /// <summary> 不保存，关闭 </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label_UserName = new Label();
            this.label_PassWord = new Label();
            this.textBox_UserName = new TextBox();
            this.textBox_PassWord = new TextBox();
            this.button_Ok = new Button();
            this.button_Cancel = new Button();
            this.SuspendLayout();
            // 
            // label_UserName
            // 
            this.label_UserName.AutoSize = true;
            this.label_UserName.BackColor = Color.Transparent;
            this.label_UserName.Location = new Point(30, 33);
            this.label_UserName.Name = "label_UserName";
            this.label_UserName.Text = "用户名";
            // 
            // textBox_UserName
            // 
            this.textBox_UserName.Location = new Point(110, 30);
            this.textBox_UserName.Name = "textBox_UserName";
            this.textBox_UserName.Size = new Size(220, 25);
            this.textBox_UserName.TabIndex = 0;
            // 
            // label_PassWord
            // 
            this.label_PassWord.AutoSize = true;
            this.label_PassWord.BackColor = Color.Transparent;
            this.label_PassWord.Location = new Point(30, 73);
            this.label_PassWord.Name = "label_PassWord";
            this.label_PassWord.Text = "密码";
            // 
            // textBox_PassWord
            // 
            this.textBox_PassWord.Location = new Point(110, 70);
            this.textBox_PassWord.Name = "textBox_PassWord";
            this.textBox_PassWord.PasswordChar = '*';
            this.textBox_PassWord.Size = new Size(220, 25);
            this.textBox_PassWord.TabIndex = 1;
            // 
            // button_Ok
            // 
            this.button_Ok.Location = new Point(140, 115);
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.Size = new Size(90, 32);
            this.button_Ok.TabIndex = 2;
            this.button_Ok.Text = "确定";
            this.button_Ok.UseVisualStyleBackColor = true;
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new Point(240, 115);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new Size(90, 32);
            this.button_Cancel.TabIndex = 3;
            this.button_Cancel.Text = "取消";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // LoginForm
            // 
            this.AcceptButton = this.button_Ok;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(370, 170);
            this.Controls.Add(this.label_UserName);
            this.Controls.Add(this.textBox_UserName);
            this.Controls.Add(this.label_PassWord);
            this.Controls.Add(this.textBox_PassWord);
            this.Controls.Add(this.button_Ok);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "登录";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
