/*
 * Shared helpers for the order-style forms. They build the header row of labeled text boxes, fill
 * those boxes from the active drawing's task-list folder name, and run a button action with any
 * exception turned into a warning. AddOrderTextBoxes is called while a form lays itself out, and
 * FillFromActiveDrawing later fills the boxes it returned.
 */
using System;
using System.Windows.Forms;
using MessageForm = CKB.DotNet.ZwCAD.CSharpLib.MessageForm;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager;
using Application = ZwSoft.ZwCAD.ApplicationServices.Application;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction
{
    /// <summary> 单据的窗体（任务文件，图纸比较，材料清册）：表头的单据信息；窗体按钮执行的步骤 </summary>
    static class OrderFormHelper
    {
        /// <summary>
        /// 表头：单据编号，项目编号，项目账号，项目名称四组标签与文本框，其后留 moreGroups 组
        /// </summary>
        public static void AddOrderTextBoxes(TableLayoutPanel header, int moreGroups,
            out TextBox danJuBianHao, out TextBox xiangMuBianHao, out TextBox xiangMuZhangHao, out TextBox xiangMuMingCheng)
        {
            // Each group gets a default AutoSize column followed by a percent column; with
            // moreGroups 2 that is 6 groups and 12 columns, each percent column 100/6, about 16.7.
            int groups = 4 + moreGroups;
            header.ColumnCount = groups * 2;
            for (int i = 0; i < groups; i++)
            {
                header.ColumnStyles.Add(new ColumnStyle());
                header.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F / groups));
            }
            header.Dock = DockStyle.Fill;
            header.Name = "tableLayoutPanel_Header";
            header.RowCount = 1;
            header.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            // The four named boxes take indices 0 to 3; any extra groups are left empty for the
            // caller.
            danJuBianHao = TableLayoutPanelControls.AddLabeledTextBox(header, "textBox_DanJuBianHao", "单据编号", 0, 0);
            xiangMuBianHao = TableLayoutPanelControls.AddLabeledTextBox(header, "textBox_XiangMuBianHao", "项目编号", 1, 0);
            xiangMuZhangHao = TableLayoutPanelControls.AddLabeledTextBox(header, "textBox_XiangMuZhangHao", "项目账号", 2, 0);
            xiangMuMingCheng = TableLayoutPanelControls.AddLabeledTextBox(header, "textBox_XiangMuMingCheng", "项目名称", 3, 0);
        }

        /// <summary> 当前图纸所在任务文件夹的单据信息填入表头 </summary>
        public static void FillFromActiveDrawing(TextBox danJuBianHao, TextBox xiangMuBianHao, TextBox xiangMuZhangHao, TextBox xiangMuMingCheng)
        {
            string danJu, bianHao, zhangHao, mingCheng;
            // The folder name is split into the four header values, which overwrite whatever the
            // boxes held.
            string taskListFolderName = LocalTaskListHelper.GetTaskListFolderName(Application.DocumentManager.MdiActiveDocument);
            LocalTaskListHelper.SplitTaskListFolderName(taskListFolderName, out danJu, out bianHao, out zhangHao, out mingCheng);
            danJuBianHao.Text = danJu;
            xiangMuBianHao.Text = bianHao;
            xiangMuZhangHao.Text = zhangHao;
            xiangMuMingCheng.Text = mingCheng;
        }

        /// <summary> 执行一步操作，出错时提示 error 与异常的消息（error 为 null 时只提示异常的消息） </summary>
        public static void Operate(string error, Action operate)
        {
            try
            {
                operate();
            }
            catch (Exception ex)
            {
                // Catching here keeps a failing step from escaping the button's event handler;
                // only ex.Message is shown, not the stack trace.
                MessageForm.WarningForm.Show(error == null ? ex.Message : error + "\n" + ex.Message);
            }
        }
    }
}
