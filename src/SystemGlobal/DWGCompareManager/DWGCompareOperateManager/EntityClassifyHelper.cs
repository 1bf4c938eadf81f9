/*
 * Collects the handle of every object owned by a layout block table record of a database, which
 * covers model space and each paper space layout, reading everything through a transaction the
 * caller supplies. Objects are opened only for read, so the drawing is not changed. Handles come
 * out grouped in block table order and then in order within each record, and a drawing with no
 * such objects yields an empty list rather than null.
 */
using System.Collections.Generic;

using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Runtime;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.DWGCompareOperateManager
{
    /// <summary>
    /// 获取实体分类对比数据
    /// </summary>
    internal class EntityClassifyHelper
    {
        /// <summary>
        /// 获取fileDb中所有布局空间中的实体
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="fileDb"></param>
        /// <returns></returns>
        public static List<Handle> GetAllEntityHandleListInLayoutSpace(Transaction trans, Database fileDb)
        {
            // 输出的列表
            List<Handle> myList = new List<Handle>();

            // 块表记录
            BlockTable bt = trans.GetObject(fileDb.BlockTableId, OpenMode.ForRead) as BlockTable;
            // If the block table object does not cast to BlockTable, the empty list is returned.
            if (bt != null)
            {
                // 遍历块表
                #region "foreach"
                foreach (ObjectId id in bt)
                {
                    BlockTableRecord btr = trans.GetObject(id, OpenMode.ForRead) as BlockTableRecord;
                    if (btr.IsLayout)
                    {
                        foreach (ObjectId entityId in btr)
                        {
                            Entity ent = trans.GetObject(entityId, OpenMode.ForRead) as Entity;

                            myList.Add(ent.Handle);
                        }
                    }
                }
                #endregion
            }

            // 返回当前DWG布局空间中的所有实体的Handle列表
            return myList;
        }
    }
}
