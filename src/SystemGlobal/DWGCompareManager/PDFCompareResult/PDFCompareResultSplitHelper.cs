/*
 * Prints every drawing frame found in the layouts of an open drawing to its own PDF. ToFolder
 * walks, inside one transaction, all block table records flagged as layouts. For each block
 * reference on the layer "标准图框" or "材料汇总表" it reads tuHao and ShuoMingNeiRong through
 * DrawingFrameBlockReference and names the PDF "tuHao-ShuoMingNeiRong.pdf". It then passes the
 * reference and its layout to PrintBlockReferenceHelper. All PDFs from one drawing land in a
 * subfolder named after the drawing file without its extension, and the transaction is committed
 * once at the end.
 */
using System;
using System.IO;
using System.Windows.Forms;

using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;

using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DatabaseBlockReference;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.PDFPrinterManager;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.PDFCompareResult
{
    /// <summary>
    /// Stateless; PDFCompareResultObject calls ToFolder once for each existing DWG, once with the
    /// current base folder and once with the history base folder.
    /// </summary>
    internal class PDFCompareResultSplitHelper
    {
        #region 分图

        /// <summary>
        /// 转换成PDF
        /// </summary>
        /// <param name="doc">图形文档</param>
        /// <param name="outPutFolderPath">输出文件夹绝对路径</param>
        public static void ToFolder(Document doc, string outPutFolderPath)
        {
            Database db = doc.Database;

            //文档名
            string dwgFileName = doc.Name;
            // For a document whose Name is C:\work\B-01.dwg this gives B-01, which becomes the
            // subfolder name, so two drawings with the same file name in different folders share
            // one subfolder.
            string dwgName = System.IO.Path.GetFileNameWithoutExtension(dwgFileName);

            //启动事务处理
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                //打开块表
                BlockTable blockTable = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;

                //遍历块表
                foreach (ObjectId blockTableId in blockTable)
                {
                    // Only records with IsLayout set are searched, which includes model space as
                    // well as every paper-space layout.
                    BlockTableRecord blockTableRecord = trans.GetObject(blockTableId, OpenMode.ForRead) as BlockTableRecord;

                    //寻找布局空间
                    if (blockTableRecord.IsLayout == true)
                    {
                        //布局
                        Layout layoutPaperSpace = trans.GetObject(blockTableRecord.LayoutId, OpenMode.ForRead) as Layout;

                        //遍历布局中的对象
                        foreach (ObjectId entityId in blockTableRecord)
                        {
                            // The exact-type test below does not match objects whose class derives
                            // from BlockReference.
                            Entity entity = trans.GetObject(entityId, OpenMode.ForRead) as Entity;

                            //判断是否是块参照
                            if (entity.GetType() == typeof(BlockReference))
                            {
                                //获取对象，类型转换
                                BlockReference blockReference = trans.GetObject(entityId, OpenMode.ForRead) as BlockReference;

                                //如果块参照不为空
                                if (blockReference != null)
                                {
                                    //判断图层名称是否是标准图框
                                    if (string.Equals(blockReference.Layer, "标准图框") == true)
                                    {
                                        //图幅
                                        #region
                                        //创建代表标准图框的块参照类的对象
                                        DrawingFrameBlockReference newBlockReference = new DrawingFrameBlockReference(trans, entityId);

                                        //创建图册名称
                                        string tuCeMingCheng = newBlockReference.ShuoMingNeiRong;

                                        //图号
                                        string tuHao = newBlockReference.TuHao;

                                        //确定PDF文件名
                                        string tuHaoTuCeName = tuHao + "-" + tuCeMingCheng;
                                        // With tuHao A-01 and ShuoMingNeiRong Plan the file is
                                        // A-01-Plan.pdf; two frames with the same pair in one
                                        // drawing produce the same file name.
                                        string pDFFileName = tuHaoTuCeName + ".pdf";

                                        //确定除图形之外的所有元素（富媒体与图幅）的文件路径，并创建该文件夹
                                        string everyPdfFolderPath = Path.Combine(outPutFolderPath, dwgName);
                                        // CreateDirectory does nothing when the folder already
                                        // exists, so every frame in the drawing reuses
                                        // Path.Combine(outPutFolderPath, dwgName).
                                        Directory.CreateDirectory(everyPdfFolderPath);

                                        //打印成PDF
                                        PrintBlockReferenceHelper.PrintBlockReference(trans, doc, layoutPaperSpace, blockReference, "标准图框-外图框",everyPdfFolderPath, pDFFileName);
                                        #endregion
                                    }

                                    //判断图层名称是否是材料汇总表
                                    else if (string.Equals(blockReference.Layer, "材料汇总表") == true)
                                    {
                                        //材料汇总表
                                        #region
                                        //创建代表标准图框的块参照类的对象
                                        DrawingFrameBlockReference newBlockReference = new DrawingFrameBlockReference(trans, entityId);

                                        //创建图册名称
                                        string tuCeMingCheng = newBlockReference.ShuoMingNeiRong;

                                        //图号
                                        string tuHao = newBlockReference.TuHao;

                                        //确定PDF文件名
                                        string tuHaoTuCeName = tuHao + "-" + tuCeMingCheng;
                                        // The name is built the same way as in the frame branch,
                                        // and this branch also passes "标准图框-外图框" to
                                        // PrintBlockReferenceHelper.
                                        string pDFFileName = tuHaoTuCeName + ".pdf";

                                        //确定除图形之外的所有元素（富媒体与图幅）的文件路径，并创建该文件夹
                                        string everyPdfFolderPath = Path.Combine(outPutFolderPath, dwgName);
                                        // Writes to the same per-drawing subfolder as the frame
                                        // branch, so frame PDFs and summary-table PDFs sit side by
                                        // side.
                                        Directory.CreateDirectory(everyPdfFolderPath);

                                        //打印成PDF
                                        PrintBlockReferenceHelper.PrintBlockReference(trans, doc, layoutPaperSpace, blockReference, "标准图框-外图框", everyPdfFolderPath, pDFFileName);
                                        #endregion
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



        #endregion
    }
}
