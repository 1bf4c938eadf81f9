/*
 * Plots one open drawing by visiting every entity of every layout block record and handing each to
 * PDFDocumentPlotFrame.ToPlot. That call receives the shared transaction, the document, the owning
 * layout and a per-document output folder. ToPlot first creates that folder under the given base
 * folder. It then locks the document and opens one transaction that spans the whole walk and is
 * committed at the end. Any failure, including one from folder creation, is rethrown as a new
 * exception whose message carries the inner exception's full text.
 */
using System;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Runtime;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.Windows;
using System.IO;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PDFPlotManager.PDFPlot;

namespace ZWCAD .Cylaria .PowerPlugin .Global  .SystemCommon .DwgCompare .CompareResult 
{
    internal class ComparePDFDocumentPlot
    {
        /// <summary>
        /// The drawing to plot, set once by the constructor and used for the output folder name,
        /// the document lock and the database.
        /// </summary>
        private Document m_DocumentWorking;

        public ComparePDFDocumentPlot(Document myDocumentWorking)
        {
            m_DocumentWorking = myDocumentWorking;
        }

        public void ToPlot(string pdfSplitBaseFolderPath)
        {
            try
            {
                //需要打印图纸的文件夹
                string splitDocumentFolderPath = this.CreateDocumentFolder(pdfSplitBaseFolderPath);

                //开始打印图纸
                using (m_DocumentWorking.LockDocument())
                {
                    Database db = m_DocumentWorking.Database;
                    // This one transaction covers every GetObject here and in each
                    // PDFDocumentPlotFrame.ToPlot call, since it is passed down; it is committed
                    // once, after all layouts are done.
                    using (Transaction trans = db.TransactionManager.StartTransaction())
                    {
                        if (!db.BlockTableId.IsNull)
                        {
                            BlockTable bt = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                            if (bt != null)
                            {
                                //循环刀符号表中的每个元素
                                foreach (ObjectId id in bt)
                                {
                                    if (!id.IsNull)
                                    {
                                        BlockTableRecord btr = trans.GetObject(id, OpenMode.ForRead) as BlockTableRecord;
                                        if (btr != null)
                                        {
                                            // Only block records tied to a layout, meaning model
                                            // space and each paper-space layout, are walked;
                                            // ordinary block definitions are skipped.
                                            if (btr.IsLayout)
                                            {
                                                LayoutManager layoutManager = LayoutManager.Current;
                                                Layout layout = trans.GetObject(btr.LayoutId, OpenMode.ForRead) as Layout;
                                                if (layout != null)
                                                {
                                                    //循环块表记录中的每个图元
                                                    foreach (ObjectId entId in btr)
                                                    {
                                                        // Every entity id in the layout is passed on
                                                        // whatever its type; no type filtering is done at
                                                        // this level.
                                                        PDFDocumentPlotFrame.ToPlot(trans, m_DocumentWorking, layout, entId, splitDocumentFolderPath);

                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        trans.Commit();
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("打印单个文档过程中出错：\n" + ex.ToString());
            }

        }
        private string CreateDocumentFolder(string pdfSplitBaseFolderPath)
        {
            try
            {
                String currentDocumentFilePath = m_DocumentWorking.Name;
                String currentDocumentFileName = Path.GetFileNameWithoutExtension(currentDocumentFilePath);
                // Example: a document named C:\work\A-01.dwg with base folder D:\out gives
                // D:\out\A-01. CreateDirectory leaves an existing folder in place, so two drawings
                // with the same file name write into one folder.
                String newFolderPath = pdfSplitBaseFolderPath + "\\" + currentDocumentFileName;
                Directory.CreateDirectory(newFolderPath);
                return newFolderPath;
            }
            catch (System.Exception ex)
            {
                // Only the inner message is kept here; because this runs inside ToPlot's try, it
                // is then nested again inside ToPlot's own wrapped message.
                throw new System.Exception("创建文档文件夹出错：" + ex.Message);
            }
        }

    }

}
