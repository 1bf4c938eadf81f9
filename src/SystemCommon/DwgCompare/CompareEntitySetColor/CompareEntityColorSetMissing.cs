/*
 * Opens one transaction on the old database, resolves each handle to an ObjectId, opens each found
 * entity for read and builds a red color value, then commits. A null database, or a null or empty
 * list, returns at once.
 */
using System.Collections.Generic;
using ZwSoft.ZwCAD.Colors;
using ZwSoft.ZwCAD.DatabaseServices;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareEntitySetColor
{
    class CompareEntityColorSetMissing
    {
        public static void SetColor(Database dbOld, List<Handle> listHandleMissing)
        {
            if (dbOld!=null)
            {
                if (listHandleMissing!=null&&listHandleMissing.Count!=0)
                {
                    using (var trans = dbOld.TransactionManager.StartTransaction())
                    {
                        foreach (var handle in listHandleMissing)
                        {
                            // Handles are looked up only in dbOld, so the list should come from
                            // the old drawing; a handle from another database can name an
                            // unrelated object here.
                            var id = dbOld.GetObjectId(false, handle, 0);
                            if (!id.IsNull)
                            {
                                var ent = trans.GetObject(id, OpenMode.ForRead) as Entity;
                                var myColor = Color.FromColor(System.Drawing.Color.Red);
                            }
                        }
                        trans.Commit();
                    }
                }
            }

        }

    }
}
