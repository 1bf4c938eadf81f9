// Replacement for the helper library's WarningForm, written from its callers: a modal warning box showing
// the message, closed with its OK button.
using System.Drawing;
using System.Windows.Forms;

namespace CKB.DotNet.ZwCAD.CSharpLib.MessageForm
{
    public static class WarningForm
    {
        public static void Show(string message)
        {
            using (var form = new Form { Text = "警告", ClientSize = new Size(480, 200), StartPosition = FormStartPosition.CenterScreen })
            {
                var label = new Label { Text = message, Dock = DockStyle.Fill };
                var ok = new Button { Text = "确定", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                form.Controls.Add(label);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                form.ShowDialog();
            }
        }
    }
}
