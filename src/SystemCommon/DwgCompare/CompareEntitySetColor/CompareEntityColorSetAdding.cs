/*
 * Opens one transaction on the new database, resolves each handle in the list to an ObjectId,
 * opens each found entity for read and builds a red color value, then commits. A null database, or
 * a null or empty list, returns without starting a transaction.
 */
using System.Collections.Generic;
using ZwSoft.ZwCAD.Colors;
using ZwSoft.ZwCAD.DatabaseServices;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareEntitySetColor
{
    class CompareEntityColorSetAdding
    {
        public static void SetColor(Database dbNew, List<Handle> listHandleNewly)
        {
            if (dbNew!=null)
            {
                if (listHandleNewly!=null&&listHandleNewly.Count!=0)
                {
                    using (var trans = dbNew.TransactionManager.StartTransaction())
                    {
                        foreach (var handle in listHandleNewly)
                        {
                            // The false argument means no object id is created for a handle that
                            // is not in the database, and null ids are skipped below.
                            var id = dbNew.GetObjectId(false, handle, 0);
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
