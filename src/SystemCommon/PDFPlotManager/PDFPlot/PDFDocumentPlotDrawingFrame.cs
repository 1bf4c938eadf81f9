/*
 * Plots one drawing-frame block reference to PDF. DrawingFrameBlockReference supplies the outer
 * polyline corners and two text values. The corners become the plot window, and the two values are
 * joined into the output file name. PlotWindow.ToPDF then writes that window to the document's
 * folder.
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
    /// PDFDocumentPlotDrawingFrame
    /// </summary>
    class PDFDocumentPlotDrawingFrame
    {
        /// <summary>
        /// 打印图框
        /// </summary>
        /// <param name="myLayout">打印的布局</param>
        /// <param name="entId">块参照对象</param>
        /// <param name="outPutFolderPath">打印输出路径</param>
        public static void ToPlot(Transaction trans,Document doc,Layout myLayout, ObjectId entId, string outPutFolderPath)
        {
            try
            {
                //图框处理类
                DrawingFrameBlockReference drawingFrameBlockRef = new DrawingFrameBlockReference(trans, entId);

                //图框属性设置
                Point3d myLeftBottomPoint3d = drawingFrameBlockRef.OuterPolyLeftBottomPoint3d;
                // These corners set both the plotted window and, through their width and height,
                // the paper size PlotWindow chooses.
                Point3d myRightTopPoint3d = drawingFrameBlockRef.OuterPolyRightTopPoint3d;
                string myShuoMingNeiRong = drawingFrameBlockRef.ShuoMingNeiRong;
                // These two values from the frame reference are the only inputs to the file name.
                string myTuHao = drawingFrameBlockRef.TuHao;

                //图纸打印名称
                string outPutPdfName = myTuHao + "-" + myShuoMingNeiRong;

                //设置打印范围
                PlotWindowInfo myPlotWindowInfo = new PlotWindowInfo();
                myPlotWindowInfo.LeftBottomPoint3d = myLeftBottomPoint3d;
                myPlotWindowInfo.RightTopPoint3d = myRightTopPoint3d;
                // This is the per-document folder from PDFDocumentPlot; the name is appended to it
                // with a backslash.
                myPlotWindowInfo.OutPutFolderPath = outPutFolderPath;
                myPlotWindowInfo.OutPutName = outPutPdfName;

                //打印到PDF
                PlotWindow.ToPDF(doc, myLayout, myPlotWindowInfo);
            }
            catch (Exception ex)
            {
                // ex.ToString keeps the stack trace and the nested messages from PlotWindow.
                throw new Exception("打印图框出错：" + ex.ToString());
            }
        }
    }
}
