/*
 * Paints the added entities red in the new drawing's database, resolving each handle from the list
 * to an object and recolouring it inside one transaction.
 */
using System.Collections.Generic;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.CompareEntitySetColorManager
{
   internal class CompareEntityColorSetAdding
    {
        public static void SetColor(ZwSoft.ZwCAD.DatabaseServices.Database dbNew, List<ZwSoft.ZwCAD.DatabaseServices.Handle> listHandleForAddingEntity)
        {
            if (dbNew != null)
            {
                // A null or empty list does nothing, and no transaction is started.
                if (listHandleForAddingEntity != null && listHandleForAddingEntity.Count != 0)
                {
                    using (ZwSoft.ZwCAD.DatabaseServices.Transaction trans = dbNew.TransactionManager.StartTransaction())
                    {
                        foreach (ZwSoft.ZwCAD.DatabaseServices.Handle handleAdding in listHandleForAddingEntity)
                        {
                            ZwSoft.ZwCAD.DatabaseServices.ObjectId id = dbNew.GetObjectId(false, handleAdding, 0);
                            // A null id is skipped, leaving that handle uncoloured.
                            if (!id.IsNull)
                            {
                                ZwSoft.ZwCAD.DatabaseServices.Entity ent = trans.GetObject(id, ZwSoft.ZwCAD.DatabaseServices.OpenMode.ForRead) as ZwSoft.ZwCAD.DatabaseServices.Entity;
                                ZwSoft.ZwCAD.Colors.Color myColor = ZwSoft.ZwCAD.Colors.Color.FromColor(System.Drawing.Color.Red);
                                CompareEntityColorSet.ChangeColorForEntity(trans, ent, myColor);
                            }
                        }
                        // All colour changes are saved together by this single commit, and an
                        // exception before it leaves the drawing unchanged.
                        trans.Commit();
                    }
                }
            } 
        }
    }
}
