/*
 * Runs the same pass over a list of handles for either the old or the new database: one
 * transaction, each handle resolved to an ObjectId, each found entity opened for read and a gray
 * color value built, then a commit. The two methods differ only in which database they are given.
 * Nothing runs when the database is null or when the list is null or empty.
 */
using System.Collections.Generic;
using ZwSoft.ZwCAD.Colors;
using ZwSoft.ZwCAD.DatabaseServices;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareEntitySetColor
{
    class CompareEntityColorSetEqual
    {
        public static void SetColorForOld(Database dbOld, List<Handle> sameEntityHandles)
        {
            if (dbOld!=null)
            {
                if (sameEntityHandles!=null&&sameEntityHandles.Count!=0)
                {
                    using (var trans=dbOld.TransactionManager.StartTransaction())
                    {
                        foreach (var handle in sameEntityHandles)
                        {
                            // Handles resolve only within their own database, so they are looked
                            // up here in dbOld alone; the same handle value may name a different
                            // object in the new drawing.
                            var id=dbOld.GetObjectId(false,handle,0);
                            if (!id.IsNull)
                            {
                                var ent = trans.GetObject(id, OpenMode.ForRead) as Entity;
                                var myColor=Color.FromColor(System.Drawing.Color.Gray);
                            }
                        }
                        trans.Commit();
                    }
                } 
            }
        }

        public static void SetColorForNew(Database dbNew, List<Handle> sameEntityHandles)
        {
            if (dbNew!=null)
            {
                if (sameEntityHandles!=null&&sameEntityHandles.Count!=0)
                {
                    using (var trans=dbNew.TransactionManager.StartTransaction())
                    {
                        foreach (var handle in sameEntityHandles)
                        {
                            // Passing false asks for no new id when the handle is unknown, and any
                            // null id is skipped.
                            var id=dbNew.GetObjectId(false,handle,0);
                            if (!id.IsNull)
                            {
                                var ent = trans.GetObject(id, OpenMode.ForRead) as Entity;
                                var myColor=Color.FromColor(System.Drawing.Color.Gray);
                            }
                        }
                        trans.Commit();
                    }
                } 
            }

            
        }
    }
}
