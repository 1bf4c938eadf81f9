/*
 * Runs the batch material binding command. It asks the user to select entities, shows the binding
 * dialog modally and, on OK, passes the dialog's table and the selection to MaterialEntityTransmit
 * inside one transaction. The selection is taken first, so the dialog opens only for a valid set.
 */
using System;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.EntityMaterialBanding;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.EditorInput;
using CKB.DotNet.ZwCAD.CSharpLib.MessageForm;
using ZwSoft.ZwCAD.DatabaseServices;
using System.Windows.Forms;
using Application = ZwSoft.ZwCAD.ApplicationServices.Application;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.BatchEntityMaterialBanding
{
    public class BatchEntityMaterialBandingCommandExecute
    { 
        public static void ToAutoCad()
        {           
            try
            {
                Document doc = Application.DocumentManager.MdiActiveDocument;
                Database db = doc.Database;
                Editor ed = doc.Editor;
                PromptSelectionResult result = ed.GetSelection();
                // Cancelling or an empty pick gives a non-OK status, which shows a message and
                // stops before the dialog opens.
                if (!result.Status.Equals(PromptStatus.OK))
                {
                    InformationForm.Show("选取实体出错，请重新选取！");
                    return;
                }
                using (EntityMaterialBandingForm myEntityMaterialBandingForm = new EntityMaterialBandingForm())
                {
                    DialogResult dialogResult = Application.ShowModalDialog(IntPtr.Zero, myEntityMaterialBandingForm, false);
                    if (dialogResult == DialogResult.OK)
                    {
                        using (Transaction trans = db.TransactionManager.StartTransaction())
                        {
                            // A null table from the dialog removes existing bindings instead of
                            // adding them; the commit makes either change permanent.
                            MaterialEntityTransmit.BandingMaterialToSelectionSet(myEntityMaterialBandingForm.BandingMaterialDataTableCad, result.Value, trans);

                            trans.Commit();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user rather than propagated. A transaction disposed
                // without Commit is rolled back.
                WarningForm.Show("批量绑定物料出错！\n" + ex.ToString());
            }
        }
    }
}
