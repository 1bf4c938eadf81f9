/*
 * Fills a summary grid from one of two sources. One is the rows of a query result table, handed
 * over one by one. The other is materials found in the drawing's model space, which are searched,
 * grouped and then shown.
 */
using ZwSoft.ZwCAD.DatabaseServices;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using DataTable = System.Data.DataTable;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;
using CKB.DotNet.CSharpLib.WebServiceHandler;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.SummaryMaterialTable
{
    internal class SummaryMaterialLoad
    {
        /// <summary>
        /// 和项目一起分享的数量汇总表
        /// 查看是否项目数据库中有相应的物料已经存放了
        /// </summary>
        /// <param name="dt">查询物料信息后返回的结果</param>
        /// <param name="dgvSummaryTable">DataGridView控件，显示明细表的控件</param>
        public static void DatabaseMaterialToSummaryDataGridView(DataTable dt, DataGridView dgvSummaryTable)
        {                                             
            // A null or empty table leaves the grid unchanged.
            if (null == dt || dt.Rows.Count == 0)
            {
                return ;
            }

            foreach (DataRow row in dt.Rows)
            {
                // Each table row is handed to AddMajorRowFromDatabase in table order.
                SummaryMaterialTableRow.AddMajorRowFromDatabase(row, dgvSummaryTable);
            }
        }

        /// <summary>
        /// 真实的DWG电气设备材料汇总，不和项目数据库中的物料进行比较
        /// 直接将物料取出显示
        /// </summary>
        /// <param name="db">当前文档数据库对象</param>
        /// <param name="dgvSummaryTable">DataGridView控件，显示明细表的控件</param>
        public static void DwgDatabaseMaterialToSummaryDataGridView(Database db, DataGridView dgvSummaryTable)
        {
            #region 第一步：从物料表（材料汇总使用）中搜索物料，将其取出放在各自的动态类数组中
            List<Material> listDbMaterial = new List<Material>();
            // The list starts empty and is handed to the search; the grouping step below reads it
            // afterwards.
            MaterialDwgGet.SearchingMaterialOfEntityInModalSpace(db, listDbMaterial);
            #endregion 第一步：搜索物料完成

            #region 第二步：根据不同的实体类型将物料分门别类，当成组
            List<Material> listGroupMaterial = new List<Material>();
            listGroupMaterial = MaterialDwgGroup.GroupMaterialInDifferentEntity(listDbMaterial);
            #endregion 第二步：分组物料完成

            #region 第三步：将分组后的物料放在明细表DataGridView中显示
            // Only the grouped list reaches the grid; the ungrouped search results are not shown
            // directly.
            MaterialDwgGroup.GroupMaterialToSummaryDataGridView(listGroupMaterial, dgvSummaryTable);
            #endregion 第三步：将分组后的物料放在明细表DataGridView中显示完成
        }

    }
}
