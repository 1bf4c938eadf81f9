/*
 * Walks every layout block of the drawing and, for each block reference placed on one of four
 * named layers, prints that frame to its own PDF in the given folder. Drawing frames on the "标准图框"
 * and "材料汇总表" layers are named from the drawing number and description read through
 * DrawingFrameBlockReference. Catalogue and cover frames on "图纸目录" and "图纸封面" are named from their
 * object id. All reading and printing happens inside one transaction, which is passed down to the
 * print helpers and committed at the end.
 */
using System;

using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.Geometry;

using ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.BlockReferenceManager;

using ZwApplic = ZwSoft.ZwCAD.ApplicationServices.Application;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.PDFPrinterManager
{
    public class PDFSplitHelper
    {
        public static void ToFolder(Document doc, string outPutFolderPath)
        {
            Database database = doc.Database;
            // This single transaction is shared with DrawingFrameBlockReference and
            // PrintBlockReferenceHelper, so every object they open stays open until the commit
            // below.
            using (Transaction trans=database.TransactionManager.StartTransaction())
            {
                BlockTable bt = trans.GetObject(database.BlockTableId, OpenMode.ForRead) as BlockTable;
                foreach(ObjectId id in bt)
                {
                    BlockTableRecord btr=trans.GetObject(id,OpenMode.ForRead) as BlockTableRecord;
                    // Only layout blocks are searched, and model space counts as a layout too;
                    // ordinary block definitions are skipped.
                    if (btr.IsLayout)//判断是否是布局
                    {
                        // The owning layout is handed to the print helpers together with the frame
                        // reference.
                        Layout layout = trans.GetObject(btr.LayoutId, OpenMode.ForRead) as Layout;

                        //遍历布局下的所有对象
                        foreach (ObjectId each in btr)
                        {
                            Entity entity = trans.GetObject(each,OpenMode.ForRead) as Entity;
                            // The exact type test means that entities of classes derived from
                            // BlockReference do not pass.
                            if (entity.GetType() == typeof(BlockReference))//BlockReference 类型
                            {
                                BlockReference br = trans.GetObject(each, OpenMode.ForRead) as BlockReference;
                                if (br != null)
                                { 
                                    if(string.Equals(br.Layer,"标准图框"))
                                    {
                                        var myDrawingFrameBlockReference=new DrawingFrameBlockReference(trans, each);

                                        string shuoMingNeiRong = myDrawingFrameBlockReference.ShuoMingNeiRong;
                                        string tuHao = myDrawingFrameBlockReference.TuHao;
                                        // For example, TuHao "A-01" and ShuoMingNeiRong "平面图" give
                                        // "A-01-平面图.pdf"; two frames with the same pair map to the
                                        // same file name.
                                        string layOutName = tuHao + "-" + shuoMingNeiRong;
                                        string pdfFileName = layOutName + ".pdf";

                                        //图纸报名解析
                                        PrintBlockReferenceHelper.PrintDrawingFrameBlockReference(trans, doc, layout, br, "标准图框-外图框", outPutFolderPath, pdfFileName);
                                    }
                                    else if(string.Equals(br.Layer, "材料汇总表"))
                                    {
                                        var myDrawingFrameBlockReference = new DrawingFrameBlockReference(trans, each);

                                        string shuoMingNeiRong = myDrawingFrameBlockReference.ShuoMingNeiRong;
                                        string tuHao = myDrawingFrameBlockReference.TuHao;
                                        string layOutName = tuHao + "-" + shuoMingNeiRong;
                                        string pdfFileName = layOutName + ".pdf";

                                        //图纸报名解析
                                        PrintBlockReferenceHelper.PrintDrawingFrameBlockReference(trans, doc, layout, br, "标准图框-外图框", outPutFolderPath, pdfFileName);
                                    }
                                    else if (string.Equals(br.Layer, "图纸目录"))
                                    {
                                        // Catalogue frames take no drawing number here, so the
                                        // ObjectId text keeps each file name distinct within the
                                        // drawing.
                                        string layOutName = "图纸目录-" + each.ToString();
                                        string pdfFileName = layOutName + ".pdf";

                                        //图纸报名解析
                                        PrintBlockReferenceHelper.PrintBlockReference(trans, doc, layout, br, "图纸目录-外图框", outPutFolderPath, pdfFileName);
                                    }
                                    else if (string.Equals(br.Layer, "图纸封面"))
                                    {
                                        string layOutName = "图纸封面-" + each.ToString();
                                        string pdfFileName = layOutName + ".pdf";

                                        //图纸报名解析
                                        PrintBlockReferenceHelper.PrintBlockReference(trans, doc, layout, br, "图纸封面-外图框", outPutFolderPath, pdfFileName);
                                    }
                                }
                            }//end if
                        } //end foreac (ObjectId each in btr)
                    }//end if (btr.IsLayout)
                }//end foreac (ObjectId id in bt)
                // Everything was opened for read, so committing only closes the transaction after
                // all the print calls have run.
                trans.Commit();//结束事务
            }//end using (Transaction trans=database.TransactionManager.StartTransaction())
        }//end method ToFolder
    }
}
