/*
 * Lets the user pick entities in the active drawing, checks that exactly one summary-sheet block
 * reference was picked, and opens the edit form on it inside one database transaction. The form
 * reads and writes the block through that transaction, so its changes persist only when the dialog
 * returns OK and Commit runs.
 */
using System;
using MessageForm = CKB.DotNet.ZwCAD.CSharpLib.MessageForm;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DatabaseBlockReference;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.EditSummaryTable
{
    /// <summary>
    /// Command body behind the BJCLQC command: edits the one summary sheet selected, and refuses
    /// anything else.
    /// </summary>
    public class EditSummaryTableCommandExecute
    {
        /// <summary>
        /// 编辑材料清册
        /// </summary>
        public static void ToAutoCad()
        {
            try
            {
                Document zwDocument = Application.DocumentManager.MdiActiveDocument;
                // Any status other than OK, such as a cancelled prompt, ends the command with a
                // message before any transaction is started.
                PromptSelectionResult psrSelectSet = zwDocument.Editor.GetSelection();
                if (psrSelectSet.Status != PromptStatus.OK)
                {
                    MessageForm.InformationForm.Show("选取实体出错，请重新选取！");
                    return;
                }

                using (Transaction zwTransaction = zwDocument.Database.TransactionManager.StartTransaction())
                {
                    // The first id is taken before the count test, so a selection of two or more
                    // is rejected whatever its first entity is.
                    ObjectId zwObjectId = psrSelectSet.Value.GetObjectIds()[0];
                    if (psrSelectSet.Value.Count > 1 || !BlockReferenceType.IsSummaryTableBlockRef(zwTransaction, zwObjectId))
                    {
                        MessageForm.InformationForm.Show("请选择一个材料清册！");
                        return;
                    }

                    using (EditSummaryTableForm estForm = new EditSummaryTableForm(zwTransaction, zwObjectId))
                    {
                        // The form writes the sheet on OK; a cancel leaves the transaction uncommitted.
                        if (Application.ShowModalDialog(IntPtr.Zero, estForm, false) == System.Windows.Forms.DialogResult.OK)
                        {
                            zwTransaction.Commit();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the block check or the form is shown with its full text; a
                // throw inside the using block disposes the transaction without committing it.
                MessageForm.WarningForm.Show("编辑材料清册出错！\n" + ex.ToString());
            }
        }
    }
}
