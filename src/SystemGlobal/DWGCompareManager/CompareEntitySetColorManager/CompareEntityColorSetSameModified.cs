/*
 * Paints modified entities red in both drawings, with one method for the old database and one for
 * the new. Each method resolves the given handles in its own database and recolours them inside
 * one transaction. The same list can therefore be passed to both, and every handle is coloured in
 * each file where it exists.
 */
using System.Collections.Generic;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.CompareEntitySetColorManager
{
   internal class CompareEntityColorSetSameModified
    { 
        /// <summary>
        /// Works on the old drawing, and a null database does nothing.
        /// </summary>
        public static void SetColorForOld(ZwSoft.ZwCAD.DatabaseServices.Database dbOld, List<ZwSoft.ZwCAD.DatabaseServices.Handle> listHandleForModifiedEntity)
        {
            if (dbOld != null)
            {
                // An empty list means no transaction is started.
                if (listHandleForModifiedEntity.Count != 0 && listHandleForModifiedEntity!=null)
                {
                    using (ZwSoft.ZwCAD.DatabaseServices.Transaction trans = dbOld.TransactionManager.StartTransaction())
                    {   
                        foreach (ZwSoft.ZwCAD.DatabaseServices.Handle handleModified in listHandleForModifiedEntity)
                        {
                            ZwSoft.ZwCAD.DatabaseServices.ObjectId id = dbOld.GetObjectId(false, handleModified, 0);
                            // Handles with a null id in this database are skipped.
                            if (!id.IsNull)
                            {
                                ZwSoft.ZwCAD.DatabaseServices.Entity ent = trans.GetObject(id, ZwSoft.ZwCAD.DatabaseServices.OpenMode.ForRead) as ZwSoft.ZwCAD.DatabaseServices.Entity;
                                // Red matches the added and missing colouring, which separates
                                // modified entities from the gray matched ones.
                                ZwSoft.ZwCAD.Colors.Color myColor = ZwSoft.ZwCAD.Colors.Color.FromColor(System.Drawing.Color.Red);
                                CompareEntityColorSet.ChangeColorForEntity(trans, ent, myColor);
                            }
                        }
                        // Everything is saved in this one commit, and an exception before it
                        // discards all recolouring.
                        trans.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as the old-drawing method, run on the new database.
        /// </summary>
        public static void SetColorForNew(ZwSoft.ZwCAD.DatabaseServices.Database dbNew, List<ZwSoft.ZwCAD.DatabaseServices.Handle> listHandleForModifiedEntity)
        {
            if (dbNew != null)
            {
                if (listHandleForModifiedEntity.Count != 0 && listHandleForModifiedEntity != null)
                {
                    using (ZwSoft.ZwCAD.DatabaseServices.Transaction trans = dbNew.TransactionManager.StartTransaction())
                    {
                        foreach (ZwSoft.ZwCAD.DatabaseServices.Handle handleModified in listHandleForModifiedEntity)
                        {
                            ZwSoft.ZwCAD.DatabaseServices.ObjectId id = dbNew.GetObjectId(false, handleModified, 0);
                            // A null id is skipped here too, without stopping the loop.
                            if (!id.IsNull)
                            {
                                ZwSoft.ZwCAD.DatabaseServices.Entity ent = trans.GetObject(id, ZwSoft.ZwCAD.DatabaseServices.OpenMode.ForRead) as ZwSoft.ZwCAD.DatabaseServices.Entity;
                                ZwSoft.ZwCAD.Colors.Color myColor = ZwSoft.ZwCAD.Colors.Color.FromColor(System.Drawing.Color.Red);
                                CompareEntityColorSet.ChangeColorForEntity(trans, ent, myColor);
                            }
                        }
                        trans.Commit();
                    }
                }
            } 
        }
    }
}
