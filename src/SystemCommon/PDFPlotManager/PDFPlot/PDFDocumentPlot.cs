/*
 * Plots one opened drawing to PDF files. It first creates a subfolder named after the drawing
 * file. Then it locks the document and, inside one transaction, walks every block table record
 * that is a layout. Each entity id in such a layout goes to PDFDocumentPlotFrame, together with
 * that layout, the transaction and the subfolder. PDFDocumentPlotFrame decides whether and how the
 * entity is plotted. The transaction is committed only when the whole walk finishes without an
 * exception.
 */
using System;

using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;

using CKB.DotNet.ZwCAD.CSharpLib.CadDocument;

using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PDFPlotManager.PDFPlotWindow;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DatabaseBlockReference;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PDFPlotManager.PDFPlot
{
    /// <summary>
    /// PDFDocumentPlot
    /// </summary>
    public class PDFDocumentPlot
    {
        /// <summary>
        /// 设计文档
        /// </summary>
        private Document m_DocumentWorking = null;

        /// <summary>
        /// PDFDocumentPlot构造函数
        /// </summary>
        /// <param name="myDocumentWorking">文档对象</param>
        public PDFDocumentPlot(Document myDocumentWorking)
        {
            // The document stays owned by the caller, which saves and closes it after ToPlot
            // returns or throws.
            this.m_DocumentWorking = myDocumentWorking;
        }

        /// <summary>
        /// 分割DWG文档成果为PDF
        /// </summary>
        /// <param name="pdfSplitBaseFolderPath">PDF分割区域路径</param>
        public void ToPlot(string pdfSplitBaseFolderPath)
        {
            try
            {
                //获取文档文件夹
                string docFolderPath = this.CreateDocumentFolder(pdfSplitBaseFolderPath);

                //锁定文档
                using (this.m_DocumentWorking.LockDocument())
                {
                    // The lock taken above is held for the whole walk, including every PDF plot
                    // started through PDFDocumentPlotFrame.
                    Database database = this.m_DocumentWorking.Database;

                    //开启图纸文档Database事务
                    using (Transaction trans = database.TransactionManager.StartTransaction())
                    {
                        // A null block table id skips the walk entirely and the empty transaction
                        // is committed.
                        if (!database.BlockTableId.IsNull)
                        {
                            // The block table is opened only for reading; nothing in this walk
                            // writes to the database.
                            BlockTable blockTable = trans.GetObject(database.BlockTableId, OpenMode.ForRead) as BlockTable;
                            if (blockTable != null)
                            {
                                // Block table records are visited in the table's own order, so
                                // PDFs are produced layout by layout in that order.
                                foreach (ObjectId blockTableId in blockTable)
                                {
                                    if (!blockTableId.IsNull)
                                    {
                                        // A record that does not cast to BlockTableRecord is
                                        // skipped without error.
                                        BlockTableRecord blockTableRecord = trans.GetObject(blockTableId, OpenMode.ForRead) as BlockTableRecord;
                                        if (blockTableRecord != null)
                                        {
                                            //如果块定义是布局空间
                                            if (blockTableRecord.IsLayout)
                                            {
                                                LayoutManager layoutManager = LayoutManager.Current;
                                                // The record's LayoutId gives the Layout whose plot
                                                // settings PlotWindow copies; the same layout is
                                                // passed for every entity in the record.
                                                Layout myLayout = trans.GetObject(blockTableRecord.LayoutId, OpenMode.ForRead) as Layout;
                                                // In ZWCAD, as in AutoCAD, IsLayout is also true for
                                                // model space, so frames drawn in model space are
                                                // plotted against the Model layout.
                                                if (myLayout != null)
                                                {
                                                    //获取块定义块参照
                                                    foreach (ObjectId entId in blockTableRecord)
                                                    {
                                                        //打印每个块参照
                                                        PDFDocumentPlotFrame.ToPlot(trans, this.m_DocumentWorking, myLayout, entId, docFolderPath);
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        //提交事务
                        trans.Commit();
                    }
                }

            }
            catch (Exception ex)
            {
                // An exception thrown inside the using blocks disposes the transaction without
                // committing it, and only its message is rewrapped here.
                throw new Exception("打印单个文档过程中出错：" + ex.Message);
            }
        }

        /// <summary>
        /// 创建文档文件夹
        /// </summary>
        /// <param name="pdfSplitBaseFolderPath">Pdf分割结果基础文件夹</param>
        /// <returns>文档文件夹路径</returns>
        private string CreateDocumentFolder(string pdfSplitBaseFolderPath)
        {
            try
            {
                // Document.Name holds the file path of the drawing, so GetFileNameWithoutExtension
                // reduces it to the bare file name.
                string myFullNameWithoutExtension = this.m_DocumentWorking.Name;
                string myFileNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(myFullNameWithoutExtension);
                // Example: a drawing named B1.dwg under base folder P gives P\B1; two files with
                // the same name from different folders share one subfolder.
                string docFolderPath = pdfSplitBaseFolderPath + "\\" + myFileNameWithoutExtension;
                //建立文档文件夹
                System.IO.Directory.CreateDirectory(docFolderPath);

                // Directory.CreateDirectory does nothing when the folder exists, so plotting the
                // same drawing twice in one run reuses its folder.
                return docFolderPath;
            }
            catch (Exception ex)
            {
                // Unlike the other wrappers in this file, this one puts a line break before the
                // original message.
                throw new Exception("创建文档文件夹出错：\n" + ex.Message);
            }
        }
    }
}
