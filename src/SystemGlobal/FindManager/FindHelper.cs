/*
 * Searches a drawing for entities that carry a specific marker: a given layer, an exact runtime
 * type, and XData made of precisely an application name (group code 1001) followed by one string
 * (group code 1000). The two BlockReference wrappers fix the type and delegate to the general
 * searches. Those differ only in which block table records they walk: the model-space search keeps
 * the record whose name is the model space name, while the layout search takes every record
 * flagged IsLayout. Each search opens and commits its own transaction on db and returns the
 * matching ObjectIds, empty when nothing matches.
 */
using ZwSoft.ZwCAD.DatabaseServices;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.FindManager
{
    /// <summary>
    /// 对象查找帮助类
    /// </summary>
    class FindHelper
    {
        #region 查询图块参照,根据对象类型（已知）、图层名（已知）、XDATA标头名（已知）、XDATA标记名（已知）查询对象
        /// <summary>
        /// 查询模型空间中，图块参照实体(在特定图层下具有指定XDATA标头、XDATA标记)
        /// </summary>
        public static ObjectIdCollection FindBlockReferenceInModelSpace(Database db, string layerName, string entityXdataHeadName, string entityFlag)
        {
            // Example: passing DrawingFrameInfomation.BLOCK_REFERENCE_LAYER_NAME,
            // XDataInfomation.XDATA_HEAD_NAME and DrawingFrameInfomation.BLOCK_REFERENCE_FLAG_NAME
            // finds block references on that layer whose XData is exactly the pair (1001, head
            // name), (1000, flag name).
            return FindEntityInModelSpace(db, layerName, typeof(BlockReference), entityXdataHeadName, entityFlag);
        }

        /// <summary>
        /// 查询布局里，图块参照实体(在特定图层下具有指定XDATA标头、XDATA标记)
        /// </summary>
        public static ObjectIdCollection FindBlockReferenceInLayoutSpace(Database db, string layerName, string entityXdataHeadName, string entityFlag)
        {
            // Same filter, but over every layout record, and the model space record is also
            // flagged IsLayout.
            return FindEntityInLayoutSpace(db, layerName, typeof(BlockReference), entityXdataHeadName, entityFlag);
        }
        #endregion

        //--------------------------------------------------------------------------------------------------------------------

        #region 查询对象，根据对象类型、图层名、XDATA标头名、XDATA标记名查询对象
        /// <summary>
        /// 查询模型空间中，指定图层下，具有指定类型，具有指定XDATA标头、XDATA标记的实体
        /// </summary>
        public static ObjectIdCollection FindEntityInModelSpace(Database db, string layerName, System.Type entityType, string entityXdataHeadName, string entityFlag)
        {
            //查询对象
            ObjectIdCollection entityIdCollection = new ObjectIdCollection();

            // The transaction lives only inside this call and just ObjectIds leave it, so callers
            // open the entities again in their own transaction.
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                //仅查模型空间(不查图纸空间)
                if (!db.BlockTableId.IsNull)
                {
                    // When BlockTableId is null, the scan is skipped and the empty collection is
                    // returned after the commit.
                    BlockTable bt = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                    foreach (ObjectId btrId in bt)
                    {
                        var btr = trans.GetObject(btrId, OpenMode.ForRead) as BlockTableRecord;

                        // Only layout records pass, so ordinary block definitions are never
                        // searched and entities nested inside them are not found.
                        if (btr.IsLayout)
                        {
                            // IsBlockModelSpaceName narrows the walk to the model space record,
                            // leaving paper-space layouts out.
                            if (SymbolUtilityServices.IsBlockModelSpaceName(btr.Name))
                            {
                                foreach (ObjectId entId in btr)
                                {
                                    var ent = trans.GetObject(entId, OpenMode.ForRead) as Entity;
                                    // Objects that are not entities fail the as-cast and are
                                    // skipped.
                                    if (ent != null)
                                    {
                                        //符合特定图层
                                        if (ent.Layer == layerName)
                                        {
                                            //符合特定类型
                                            if (ent.GetType() == entityType)
                                            {
                                                // An entity without XData yields null here and is
                                                // skipped.
                                                var resultBuffer = ent.XData;
                                                if (resultBuffer != null)
                                                {
                                                    //取出XData值进行对比识别
                                                    var xData = resultBuffer.AsArray();
                                                    // Exactly two values are required. An entity whose
                                                    // XData holds a second application or extra values
                                                    // does not match, even if its first two values fit.
                                                    if (xData.Length == 2)
                                                    {
                                                        //XData值类型(TypeCode值)都匹配
                                                        if (xData[0].TypeCode == 1001 && xData[1].TypeCode == 1000)
                                                        {
                                                            // The check above requires group code 1001
                                                            // (registered application name) first and 1000
                                                            // (string) second, in that order.
                                                            var xdataHeadName = xData[0].Value.ToString();
                                                            // Both comparisons below are ordinal and
                                                            // case-sensitive, like the layer test with ==. A
                                                            // null entityXdataHeadName or entityFlag never
                                                            // matches a stored value.
                                                            var flagName = xData[1].Value.ToString();

                                                            //符合特定标头名
                                                            if (string.Equals(entityXdataHeadName, xdataHeadName))
                                                            {
                                                                //符合特定标记名
                                                                if (string.Equals(entityFlag, flagName))
                                                                {
                                                                    // Only the entity's ID is collected; the entity
                                                                    // itself stays with the transaction.
                                                                    entityIdCollection.Add(entId);
                                                                }
                                                            }

                                                        }

                                                    }
                                                }

                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                }

                // Commit ends a transaction that only read objects; nothing was opened for write.
                trans.Commit();
            }

            // Empty when no entity matched or the block table id was null.
            return entityIdCollection;
        }


        /// <summary>
        /// 查询布局空间中，指定图层下，具有指定类型，具有指定XDATA标头、XDATA标记的实体
        /// </summary>
        public static ObjectIdCollection FindEntityInLayoutSpace(Database db, string layerName, System.Type entityType, string entityXdataHeadName, string entityFlag)
        {
            //查询对象
            ObjectIdCollection entityIdCollection = new ObjectIdCollection();

            // Same transaction lifetime and filter chain as the model-space search; only the
            // choice of records differs.
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                if (!db.BlockTableId.IsNull)
                {
                    BlockTable bt = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                    foreach (ObjectId btrId in bt)
                    {
                        var btr = trans.GetObject(btrId, OpenMode.ForRead) as BlockTableRecord;

                        // Every layout record is walked, model space and each paper-space layout,
                        // with no name test. A match in any of them is returned.
                        if (btr.IsLayout)
                        {
                            {
                                foreach (ObjectId entId in btr)
                                {
                                    var ent = trans.GetObject(entId, OpenMode.ForRead) as Entity;
                                    if (ent != null)
                                    {
                                        //符合特定图层
                                        if (ent.Layer == layerName)
                                        {
                                            //符合特定类型
                                            if (ent.GetType() == entityType)
                                            {
                                                var resultBuffer = ent.XData;
                                                if (resultBuffer != null)
                                                {
                                                    //取出XData值进行对比识别
                                                    var xData = resultBuffer.AsArray();
                                                    // The same rule applies: exactly two values, a 1001
                                                    // head followed by a 1000 flag.
                                                    if (xData.Length == 2)
                                                    {
                                                        //XData值类型(TypeCode值)都匹配
                                                        if (xData[0].TypeCode == 1001 && xData[1].TypeCode == 1000)
                                                        {
                                                            var xdataHeadName = xData[0].Value.ToString();
                                                            var flagName = xData[1].Value.ToString();

                                                            //符合特定标头名
                                                            if (string.Equals(entityXdataHeadName, xdataHeadName))
                                                            {
                                                                //符合特定标记名
                                                                if (string.Equals(entityFlag, flagName))
                                                                {
                                                                    // IDs come out grouped by record, in block table
                                                                    // order and then in each record's own entity order.
                                                                    entityIdCollection.Add(entId);
                                                                }
                                                            }

                                                        }

                                                    }
                                                }

                                            }
                                        }
                                    }
                                }


                            }
                        }
                    }

                }

                trans.Commit();
            }

            return entityIdCollection;
        }
        #endregion
    }
}
