/*
 * Walks every layout block table record of a drawing database, which includes model space and each
 * paper space layout, and collects the handle of each entity in it. One method returns only the
 * handles. The other returns the same handles in the same order, plus a DataTable with one row per
 * entity holding its handle, ObjectId and opened Entity, which is the shape the classify methods
 * take as input. Both methods need a transaction already started on the given database.
 */
using System.Collections.Generic;
using System.Data;
using ZwSoft.ZwCAD.DatabaseServices;
using DataTable = System.Data.DataTable;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareEntityClassify
{
    class CompareEntityClassify
    {
        public static List<Handle> GetAllEntityHandleListInLayoutSpace(Transaction trans, Database fileDb)
        {
            var entityHandleList=new List<Handle>();

            var bt = trans.GetObject(fileDb.BlockTableId, OpenMode.ForRead) as BlockTable;
            if (bt!=null)
            {
                foreach (var id in bt)
                {
                    var btr = trans.GetObject(id, OpenMode.ForRead) as BlockTableRecord;
                    // Records that are not layouts, such as block definitions, are skipped, so
                    // entities nested inside blocks are not collected; only the block references
                    // that place them are.
                    if (btr.IsLayout)
                    {
                        foreach (var entityId in btr)
                        {
                            var ent = trans.GetObject(entityId, OpenMode.ForRead) as Entity;
                            entityHandleList.Add(ent.Handle);
                        }
                    }

                    
                }
            }

            return entityHandleList;
        }

        public static void GetEntityHandleInfoInAllSpace(Transaction trans, Database fileDb,
            out List<Handle> entityHandleList, out DataTable dtHandleClassify)
        {
            entityHandleList=new List<Handle>();
            dtHandleClassify=new DataTable();
            dtHandleClassify.Columns.Add("EntityHandle", typeof(Handle));
            dtHandleClassify.Columns.Add("EntityObjectId", typeof(ObjectId));
            dtHandleClassify.Columns.Add("WorkingEntity", typeof(Entity));

            var bt = trans.GetObject(fileDb.BlockTableId, OpenMode.ForRead) as BlockTable;
            if (bt!=null)
            {
                foreach (var id in bt)
                {
                    var btr = trans.GetObject(id, OpenMode.ForRead) as BlockTableRecord;
                    if (btr.IsLayout)
                    {
                        foreach (var entityId in btr)
                        {
                            var ent = trans.GetObject(entityId, OpenMode.ForRead) as Entity;
                            entityHandleList.Add(ent.Handle);
                            // The row values follow the column order above. The stored Entity is
                            // the object opened through trans, so use it only while that
                            // transaction is still open.
                            dtHandleClassify.Rows.Add(ent.Handle,entityId,ent);
                        }
                    }


                }
            }
        }
    }
}
