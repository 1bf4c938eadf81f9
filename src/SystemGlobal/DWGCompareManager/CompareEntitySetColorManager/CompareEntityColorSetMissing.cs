/*
 * Paints the missing entities red in the old drawing's database, where those handles still exist,
 * looking each one up and recolouring it within one transaction.
 */
using System.Collections.Generic;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.CompareEntitySetColorManager
{
   internal class CompareEntityColorSetMissing
    {
        public static void SetColor(ZwSoft.ZwCAD.DatabaseServices.Database dbOld, List<ZwSoft.ZwCAD.DatabaseServices.Handle> listHandleForMissingEntity)
        {
            if (dbOld != null)
            {
                // Nothing happens for a null or empty list, and no transaction is opened.
                if (listHandleForMissingEntity != null && listHandleForMissingEntity.Count != 0)
                {
                    using (ZwSoft.ZwCAD.DatabaseServices.Transaction trans = dbOld.TransactionManager.StartTransaction())
                    {   
                        foreach (ZwSoft.ZwCAD.DatabaseServices.Handle handleModified in listHandleForMissingEntity)
                        {
                            ZwSoft.ZwCAD.DatabaseServices.ObjectId id = dbOld.GetObjectId(false, handleModified, 0);
                            // Handles that give a null id are passed over without error.
                            if (!id.IsNull)
                            {
                                ZwSoft.ZwCAD.DatabaseServices.Entity ent = trans.GetObject(id, ZwSoft.ZwCAD.DatabaseServices.OpenMode.ForRead) as ZwSoft.ZwCAD.DatabaseServices.Entity;
                                ZwSoft.ZwCAD.Colors.Color myColor = ZwSoft.ZwCAD.Colors.Color.FromColor(System.Drawing.Color.Red);
                                CompareEntityColorSet.ChangeColorForEntity(trans, ent, myColor);
                            }
                        }
                        // One commit saves every colour change, and leaving the using block early
                        // through an exception discards them all.
                        trans.Commit();
                    }
                }
            }
        }
    }
}
