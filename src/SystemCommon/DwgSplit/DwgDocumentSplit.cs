/*
 * Splits one open drawing into separate DWG files inside a subfolder named after the drawing.
 * StartSplit creates the subfolder, locks the document and looks up the object ids of four kinds
 * of block reference: drawing frames, summary tables, drawing lists and covers, each by a pair of
 * names. Each id set goes to its own splitter class, and the lock covers all four lookups and
 * splits.
 */
using System;
using System.IO;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.ApplicationServices;
using CKB.DotNet.ZwCAD.CSharpLib.CadDocument;
using CKB.DotNet.ZwCAD.CSharpLib.DwgFile;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.Find;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgSplit
{
    public class DwgDocumentSplit
    {
        /// <summary>
        /// The caller owns this document; this class locks it but neither saves nor closes it.
        /// </summary>
        Document m_DocumentWorking = null;

        public DwgDocumentSplit(Document myDocumentWorking)
        {
            this.m_DocumentWorking = myDocumentWorking;
        }

        public void StartSplit(string dwgSplitBaseFolderPath)
        {
            try
            {
                string dwgSplitFolder = CreateDocumentFolder(dwgSplitBaseFolderPath);

                // The lock is held while the frame splitter changes the editor view and selects
                // entities, as well as during the database reads.
                using (DocumentLock acLockDoc = this.m_DocumentWorking.LockDocument())
                {
                    Database db = this.m_DocumentWorking.Database;
                    Editor ed = this.m_DocumentWorking.Editor;

                    // Each lookup passes a Chinese name and an English name for the same kind of
                    // block.
                    ObjectIdCollection drawingFrameObjectIds = FindBlockReferencesInDatabase.ByDatabase(db, "标准图框", "DrawingFrame");
                    ObjectIdCollection summaryTableObjectIds = FindBlockReferencesInDatabase.ByDatabase(db, "材料汇总表", "SummaryTable");
                    ObjectIdCollection drawingListObjectIds = FindBlockReferencesInDatabase.ByDatabase(db, "图纸目录", "DrawingList");
                    ObjectIdCollection drawingCoverObjectIds = FindBlockReferencesInDatabase.ByDatabase(db, "图纸封面", "DrawingCover");

                    // Only the frame splitter needs the editor, which it uses for window
                    // selection.
                    DwgDocumentSplitDrawingFrame.ToFolder(db,ed,drawingFrameObjectIds, dwgSplitFolder);
                    DwgDocumentSplitSummaryTable.ToFolder(db,summaryTableObjectIds, dwgSplitFolder);
                    DwgDocumentSplitDrawingList.ToFolder(db,drawingListObjectIds, dwgSplitFolder);
                    DwgDocumentSplitDrawingCover.ToFolder(db,drawingCoverObjectIds, dwgSplitFolder);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("分割单个文档过程中出错：" + ex.Message);
            }
        }

        /// <summary>
        /// Name holds the document's path, so D:\t\A1.dwg with base folder B gives the folder B\A1.
        /// CreateDirectory does nothing if that folder already exists.
        /// </summary>
        private string CreateDocumentFolder(string dwgSplitBaseFolderPath)
        {
            try
            {
                string relativeFilePath = m_DocumentWorking.Name;
                string fileNameWithoutExtention = Path.GetFileNameWithoutExtension(relativeFilePath);
                string dwgSplitFolder = dwgSplitBaseFolderPath + "\\" + fileNameWithoutExtention;
                Directory.CreateDirectory(dwgSplitFolder);

                return dwgSplitFolder;
            }
            catch (Exception ex)
            {
                throw new Exception("创建文档文件夹出错：" + ex.Message);
            }
        }
    }
}
