// Stand-in for the maker's helper library (CKB), written from its callers: the message forms
// (information, warning, error), each a small modal window with the text and an OK button. Not the
// maker's code.
using System.Drawing;
using System.Windows.Forms;

namespace CKB.DotNet.ZwCAD.CSharpLib.MessageForm
{
    public static class InformationForm
    {
        public static void Show(string message) { MessageWindow.Show("信息", message); }
    }

    public static class WarningForm
    {
        public static void Show(string message) { MessageWindow.Show("警告", message); }
    }

    public static class ErrorForm
    {
        public static void Show(string message) { MessageWindow.Show("错误", message); }
    }

    internal static class MessageWindow
    {
        internal static void Show(string caption, string message)
        {
            using (Form form = new Form())
            {
                Label label = new Label();
                label.Dock = DockStyle.Fill;
                label.Padding = new Padding(12);
                label.Text = message;
                Button button = new Button();
                button.Dock = DockStyle.Bottom;
                button.DialogResult = DialogResult.OK;
                button.Text = "确定";
                form.Controls.Add(label);
                form.Controls.Add(button);
                form.AcceptButton = button;
                form.ClientSize = new Size(480, 200);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.Text = caption;
                form.ShowDialog();
            }
        }
    }
}
