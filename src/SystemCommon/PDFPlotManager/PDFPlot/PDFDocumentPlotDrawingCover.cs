/*
 * Plots a cover block reference to PDF. It reads the outer polyline corners through
 * DrawingCoverBlockReference and names the output after the entity's ObjectId. It then passes both
 * to PlotWindow.ToPDF as a window plot.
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
    /// PDFDocumentPlotDrawingCover
    /// </summary>
    class PDFDocumentPlotDrawingCover
    {
        /// <summary>
        /// 打印图框封面
        /// </summary>
        /// <param name="myLayout">打印的布局</param>
        /// <param name="entId">块参照id</param>
        /// <param name="outPutFolderPath">打印输出路径</param>
        public static void ToPlot(Transaction trans, Document doc, Layout myLayout, ObjectId entId, string outPutFolderPath)
        {
            try
            {
                //块参照处理类
                DrawingCoverBlockReference myBlockReference = new DrawingCoverBlockReference(trans, entId);

                //图框属性设置
                Point3d myLeftBottomPoint3d = myBlockReference.OuterPolyLeftBottomPoint3d;
                // These two corners bound the plotted window; PlotWindow also sizes the paper from
                // their width and height.
                Point3d myRightTopPoint3d = myBlockReference.OuterPolyRightTopPoint3d;

                //图纸打印编号和名称
                string shuoMingNeiRong = "图纸封面-" + entId.ToString();
                // No title attributes are read for a cover, so the output name is the fixed prefix
                // plus the ObjectId text, which differs for each cover in the drawing.
                string tuHao = shuoMingNeiRong;

                //设置打印范围
                PlotWindowInfo myPlotWindowInfo = new PlotWindowInfo();
                myPlotWindowInfo.LeftBottomPoint3d = myLeftBottomPoint3d;
                myPlotWindowInfo.RightTopPoint3d = myRightTopPoint3d;
                // This is the per-document folder made by PDFDocumentPlot, not the split base
                // folder.
                myPlotWindowInfo.OutPutFolderPath = outPutFolderPath;
                myPlotWindowInfo.OutPutName = tuHao;

                //打印到PDF
                PlotWindow.ToPDF(doc, myLayout, myPlotWindowInfo);
            }
            catch (Exception ex)
            {
                // ex.ToString keeps the inner stack trace and the nested messages from PlotWindow.
                throw new Exception("打印图纸封面出错：" + ex.ToString());
            }
        }
    }
}
