/*
 * Collects the ids of block references that sit on a given layer in any layout block table record.
 * That covers model space and paper space layouts but skips ordinary block definitions. Both
 * overloads share the same scan: one runs in the caller's transaction, the other wraps it in its
 * own. Layer names are compared with ==, so case must match exactly, and ids come back in block
 * table and record order.
 */
using ZwSoft.ZwCAD.DatabaseServices;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.Find
{
    public class FindBlockRefrencesInLayer
    {

        /// <summary>
        /// The caller must hold an open transaction; every object is opened ForRead through it and
        /// nothing is committed here.
        /// </summary>
        public static ObjectIdCollection ByTransactionAndDatabase(Transaction trans, Database myDatabase, string myLayerName)
        {
            ObjectIdCollection objectids = new ObjectIdCollection();

            if (myDatabase.BlockTableId.IsNull == false)
            {
                BlockTable blockTable = trans.GetObject(myDatabase.BlockTableId, OpenMode.ForRead) as BlockTable;

                foreach (ObjectId blockTableRecordID in blockTable)
                {
                    BlockTableRecord blockTableRecord = trans.GetObject(blockTableRecordID, OpenMode.ForRead) as BlockTableRecord;
                    // IsLayout limits the scan to records that back a layout, so a reference
                    // nested inside another block's definition is not found.
                    if (blockTableRecord.IsLayout == true)
                    {

                        foreach (ObjectId tempObjectID in blockTableRecord)
                        {
                            Entity tempEntity = trans.GetObject(tempObjectID, OpenMode.ForRead) as Entity;
                            if (tempEntity.Layer == myLayerName)
                            {
                                // The exact type test leaves out entities whose class derives from
                                // BlockReference, even though they are block references on this
                                // layer.
                                if (tempEntity.GetType() == typeof(BlockReference))
                                {
                                    objectids.Add(tempObjectID);
                                }
                            }
                        }

                    }
                }
            }
            return objectids;
        }

        public static ObjectIdCollection ByDatabase(Database myDatabase, string myLayerName)
        {
            ObjectIdCollection objectids = new ObjectIdCollection();

            using (Transaction trans = myDatabase.TransactionManager.StartTransaction())
            {
                if (myDatabase.BlockTableId.IsNull == false)
                {
                    BlockTable blockTable = trans.GetObject(myDatabase.BlockTableId, OpenMode.ForRead) as BlockTable;
                    foreach (ObjectId blockTableRecordID in blockTable)
                    {
                        BlockTableRecord blockTableRecord = trans.GetObject(blockTableRecordID, OpenMode.ForRead) as BlockTableRecord;
                        if (blockTableRecord.IsLayout == true)
                        {

                            foreach (ObjectId tempObjectID in blockTableRecord)
                            {
                                Entity tempEntity = trans.GetObject(tempObjectID, OpenMode.ForRead) as Entity;
                                if (tempEntity.Layer == myLayerName)
                                {
                                    if (tempEntity.GetType() == typeof(BlockReference))
                                    {
                                        objectids.Add(tempObjectID);
                                    }
                                }
                            }

                        }
                    }
                }
                // Commit ends the transaction that was used only for reading; the ids collected
                // above are returned after it closes.
                trans.Commit();
            }
            return objectids;
        }



    }
}
