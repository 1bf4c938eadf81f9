/*
 * Merges the flat per-entity material list into one Material for each pair of category and id,
 * summing their counts. It then adds each merged entry to the summary grid. The descriptive fields
 * of a merged entry are copied from the first entry of its group, and groups come out ordered by
 * id descending.
 */
using System.Collections.Generic;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.SummaryMaterialTable;
using System.Linq;


namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.SummaryMaterialTable
{
    class MaterialDwgGroup
    {
        #region 分组获取当前图纸的当前面积的的物料数量
        /// <summary>
        /// 整理模型代表的物料清单
        /// </summary>
        /// <param name="materialListInDifferentEntity"></param>
        public static List<Material> GroupMaterialInDifferentEntity(List<Material> materialListInDifferentEntity)
        {
            List<Material> groupMaterialResultList = new List<Material>();

            // A null or empty input returns an empty list, never null, so the display method can
            // loop over the result directly.
            if (materialListInDifferentEntity != null && materialListInDifferentEntity.Count != 0)
            {
                //根据物料引用物料类型和物料Id进行分组
                var groupMaterail = from material in materialListInDifferentEntity
                                    group material by new
                                    {
                                        // Grouping on an anonymous type compares both members by
                                        // value, so entries with equal category and id strings
                                        // land in the same group.
                                        material.MaterialCategory,
                                        material.MaterialId
                                    }
                                        into groupMaterial
                                        orderby groupMaterial.Key.MaterialId descending
                                        select groupMaterial;

                // Groups arrive ordered by MaterialId compared as text in descending order, e.g.
                // id 9 comes before id 10. This is also the order in which rows are added to the
                // grid.
                foreach (var groupMaterial in groupMaterail)
                {
                    int count = 0;

                    foreach (Material material in groupMaterial)
                    {
                        // Example: three entries with counts 1, 1 and 12 give a group count of 14.
                        count = count + material.MaterialCount;
                    }

                    Material headMaterialOfGroup = new Material();

                    headMaterialOfGroup.MaterialCount = count;

                    // Each group holds at least one entry, so First never fails. The first entry
                    // is the earliest one in the input order, and its text fields stand for the
                    // whole group even if later entries differ.
                    headMaterialOfGroup.MaterialCategory = (from material in groupMaterial
                                                            select material).First<Material>().MaterialCategory;

                    headMaterialOfGroup.MaterialId = (from material in groupMaterial
                                                      select material).First<Material>().MaterialId;

                    headMaterialOfGroup.MaterialCode = (from material in groupMaterial
                                                        select material).First<Material>().MaterialCode;

                    headMaterialOfGroup.MaterialName = (from material in groupMaterial
                                                        select material).First<Material>().MaterialName;

                    headMaterialOfGroup.MaterialDesc = (from material in groupMaterial
                                                        select material).First<Material>().MaterialDesc;

                    headMaterialOfGroup.MaterialExtendCode = (from material in groupMaterial
                                                              select material).First<Material>().MaterialExtendCode;

                    headMaterialOfGroup.MaterialExtendDesc = (from material in groupMaterial
                                                              select material).First<Material>().MaterialExtendDesc;

                    headMaterialOfGroup.MaterialUnitName = (from material in groupMaterial
                                                            select material).First<Material>().MaterialUnitName;

                    headMaterialOfGroup.MaterialRemark = (from material in groupMaterial
                                                          select material).First<Material>().MaterialRemark;

                    groupMaterialResultList.Add(headMaterialOfGroup);

                }

            }

            return groupMaterialResultList;

        }

        /// <summary>
        /// 将分组后的材料显示到材料清单中
        /// </summary>
        /// <param name="groupMaterialResultList"></param>
        public static void GroupMaterialToSummaryDataGridView(List<Material> groupMaterialResultList,System.Windows.Forms.DataGridView dgv)
        {
            // Rows are added in list order, one per merged material.
            foreach (Material material in groupMaterialResultList)
            {
                SummaryMaterialTableRow.AddMajorRowFromDwgGroup(material, dgv);
                                                             
            }

        }

        #endregion

    }

}
