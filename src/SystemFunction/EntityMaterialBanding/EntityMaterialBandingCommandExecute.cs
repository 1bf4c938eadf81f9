/*
 * Runs the material-binding step for one picked entity. The user selects objects, and the
 * selection is rejected unless it holds exactly one object that is not a drawing frame, summary
 * table, drawing list, cover or logo block reference. The selection is then copied into
 * EntityMaterialBandingForm, and it is written back from the form only when the dialog returns OK.
 * Everything runs inside one transaction, which is committed after the dialog closes, and any
 * exception ends in a warning box.
 */
using CKB.DotNet.ZwCAD.CSharpLib;
using MessageForm = CKB.DotNet.ZwCAD.CSharpLib.MessageForm;
using System;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DatabaseBlockReference;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.EntityMaterialBanding
{
    public class EntityMaterialBandingCommandExecute
    {
        /// <summary>
        /// 执行实体绑定的核心代码
        /// </summary>
        public static void ToAutoCad()
        {
            // Any exception from the selection, the checks, the helpers or the dialog is caught
            // here, so the command never fails out to the CAD host.
            try
            {
                Document zwDocument = Application.DocumentManager.MdiActiveDocument;
                Database zwDatabase = zwDocument.Database;
                Editor zwEditor = zwDocument.Editor;

                //拾取实体
                PromptSelectionResult psrSelectSet = zwEditor.GetSelection();
                // A cancelled or failed pick stops here, before any transaction is opened.
                if (psrSelectSet.Status != PromptStatus.OK)
                {
                    MessageForm.InformationForm.Show("选取实体出错，请重新选取！");
                    return;
                }

                //判断只能拾取单个实体
                if (psrSelectSet.Value.Count > 1)
                {
                    MessageForm.InformationForm.Show("不能选择多个实体，请重新选取！");
                    return;
                }

                // Only the first ObjectId is checked against the block types, so the count check
                // above must keep the set to one object.
                ObjectId zwObjectId = psrSelectSet.Value.GetObjectIds()[0];
                // Each early return inside this using block leaves without Commit, so the
                // transaction is disposed with nothing committed.
                using (Transaction zwTransaction = zwDatabase.TransactionManager.StartTransaction())
                {
                    if (BlockReferenceType.IsDrawingFrameBlockRef(zwTransaction, zwObjectId))
                    {
                        MessageForm.InformationForm.Show("不能绑定图框！");
                        return;
                    }
                    if (BlockReferenceType.IsSummaryTableBlockRef(zwTransaction, zwObjectId))
                    {
                        MessageForm.InformationForm.Show("不能绑定材料清册！");
                        return;
                    }
                    if (BlockReferenceType.IsDrawingListBlockRef(zwTransaction, zwObjectId))
                    {
                        MessageForm.InformationForm.Show("不能绑定图纸目录！");
                        return;
                    }
                    if (BlockReferenceType.IsDrawingCoverBlockRef(zwTransaction, zwObjectId))
                    {
                        MessageForm.InformationForm.Show("不能绑定图纸封面！");
                        return;
                    }
                    if (BlockReferenceType.IsLogoBlockRef(zwTransaction, zwObjectId))
                    {
                        MessageForm.InformationForm.Show("不能绑定LOGO！");
                        return;
                    }

                    EntityMaterialBandingForm embForm = new EntityMaterialBandingForm();

                    // The form is filled from the selection while the transaction is open, because
                    // the helper reads database objects through it.
                    EntityMaterialBandingHelper.SelectSetToForm(zwTransaction, psrSelectSet.Value, embForm);

                    // The dialog is modal with no owner handle (IntPtr.Zero), and the final false
                    // means the dialog's size and position are not persisted.
                    System.Windows.Forms.DialogResult result = Application.ShowModalDialog(IntPtr.Zero, embForm, false);
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        // Changes are written back only on OK. Any other result leaves the entity
                        // unchanged, but the transaction is still committed below.
                        EntityMaterialBandingHelper.FormToSelectSet(zwTransaction, embForm, psrSelectSet.Value);
                    }
                    embForm.Dispose();

                    zwTransaction.Commit();
                }
            }
            catch (Exception ex)
            {
                MessageForm.WarningForm.Show("绑定出错！\n" + ex.ToString());
            }
        }
    }
}
