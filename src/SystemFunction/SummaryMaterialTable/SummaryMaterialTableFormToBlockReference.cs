/*
 * Clears the drawing's existing summary-table entities and redraws them from a material grid at a
 * point the user picks, all inside one transaction. StartOutPut checks its input before prompting
 * and attaches the grid to an OutputSummaryMaterialTable. It then erases the old entities and
 * initializes the block definition from the template folder, then the layer, then the block
 * references. Finally it sends each row index to the output object and commits.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CKB.DotNet.ZwCAD.CSharpLib.CadEditor;
using CKB.DotNet.ZwCAD.CSharpLib.CadEntity;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.Find;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;
using Application = ZwSoft.ZwCAD.ApplicationServices.Application;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.SummaryMaterialTable
{
    class SummaryMaterialTableFormToBlockReference
    {
        /// <summary>
        /// Replaces every summary sheet in the active drawing with new A3 sheets built from the
        /// grid, placed at a point the user picks.
        /// </summary>
        public static void StartOutPut(DataGridView dgvSummaryTable)
        {
            Document myDoc = Application.DocumentManager.MdiActiveDocument;
            Database myDatabase = myDoc.Database;
            // Both checks run before the point prompt, so an empty grid or a missing template
            // folder fails without asking the user to pick.
            if (dgvSummaryTable.Rows.Count == 0)
            {
                throw new Exception("没有要输出的材料清册数据！");
            }
            string summaryTableModelFolderPath = SummaryTableConfig.GetSummaryTableFolderPath();
            if (!Directory.Exists(summaryTableModelFolderPath))
            {
                throw new Exception("模板文件夹不存在！");
            }

            PromptPointResult insertPoint = AcadEditorGet.GetPoint("\n请指定材料汇表插入点");
            if (insertPoint.Status != PromptStatus.OK)
            {
                throw new Exception("选取插入点不正确，请重新选取！");
            }

            OutputSummaryMaterialTable outSummaryTable = new OutputSummaryMaterialTable();
            // Rows are later passed only by index, so the grid must be attached before any
            // OutputSummaryTable call.
            outSummaryTable.SummaryTableDataGridView = dgvSummaryTable;

            using (Transaction myTrans = myDatabase.TransactionManager.StartTransaction())
            {
                //删除块
                ObjectIdCollection blockRefIdsSummaryTable = FindEntitys.FilterObjectIdsInDatabase(myTrans, myDatabase, "材料汇总表", "SummaryTable");
                // Erasing runs before the new references are created, so the filter sees only what
                // the drawing held before this call.
                AcadDelete.DeleteEntitysInDatabase(myTrans, myDatabase, blockRefIdsSummaryTable);

                //初始化
                outSummaryTable.IntialStandardSummaryTableBlock(myTrans, myDatabase, summaryTableModelFolderPath);
                outSummaryTable.IntialLayer(myTrans, myDatabase);
                outSummaryTable.IntialStandardSummaryTableBlockRefs(myTrans, myDatabase, insertPoint.Value);

                //遍历材料清册中每行数据
                foreach (DataGridViewRow dataRow in dgvSummaryTable.Rows)
                {
                    outSummaryTable.OutputSummaryTable(myTrans, myDatabase, dataRow.Index);
                }
                // Commit is the last step, so an exception anywhere above leaves the transaction
                // uncommitted when it is disposed, and the erase is discarded along with
                // everything else.
                myTrans.Commit();
            }
        }
    }
}
