/*
 * Compares two DWG files on disk by loading each into a side database, collecting the handles of
 * their layout-space entities and splitting them into added, missing and same lists. The added
 * list is coloured in the new database, the missing list in the old one and the same list in both;
 * then each database is saved under its result path and disposed by the using blocks. Nothing is
 * written unless both source files exist and both load.
 */
using System.Collections.Generic;
using System.IO;

using ZwSoft.ZwCAD.Colors;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.Runtime;

using CKB.DotNet.ZwCAD.CSharpLib.DwgFile;
using CKB.DotNet.ZwCAD.CSharpLib.MessageForm;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.DWGCompareResult
{
    /// <summary>
    /// 两个图纸进行比较
    /// </summary>
    internal class CompareDocumentHelper
    {
        /// <summary>
        /// 两个图纸进行比较 
        /// 将比较的图纸，读入 Database
        /// 调用图纸比较方法
        /// </summary>
        /// <param name="oldDwgFilePath">旧图纸（历史图纸）</param>
        /// <param name="newDwgFilePath">新图纸（当前修改的图纸）</param>
        /// <param name="oldDwgFileResultPath">比较结果的（旧）结果文件保存路径</param>
        /// <param name="newDwgFileResultPath">比较结果的（新）结果文件保存路径</param>
        public static void CompareDocument(string oldDwgFilePath, string newDwgFilePath, string oldDwgFileResultPath, string newDwgFileResultPath)
        {
            // If either source path does not exist, the method returns without raising and no
            // result file is written.
            if (File.Exists(oldDwgFilePath) && File.Exists(newDwgFilePath))
            {
                // 从硬盘读取数据库
                using (Database oldDwgFileDb = AcadDwgFile.GetDwgFileAsDatabase(oldDwgFilePath))
                using (Database newDwgFileDb = AcadDwgFile.GetDwgFileAsDatabase(newDwgFilePath))
                {
                    // Both databases must have loaded, because every later step reads or writes
                    // both of them.
                    if (oldDwgFileDb != null && newDwgFileDb != null)
                    {
                        // 分类。List1是：Old DWG分类，List2是：New DWG分类
                        #region "获取DWG中不同的实体（分类），是一个List"
                        // 读取Old DWG中的所有实体
                        List<Handle> allOldDwgEntityHandleInLayoutSpaceList = CompareEntityClassifyManager.CompareEntityClassify.GetAllEntityHandleListInLayoutSpace(oldDwgFileDb);
                        // 读取New DWG中的所有实体
                        List<Handle> allNewDwgEntityHandleInLayoutSpaceList = CompareEntityClassifyManager.CompareEntityClassify.GetAllEntityHandleListInLayoutSpace(newDwgFileDb);
                        // 获取Old和New比较后，在New中新增的实体
                        List<Handle> addingHandleList = CompareEntityClassifyManager.CompareEntityClassifyAdding.GetAddingHandleList(allOldDwgEntityHandleInLayoutSpaceList, allNewDwgEntityHandleInLayoutSpaceList);
                        // 获取Old和New比较后，在Old中缺失的实体
                        List<Handle> missingHandleList = CompareEntityClassifyManager.CompareEntityClassifyMissing.GetMissingHandleList(allOldDwgEntityHandleInLayoutSpaceList, allNewDwgEntityHandleInLayoutSpaceList);
                        // 获取Old和New比较后，相同的实体
                        List<Handle> sameHandleList = CompareEntityClassifyManager.CompareEntityClassifySame.GetSameHandleList(allOldDwgEntityHandleInLayoutSpaceList, allNewDwgEntityHandleInLayoutSpaceList);
                        #endregion

                        #region "修改比较差异后的DWG颜色"
                        // 修改New中的颜色
                        CompareEntitySetColorManager.CompareEntityColorSetAdding.SetColor(newDwgFileDb, addingHandleList);
                        // 修改Old中的颜色
                        CompareEntitySetColorManager.CompareEntityColorSetMissing.SetColor(oldDwgFileDb, missingHandleList);
                        // 修改Old和New中的颜色
                        CompareEntitySetColorManager.CompareEntityColorSetSameEqual.SetColorForOld(oldDwgFileDb, sameHandleList);
                        // The same handle list is applied to both databases, so each handle in it
                        // is looked up in the old drawing and again in the new one.
                        CompareEntitySetColorManager.CompareEntityColorSetSameEqual.SetColorForNew(newDwgFileDb, sameHandleList);
                        #endregion

                        // 保存
                        oldDwgFileDb.SaveAs(oldDwgFileResultPath, DwgVersion.Current);
                        // Colouring must finish before these saves, since only what the databases
                        // hold at this point reaches the result files; both are written in the
                        // current DWG format.
                        newDwgFileDb.SaveAs(newDwgFileResultPath, DwgVersion.Current);
                    }
                }
            }
        }
    }
}
