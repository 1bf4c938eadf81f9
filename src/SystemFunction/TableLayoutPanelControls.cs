/*
 * Places a labelled control or a button into a cell of a TableLayoutPanel built in code, and sets
 * anchoring so each label sits against its control.
 */
using System.Windows.Forms;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction
{
    /// <summary> 代码构建的窗体在表格布局中添加控件 </summary>
    static class TableLayoutPanelControls
    {
        /// <summary>
        /// 在表格布局第 column 组、第 row 行添加标签与文本框
        /// </summary>
        public static TextBox AddLabeledTextBox(TableLayoutPanel panel, string name, string labelText, int column, int row)
        {
            return AddLabeledControl(panel, new TextBox(), name, labelText, column, row);
        }

        /// <summary>
        /// 在表格布局第 column 组、第 row 行添加标签与控件
        /// </summary>
        public static T AddLabeledControl<T>(TableLayoutPanel panel, T control, string name, string labelText, int column, int row) where T : Control
        {
            Label label = new Label();
            label.Anchor = AnchorStyles.Right;
            label.AutoSize = true;
            label.Text = labelText;
            // The label is anchored right and the control left and right, so the label hugs the
            // control and the control stretches across its cell.
            control.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            control.Name = name;
            // Each column group is a label/control pair, so group 1 on row 0 puts the label in
            // panel column 2 and the control in column 3.
            panel.Controls.Add(label, column * 2, row);
            panel.Controls.Add(control, column * 2 + 1, row);
            return control;
        }

        /// <summary>
        /// 在表格布局第 column 列添加按钮
        /// </summary>
        public static Button AddButton(TableLayoutPanel panel, string name, string text, int column)
        {
            Button button = new Button();
            button.Dock = DockStyle.Fill;
            button.Margin = new Padding(4);
            button.Name = name;
            button.Text = text;
            button.UseVisualStyleBackColor = true;
            // Buttons always go in row 0, and column is a real panel column here, not doubled as
            // in AddLabeledControl.
            panel.Controls.Add(button, column, 0);
            return button;
        }
    }
}
