/*
 * Plots a summary-table block reference to PDF. SummaryTableBlockReference gives the outer
 * polyline corners and two text values. The corners become the plot window, and the values are
 * joined into the file name. PlotWindow.ToPDF then writes that window to the document's folder.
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
    /// PDFDocumentPlotSummaryTable
    /// </summary>
    class PDFDocumentPlotSummaryTable
    {
        /// <summary>
        /// 打印图框清册
        /// </summary>
        /// <param name="trans">事务</param>
        /// <param name="doc">文档</param>
        /// <param name="myLayout">布局</param>
        /// <param name="entId">块参照id</param>
        /// <param name="outPutFolderPath">打印输出路径</param>
        public static void ToPlot(Transaction trans, Document doc, Layout myLayout, ObjectId entId, string outPutFolderPath)
        {
            try
            {
                //获取图框的属性信息
                SummaryTableBlockReference mySummaryTableBlockReference = new SummaryTableBlockReference(trans, entId);
                Point3d frame_LeftBottomPoint3d = mySummaryTableBlockReference.OuterPolyLeftBottomPoint3d;
                // These corners bound the window to plot and, through their width and height, pick
                // the paper size.
                Point3d frame_RightTopPoint3d = mySummaryTableBlockReference.OuterPolyRightTopPoint3d;
                string myShuoMingNeiRong = mySummaryTableBlockReference.ShuoMingNeiRong;
                // Both values come from the table's block reference and are the only inputs to the
                // output name.
                string myTuHao = mySummaryTableBlockReference.TuHao;

                //图纸打印名称
                string outPutPdfName = myTuHao + "-" + myShuoMingNeiRong;

                //设置打印范围
                PlotWindowInfo myPlotWindowInfo = new PlotWindowInfo();
                myPlotWindowInfo.LeftBottomPoint3d = frame_LeftBottomPoint3d;
                myPlotWindowInfo.RightTopPoint3d = frame_RightTopPoint3d;
                myPlotWindowInfo.OutPutFolderPath = outPutFolderPath;
                // The file is written under the per-document folder from PDFDocumentPlot.
                myPlotWindowInfo.OutPutName = outPutPdfName;
                
                //调用打印窗口到PDF函数设置打印
                PlotWindow.ToPDF(doc, myLayout, myPlotWindowInfo);
            }
            catch (Exception ex)
            {
                // ex.ToString keeps the stack trace and the nested messages from PlotWindow.
                throw new Exception("打印材料清册出错：" + ex.ToString());
            }
        }
    }
}
