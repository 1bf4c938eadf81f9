/*
 * Plots a drawing-list block reference to PDF. DrawingListBlockReference gives the outer polyline
 * corners, and the output name is built from the entity's ObjectId. PlotWindow.ToPDF then writes
 * that window.
 */
using System;

using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PDFPlotManager.PDFPlotWindow;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DatabaseBlockReference;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PDFPlotManager.PDFPlot
{
    /// <summary>
    /// PDFDocumentPlotDrawingList
    /// </summary>
    class PDFDocumentPlotDrawingList
    {
        /// <summary>
        /// 打印图纸目录
        /// </summary>
        /// <param name="myLayout">布局</param>
        /// <param name="entId">块参照id</param>
        /// <param name="outPutFolderPath">打印输出路径</param>
        public static void ToPlot(Transaction trans, Document doc, Layout myLayout, ObjectId entId, string outPutFolderPath)
        {
            try
            {
                //调用打印窗口到PDF函数设置打印
                DrawingListBlockReference myDrawingList = new DrawingListBlockReference(trans, entId);
                // The left-bottom and right-top corners of the outer polyline bound the window to
                // plot.
                Point3d documentFrame_LeftBottomPoint3d = myDrawingList.OuterPolyLeftBottomPoint3d;
                // Their width and height also decide the paper size inside PlotWindow.
                Point3d documentFrame_RightTopPoint3d = myDrawingList.OuterPolyRightTopPoint3d;

                //图纸打印名称
                string shuoMingNeiRong = "图纸目录-" + entId.ToString();
                // No title values are read for a list, so the name is the fixed prefix plus the
                // ObjectId text, unique for each list in the drawing.
                string tuHao = shuoMingNeiRong;

                //设置打印范围
                PlotWindowInfo myPlotWindowInfo = new PlotWindowInfo();
                myPlotWindowInfo.LeftBottomPoint3d = documentFrame_LeftBottomPoint3d;
                myPlotWindowInfo.RightTopPoint3d = documentFrame_RightTopPoint3d;
                // Output goes into the per-document folder made by PDFDocumentPlot.
                myPlotWindowInfo.OutPutFolderPath = outPutFolderPath;
                myPlotWindowInfo.OutPutName = tuHao;

                //打印到PDF
                PlotWindow.ToPDF(doc, myLayout, myPlotWindowInfo);
            }
            catch (Exception ex)
            {
                // ex.ToString keeps the stack trace and nested messages instead of only the
                // message.
                throw new Exception("打印图纸目录出错：" + ex.ToString());
            }
        }
    }
}
