/*
 * Binds a material table to each selected entity by storing a copy under a fixed key in that
 * entity's extension dictionary. When no table is given, it removes that key instead.
 * BandingMaterialToSelectionSet is the only public method and chooses between the two by whether
 * the table is null. Binding skips drawing frames, summary tables, drawing lists, drawing covers
 * and logo block references; removal applies to every selected entity that holds the key. Both run
 * inside the caller's transaction, which must be committed for the changes to persist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZwSoft.ZwCAD.DatabaseServices;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DatabaseBlockReference;
using ZwSoft.ZwCAD.EditorInput;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.BatchEntityMaterialBanding
{
    public class MaterialEntityTransmit
    {       
        /// <summary>
        /// 把草图CAD数据绑定到选中实体集
        /// </summary>
        /// <param name="dtCad">草CAD中存储的DataTable</param>
        /// <param name="ss">选中的实体集</param>
        private static void BandingDataTableCadToSelectionSet(DataTable dtCad, SelectionSet ss, Transaction trans)
        {           
            ObjectId[] objIds = ss.GetObjectIds();
            for (int i = 0; i < objIds.Length; i++)
            {
                ObjectId objId = objIds[i];
                if (IsNoNeedingEntity(trans, objId))
                {
                    continue;
                }
                // Each entity gets its own copy, since a database object can have only one owning
                // dictionary; Assign fills the new object from the dialog's table.
                DataTable dtCadNew = new DataTable();
                dtCadNew.Assign(dtCad);

                Entity ent = trans.GetObject(objId, OpenMode.ForWrite) as Entity;
                if (ent != null)
                {
                    if (ent.ExtensionDictionary.IsNull)
                    {
                        // An entity without an extension dictionary gets one created first, which
                        // is why the entity is opened for write.
                        ent.CreateExtensionDictionary();
                    }
                    DBDictionary dictObject = trans.GetObject(ent.ExtensionDictionary, OpenMode.ForWrite) as DBDictionary;
                    if (dictObject != null)
                    {
                        // SetAt replaces any entry already under the key, so rebinding overwrites
                        // the earlier material rather than adding to it.
                        dictObject.SetAt("CylariaBandingMaterialDataTable", dtCadNew);
                    }
                }
                //一定要将DBDictionary对象添加到trans事务中和DataTable相应的事务中去！不然出错！          
                trans.AddNewlyCreatedDBObject(dtCadNew, true);
            }
        }

        private static bool IsNoNeedingEntity(Transaction trans,ObjectId objId)
        {
            bool flag = false;
            // The checks stop at the first match; any of the five listed block kinds excludes the
            // entity from binding.
            if (BlockReferenceType.IsDrawingFrameBlockRef(trans, objId))
            {
                flag = true;
            }
            else if (BlockReferenceType.IsSummaryTableBlockRef(trans, objId))
            {
                flag = true;
            }
            else if (BlockReferenceType.IsDrawingListBlockRef(trans, objId))
            {
                flag = true;
            }
            else if (BlockReferenceType.IsDrawingCoverBlockRef(trans, objId))
            {
                flag = true;
            }
            else if (BlockReferenceType.IsLogoBlockRef(trans, objId))
            {
                flag = true;
            }
            else
            {
                flag = false;
            }
            return flag;           
        }


        /// <summary>
        /// 没有选中绑定CAD草图物料中，需要去掉选中集中的绑定CAD草图物料
        /// </summary>
        /// <param name="ss">全局选择集对象实例</param>
        private static void RemoveBandingDataTableCadOfSelectionSet(Transaction trans, SelectionSet ss)
        {           
            ObjectId[] objIds = ss.GetObjectIds();
            for (int i = 0; i < objIds.Length; i++)
            {
                ObjectId objId = objIds[i];
                // The entity itself is only read; just its dictionary is opened for write.
                Entity ent = trans.GetObject(objId, OpenMode.ForRead) as Entity;
                if (ent != null)
                {
                    if (!ent.ExtensionDictionary.IsNull)
                    {
                        DBDictionary dictObject = trans.GetObject(ent.ExtensionDictionary, OpenMode.ForWrite) as DBDictionary;
                        if (dictObject != null)
                        {
                            // Only entities that hold the key are changed; the others in the
                            // selection are left as they are.
                            if (dictObject.Contains("CylariaBandingMaterialDataTable"))
                            {                               
                                dictObject.Remove("CylariaBandingMaterialDataTable");
                            }
                        }
                    }
                }
            }            
        }

        /// <summary>
        /// 把CAD草图中的物料信息绑定到指定选择集中
        /// </summary>
        /// <param name="dtCad">草CAD中存储的DataTable</param>
        /// <param name="ss">选中的实体集</param>
        public static void BandingMaterialToSelectionSet(DataTable dtCad, SelectionSet ss, Transaction trans)
        {
            // A null table is the signal to clear bindings rather than set them.
            if (dtCad != null)
            {                
                BandingDataTableCadToSelectionSet(dtCad, ss, trans);                
            }
            else
            {
                RemoveBandingDataTableCadOfSelectionSet(trans, ss);
            }
        }
    }
}
