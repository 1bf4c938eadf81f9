/*
 * Recolours drawing objects to a fixed ACI palette index inside a transaction the caller supplies.
 * ChangeColorForEntity is the only public entry: a plain entity is upgraded to write and
 * recoloured directly, while a block reference goes through a private path that recolours the
 * reference, then its attribute references, then every entity in the block definition it points
 * to. Each object is opened for read and upgraded just before its colour is written, and the
 * changes take effect only when that transaction is committed.
 */
using ZwSoft.ZwCAD.Colors;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Runtime;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.DWGCompareOperateManager
{
    /// <summary>
    /// 修改实体颜色
    /// </summary>
    internal class EntityColorSetHelper
    {
        #region "【三】修改颜色"

        /// <summary>
        /// 修改实体颜色
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="ent"></param>
        public static void ChangeColorForEntity(Transaction trans, Entity ent, short colorIndex)
        {
            if (ent != null)
            {
                // 块参照
                if (ent.GetType() == typeof(BlockReference))
                {
                    // The test compares exact runtime types, so classes derived from
                    // BlockReference fail it and are recoloured like plain entities, leaving their
                    // attributes and definition alone.
                    BlockReference blkRef = ent as BlockReference;
                    ChangeColorOfBlockReference(trans, blkRef, colorIndex);
                }
                // 直线线段。多段线线段
                else
                {
                    #region  "非块引用"

                    // Writing Color on an object opened only for read is rejected, so the entity
                    // is switched to write first within the same transaction.
                    ent.UpgradeOpen();
                    // ByAci with an index sets a fixed palette color on the entity.
                    ent.Color = Color.FromColorIndex(ColorMethod.ByAci, colorIndex);

                    #endregion
                }
            }
        }
        /// <summary>
        /// 修改块参照的颜色
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="blkRef"></param>
        private static void ChangeColorOfBlockReference(Transaction trans, BlockReference blkRef, short colorIndex)
        {
            // Nothing happens when either the transaction or the reference is null; the
            // transaction is needed to open the attribute and definition objects.
            if (trans != null)
            {
                if (blkRef != null)
                {
                    // 块参照
                    blkRef.UpgradeOpen();
                    blkRef.Color = Color.FromColorIndex(ColorMethod.ByAci, colorIndex);
                    // 属性
                    ChangeAttributesColorInBlockReferenceByBlock(trans, blkRef, colorIndex);
                    // 块表记录
                    BlockTableRecord btr = trans.GetObject(blkRef.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
                    // 块实体
                    ChangeEntityColorInBlockTableRecordByBlock(trans, btr, colorIndex);
                }
            }
        }
        /// <summary>
        /// 块表记录的颜色修改
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="btr"></param>
        private static void ChangeEntityColorInBlockTableRecordByBlock(Transaction trans, BlockTableRecord btr, short colorIndex)
        {
            if (btr != null)
            {
                #region "颜色块设置 foreach (ObjectId entityId in btr)"

                // Every entity owned by the definition is recoloured, and because the definition
                // is shared, other references to the same block in this database show the new
                // colour too; nested block references get only their own Color set.
                foreach (ObjectId entityId in btr)
                {
                    Entity entity = trans.GetObject(entityId, OpenMode.ForRead) as Entity;
                    // 块实体仅指某些实体
                    if (entity != null)
                    {
                        // 修改颜色
                        entity.UpgradeOpen();
                        // For example, with colorIndex 1 every entity in the definition gets ACI
                        // colour 1, replacing any ByBlock or ByLayer setting it had.
                        entity.Color = Color.FromColorIndex(ColorMethod.ByAci, colorIndex);
                    }
                }

                #endregion
            }
        }
        /// <summary>
        /// 属性的颜色修改
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="blkRef"></param>
        private static void ChangeAttributesColorInBlockReferenceByBlock(Transaction trans, BlockReference blkRef, short colorIndex)
        {
            // Attribute references belong to the insert rather than to the definition, so the
            // definition loop never reaches them and they must be recoloured here.
            if (blkRef.AttributeCollection.Count != 0)
            {
                #region "属性颜色设置"

                foreach (ObjectId attId in blkRef.AttributeCollection)
                {
                    // Null ids and ids that do not open as AttributeReference are skipped instead
                    // of stopping the loop.
                    if (!attId.IsNull)
                    {
                        AttributeReference attRef = trans.GetObject(attId, OpenMode.ForRead) as AttributeReference;
                        if (attRef != null)
                        {
                            // 修改颜色
                            attRef.UpgradeOpen();
                            attRef.Color = Color.FromColorIndex(ColorMethod.ByAci, colorIndex);
                        }
                    }
                }

                #endregion
            }
        }

        #endregion
    }
}
