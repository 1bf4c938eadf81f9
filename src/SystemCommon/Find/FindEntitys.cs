/*
 * Finds block references on a layer, with two ways to get candidates. One is a SelectAll on the
 * Editor, filtered by layer and INSERT type. The other scans the layout block table records of a
 * database. Each public finder that takes an XData name then keeps only candidates whose entity
 * holds that name under "CylariaXData". Transaction overloads use the caller's transaction, and
 * Database overloads open their own.
 */
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.Find
{
    public class FindEntitys
    {
        /// <summary>
        /// 获取指定图层内的块参照集合
        /// </summary>
        /// <param name="ed"></param>
        /// <param name="myLayerName"></param>
        /// <returns></returns>
        public static ObjectIdCollection FilterBlockReferenceIdsInLayer(Editor ed, string myLayerName)
        {
            // 构造一个选择集
            TypedValue[] tvs = new TypedValue[] {
                new TypedValue((int) DxfCode.LayerName, myLayerName),
                new TypedValue((int) DxfCode.Start, "INSERT")
            };
            // The two filter entries must both hold: the DXF layer name equals myLayerName and the
            // entity type is INSERT, the DXF name for a block reference. Selection filters accept
            // wildcard patterns in layer names, unlike the == compare in the database scan.
            SelectionFilter sl = new SelectionFilter(tvs);

            ObjectIdCollection objectids = new ObjectIdCollection();
            PromptSelectionResult assemblyObjectResult = ed.SelectAll(sl);   
            // Any other status, such as no entity matching, returns an empty collection instead of
            // an error.
            if (assemblyObjectResult.Status == PromptStatus.OK)
            {
                ObjectId[] assemblyObjectIds = assemblyObjectResult.Value.GetObjectIds();    
                foreach (ObjectId id in assemblyObjectIds)
                {
                    objectids.Add(id);
                }
            }

            return objectids;
        }

        /// <summary>
        /// 获取指定图层内的块参照的objectID集合
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="myDatabase"></param>
        /// <param name="myLayerName"></param>
        /// <returns></returns>
        private static ObjectIdCollection FilterBlockReferenceIdsInLayer(Transaction trans, Database myDatabase, string myLayerName)
        {
            // Same layout-only, exact-type scan as FindBlockRefrencesInLayer, run in the caller's
            // transaction without committing it.
            ObjectIdCollection objectids = new ObjectIdCollection();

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

            return objectids;
        }


        public static ObjectIdCollection FilterBlockReferenceIdsInDatabase(Transaction trans, Editor ed, string layerName, string xdataName)
        {
            ObjectIdCollection objectIdCollection = new ObjectIdCollection();
            // Candidates come from the Editor's document, so these ids belong to the database the
            // Editor works on, not necessarily the one trans was started on.
            ObjectIdCollection objIds = FilterBlockReferenceIdsInLayer(ed, layerName);
            foreach (ObjectId id in objIds)
            {
                if (CKB.DotNet.ZwCAD.CSharpLib.Extention.AcadXData.ContainsXData(trans, id, "CylariaXData", xdataName))
                {
                    objectIdCollection.Add(id);
                }
            }
            return objectIdCollection;
        }
        public static ObjectIdCollection FilterBlockReferenceIdsInDatabase(Database myDatabase, Editor ed, string layerName, string xdataName)
        {
            ObjectIdCollection objectIdCollection = new ObjectIdCollection();

            // As above, candidates come from the Editor's document rather than from myDatabase
            // itself.
            ObjectIdCollection objIds = FilterBlockReferenceIdsInLayer(ed, layerName);
            foreach (ObjectId id in objIds)
            {
                // Each candidate gets its own short transaction on myDatabase, committed after its
                // single check, instead of one transaction for the whole loop.
                using (Transaction trans = myDatabase.TransactionManager.StartTransaction())
                {
                    if (CKB.DotNet.ZwCAD.CSharpLib.Extention.AcadXData.ContainsXData(trans, id, "CylariaXData", xdataName))
                    {
                        objectIdCollection.Add(id);
                    }
                    trans.Commit();
                }
            }

            return objectIdCollection;
        }
        public static ObjectIdCollection FilterObjectIdsInDatabase(Transaction trans, Database myDatabase, string layerName, string xdataName)
        {
            ObjectIdCollection objectIdCollection = new ObjectIdCollection();

            // Candidates come from the database scan here, so no Editor or selection is needed.
            ObjectIdCollection objIdCollection = FilterBlockReferenceIdsInLayer(trans, myDatabase, layerName);
            foreach (ObjectId id in objIdCollection)
            {
                if (id.IsNull == false)
                {
                    Entity entity = trans.GetObject(id, OpenMode.ForRead) as Entity;
                    if (entity != null)
                    {
                        if (CKB.DotNet.ZwCAD.CSharpLib.Extention.AcadXData.ContainsXData(entity, "CylariaXData", xdataName))
                        {
                            objectIdCollection.Add(id);
                        }
                    }

                }
            }
            return objectIdCollection;
        }
        public static ObjectIdCollection FilterObjectIdsInDatabase(Database myDatabase, string layerName, string xdataName)
        {
            ObjectIdCollection objectIdCollection = new ObjectIdCollection();

            // One transaction covers the scan and every XData check and is committed once at the
            // end.
            using (Transaction trans = myDatabase.TransactionManager.StartTransaction())
            {

                ObjectIdCollection objIdCollection = FilterBlockReferenceIdsInLayer(trans, myDatabase, layerName);
                foreach (ObjectId id in objIdCollection)
                {
                    if (id.IsNull == false)
                    {
                        Entity entity = trans.GetObject(id, OpenMode.ForRead) as Entity;
                        if (entity != null)
                        {
                            if (CKB.DotNet.ZwCAD.CSharpLib.Extention.AcadXData.ContainsXData(entity, "CylariaXData", xdataName))
                            {
                                objectIdCollection.Add(id);
                            }
                        }

                    }
                }

                trans.Commit();
            }

            return objectIdCollection;
        }

      
    }
}
