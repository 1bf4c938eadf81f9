/*
 * Paints entities found in both drawings gray, with one method for the old database and one for
 * the new. Each method walks the shared handle list, resolves every handle in its own database and
 * recolours the entity within a single transaction. The same list can serve both calls because a
 * handle is looked up separately in each file.
 */
using System.Collections.Generic;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.CompareEntitySetColorManager
{
    internal class CompareEntityColorSetSameEqual
    {
        /// <summary>
        /// Colours the old drawing's copies, and a null database makes it a no-op.
        /// </summary>
        public static void SetColorForOld(ZwSoft.ZwCAD.DatabaseServices.Database dbOld, List<ZwSoft.ZwCAD.DatabaseServices.Handle> sameEntityHandles)
        {
            if (dbOld != null)
            {
                // An empty list skips the transaction entirely.
                if (sameEntityHandles.Count != 0 && sameEntityHandles!=null)
                {
                    using (ZwSoft.ZwCAD.DatabaseServices.Transaction trans = dbOld.TransactionManager.StartTransaction())
                    {   
                        foreach (ZwSoft.ZwCAD.DatabaseServices.Handle handle in sameEntityHandles)
                        {
                            ZwSoft.ZwCAD.DatabaseServices.ObjectId id = dbOld.GetObjectId(false, handle, 0);
                            if (!id.IsNull)
                            {
                                ZwSoft.ZwCAD.DatabaseServices.Entity ent = trans.GetObject(id, ZwSoft.ZwCAD.DatabaseServices.OpenMode.ForRead) as ZwSoft.ZwCAD.DatabaseServices.Entity;
                                // Gray marks matched entities, while the added, missing and
                                // modified sets use red.
                                ZwSoft.ZwCAD.Colors.Color myColor = ZwSoft.ZwCAD.Colors.Color.FromColor(System.Drawing.Color.Gray);
                                CompareEntityColorSet.ChangeColorForEntity(trans, ent, myColor);
                            }
                        }
                        // The changes are saved only here, all at once.
                        trans.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of the old-drawing method, applied to the new database, so calling both grays
        /// each matched handle in both files.
        /// </summary>
        public static void SetColorForNew(ZwSoft.ZwCAD.DatabaseServices.Database dbNew, List<ZwSoft.ZwCAD.DatabaseServices.Handle> sameEntityHandles)
        {
            if (dbNew != null)
            {
                if (sameEntityHandles.Count != 0 && sameEntityHandles != null)
                {
                    using (ZwSoft.ZwCAD.DatabaseServices.Transaction trans = dbNew.TransactionManager.StartTransaction())
                    {
                        foreach (ZwSoft.ZwCAD.DatabaseServices.Handle handle in sameEntityHandles)
                        {
                            ZwSoft.ZwCAD.DatabaseServices.ObjectId id = dbNew.GetObjectId(false, handle, 0);
                            // A handle that resolves to a null id is skipped.
                            if (!id.IsNull)
                            {
                                ZwSoft.ZwCAD.DatabaseServices.Entity ent = trans.GetObject(id, ZwSoft.ZwCAD.DatabaseServices.OpenMode.ForRead) as ZwSoft.ZwCAD.DatabaseServices.Entity;
                                ZwSoft.ZwCAD.Colors.Color myColor = ZwSoft.ZwCAD.Colors.Color.FromColor(System.Drawing.Color.Gray);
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
