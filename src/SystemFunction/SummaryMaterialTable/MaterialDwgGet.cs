/*
 * Reads the material tables bound to model-space entities and flattens them into a list of
 * Material objects. The public method opens a transaction and walks every entity in model space.
 * For each entity whose extension dictionary holds an entry named CylariaBandingMaterialDataTable,
 * every row of that table becomes a Material. The count given to each row depends on the entity: 1
 * for block references and most other entities, and the polyline length truncated to an integer
 * for polylines. Results are appended to the caller's list, which is never cleared here.
 */
using System.Collections.Generic;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;


namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.SummaryMaterialTable
{
    class MaterialDwgGet
    {
        #region  获取模型空间下所有包含我们自定义的DataTable的实体列表

        /// <summary>
        /// 获取当前图纸中所有实体的简洁的物料清单
        /// </summary>
        public static void SearchingMaterialOfEntityInModalSpace(Database db, List<Material> materialListInDifferentEntity)
        {
            // Everything below is opened for read inside this one transaction. It is committed
            // once after the walk, even when the block table or model space is missing.
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                if (!db.BlockTableId.IsNull)
                {
                    BlockTable blockTable = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;

                    if (blockTable != null)
                    {
                        ObjectId modalSpcaeId = blockTable[BlockTableRecord.ModelSpace];

                        if (!modalSpcaeId.IsNull)
                        {
                            BlockTableRecord modalSpcaeBlock = trans.GetObject(modalSpcaeId, OpenMode.ForRead) as BlockTableRecord;

                            if (modalSpcaeBlock != null)
                            {
                                foreach (ObjectId entId in modalSpcaeBlock)
                                {
                                    BandingMaterialOfEntityIdToListMaterial(trans, entId, materialListInDifferentEntity);

                                }

                            }

                        }

                    }


                }

                trans.Commit();
            }


        }

        private static void BandingMaterialOfEntityIdToListMaterial(Transaction trans, ObjectId entId, List<Material> materialListInDifferentEntity)
        {
            // A null id means the entity has no bound material table, so it is skipped.
            ObjectId dataTableId = CKB.DotNet.ZwCAD.CSharpLib.CadDictionary.AcadExtensionDictionary.DBObjectExisitsInExtensionDictionary(trans, entId, "CylariaBandingMaterialDataTable");
            if (!dataTableId.IsNull)
            {
                DataTable dataTable = trans.GetObject(dataTableId, OpenMode.ForRead) as DataTable;

                Entity entity = trans.GetObject(entId, OpenMode.ForRead) as Entity;

                if (entity != null)
                {
                    int numberCount = 1;

                    // The check compares the exact runtime type, so types derived from
                    // BlockReference or Polyline fall to the last branch and get a count of 1.
                    if (entity.GetType() == typeof(BlockReference))
                    {

                        BlockReference blockRef = entity as BlockReference;

                        if (blockRef != null)
                        {
                            // If the block record cannot be read as a BlockTableRecord, nothing is
                            // added for this block.
                            BlockTableRecord blockRecord = trans.GetObject(blockRef.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;

                            //块表私图纸块
                            if (blockRecord != null)
                            {
                                numberCount = 1;

                                BandingMaterialOfEntityToListMaterial(dataTable, numberCount, materialListInDifferentEntity);
                            }
                        }


                    }
                    else if (entity.GetType() == typeof(Polyline))
                    {

                        Polyline polyLine = entity as Polyline;

                        if (polyLine != null)
                        {
                            // The length is truncated, not rounded: a polyline 12.7 units long
                            // gives 12, and one shorter than 1 unit gives 0.
                            numberCount = (int)polyLine.Length;

                            BandingMaterialOfEntityToListMaterial(dataTable, numberCount, materialListInDifferentEntity);

                        }

                    }
                    else
                    {
                        numberCount = 1;
                        BandingMaterialOfEntityToListMaterial(dataTable, numberCount, materialListInDifferentEntity);
                    }


                }

            }

        }

        private static void BandingMaterialOfEntityToListMaterial(DataTable dtCadBanding, int countValue, List<Material> materialListInDifferentEntity)
        {
            // A table that failed the cast to DataTable is null here and adds nothing.
            if (dtCadBanding != null)
            {
                int indexMcategory = dtCadBanding.GetColumnIndexAtName("my_m_category");

                int indexMid = dtCadBanding.GetColumnIndexAtName("my_m_id");

                int indexMcode = dtCadBanding.GetColumnIndexAtName("my_m_code");

                int indexMname = dtCadBanding.GetColumnIndexAtName("my_m_name");

                int indexMdesc = dtCadBanding.GetColumnIndexAtName("my_m_desc");

                int indexMextendCode = dtCadBanding.GetColumnIndexAtName("my_m_extend_code");

                int indexMextendDesc = dtCadBanding.GetColumnIndexAtName("my_m_extend_desc");

                int indexMunitName = dtCadBanding.GetColumnIndexAtName("my_m_unit_name");

                int indexMremark = dtCadBanding.GetColumnIndexAtName("my_m_remark");

                // Each row becomes its own Material carrying the entity's count, so an entity with
                // three bound rows adds three entries with that same count.
                for (int k = 0; k < dtCadBanding.NumRows; k++)
                {

                    Material materialOfEntity = new Material();

                    // Cell values are converted with ToString, so non-string cells are stored in
                    // their text form.
                    materialOfEntity.MaterialCategory = dtCadBanding.GetCellAt(k, indexMcategory).Value.ToString();

                    materialOfEntity.MaterialId = dtCadBanding.GetCellAt(k, indexMid).Value.ToString();

                    materialOfEntity.MaterialCode = dtCadBanding.GetCellAt(k, indexMcode).Value.ToString();

                    materialOfEntity.MaterialName = dtCadBanding.GetCellAt(k, indexMname).Value.ToString();

                    materialOfEntity.MaterialDesc = dtCadBanding.GetCellAt(k, indexMdesc).Value.ToString();

                    materialOfEntity.MaterialExtendCode = dtCadBanding.GetCellAt(k, indexMextendCode).Value.ToString();

                    materialOfEntity.MaterialExtendDesc = dtCadBanding.GetCellAt(k, indexMextendDesc).Value.ToString();

                    materialOfEntity.MaterialUnitName = dtCadBanding.GetCellAt(k, indexMunitName).Value.ToString();

                    materialOfEntity.MaterialRemark = dtCadBanding.GetCellAt(k, indexMremark).Value.ToString();

                    materialOfEntity.MaterialCount = countValue;

                    materialListInDifferentEntity.Add(materialOfEntity);

                }

            }

        }
        #endregion

    }

}
