/*
 * Splits a list of design drawings into per-part DWG files under the task's split base folder.
 * StartSplit saves and closes every open document, deletes the previous split output and recreates
 * the base folder. It then opens each design file in turn, hands it to DwgDocumentSplit, and saves
 * and closes it again. The task folder name and the list of design paths are fixed at
 * construction, and any failure is rethrown with a prefixed message, so errors from the helpers
 * arrive nested inside this method's prefix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.ApplicationServices;
using CKB.DotNet.ZwCAD.CSharpLib.CadDocument;
using CKB.DotNet.CSharpLib.DirectoryHandler;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.Find;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgSplit
{
    public class DwgDocumentDesignSplit
    {
        string m_DanJuBianHao = string.Empty;
        string m_XiangMuBianHao = string.Empty;
        string m_XiangMuMingCheng = string.Empty;
        string m_XiangMuZhangHao = string.Empty;
        string m_DanJuFolderName = string.Empty;
        /// <summary>
        /// Paths of the design drawings to split; the constructors store the caller's list
        /// reference itself.
        /// </summary>
        List<string> m_DesignFilePathList = new List<string>();

        public DwgDocumentDesignSplit(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuMingCheng, List<string> myDesignFilePathList)
        {
            this.m_DanJuBianHao = myDanJuBianHao;
            this.m_XiangMuBianHao = myXiangMuBianHao;
            this.m_XiangMuMingCheng = myXiangMuMingCheng;
            this.m_DanJuFolderName = LocalTaskListManager.LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao, myXiangMuMingCheng);
            this.m_DesignFilePathList = myDesignFilePathList;
        }

        public DwgDocumentDesignSplit(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuZhangHao, string myXiangMuMingCheng, List<string> myDesignFilePathList)
        {
            this.m_DanJuBianHao = myDanJuBianHao;
            this.m_XiangMuBianHao = myXiangMuBianHao;
            this.m_XiangMuZhangHao = myXiangMuZhangHao;
            this.m_XiangMuMingCheng = myXiangMuMingCheng;
            this.m_DanJuFolderName = LocalTaskListManager.LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao, myXiangMuZhangHao, myXiangMuMingCheng);
            this.m_DesignFilePathList = myDesignFilePathList;
        }

        public DwgDocumentDesignSplit(string myDanJuFolderName, List<string> myDesignFilePathList)
        {
            this.m_DanJuFolderName = myDanJuFolderName;
            this.m_DesignFilePathList = myDesignFilePathList;
        }

        public void StartSplit()
        {
            try
            {
                LocalTaskListManager.LocalTaskListFolder localTaskListFolder = new LocalTaskListManager.LocalTaskListFolder(this.m_DanJuFolderName);
                string dwgSplitBaseFolderPath = localTaskListFolder.GetDwgSplitBaseFolderPath();

                // Open documents are saved and closed before the old output is deleted, and the
                // base folder is recreated only after that, so each run starts from an empty split
                // folder.
                CloseAllDocumentsAtWorking();
                DeletePreviousSplitResult(dwgSplitBaseFolderPath);
                localTaskListFolder.CreateDwgSplitBaseFolder();

                // An empty list leaves just the empty base folder, and paths that no longer exist
                // are skipped without notice.
                foreach (string dwgFilePath in m_DesignFilePathList)
                {
                    if (File.Exists(dwgFilePath))
                    {
                        // The read-only flag is false because the document is saved again after
                        // splitting.
                        Document doc = Application.DocumentManager.Open(dwgFilePath, false);
                        try
                        {
                            DwgDocumentSplit docDesign = new DwgDocumentSplit(doc);
                            docDesign.StartSplit(dwgSplitBaseFolderPath);
                        }
                        finally
                        {
                            // This sits in finally, so the document is saved and closed even when
                            // its split throws. The exception still leaves the loop, and the later
                            // files are not split.
                            AcadDocument.SaveAndCloseDocument(doc);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("在分割设计图文档过程中出错：" + ex.Message);
            }
        }

        /// <summary>
        /// Saves as well as closes, so unsaved edits in open drawings are written to disk before
        /// splitting starts.
        /// </summary>
        private void CloseAllDocumentsAtWorking()
        {
            try
            {
                AcadDocument.SaveAndCloseDocuments();
            }
            catch (Exception ex)
            {
                throw new Exception("关闭当前正在工作的文档出错：" + ex.Message);
            }
        }

        /// <summary>
        /// Clears the whole split base folder, including output from designs that are no longer in
        /// the list.
        /// </summary>
        private void DeletePreviousSplitResult(string dwgSplitBaseFolderPath)
        {
            try
            {
                DirectoryHelper.DeleteDirectory(dwgSplitBaseFolderPath);
            }
            catch (Exception ex)
            {
                throw new Exception("删除前一次分割成果出错：" + ex.Message);
            }
        }
    }
}
