/*
 * Dispatches one entity of a layout to the plot class that matches its block type, checked by
 * BlockReferenceType within the caller's transaction. The checks run in a fixed order, so an
 * entity that passes several checks is plotted only by the first one.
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
    /// PDFDocumentPlotFrame
    /// </summary>
    class PDFDocumentPlotFrame
    {
        /// <summary>
        /// 根据块参照类型分别打印图框
        /// </summary>
        /// <param name="myLayout">布局</param>
        /// <param name="frameId">块参照id</param>
        /// <param name="docFolderPath">文档文件夹路径</param>
        public static void ToPlot(Transaction trans, Document doc, Layout myLayout, ObjectId frameId, string docFolderPath)
        {
            // Drawing frames, summary tables, drawing lists and covers each go to their own plot
            // class; any other entity is skipped.
            try
            {
                //如果是图框
                if (BlockReferenceType.IsDrawingFrameBlockRef(trans,frameId))
                {
                    //打印图框
                    PDFDocumentPlotDrawingFrame.ToPlot(trans,doc, myLayout, frameId, docFolderPath);
                }
                //如果是图纸清册
                else if (BlockReferenceType.IsSummaryTableBlockRef(trans,frameId))
                {
                    //打印材料清册
                    PDFDocumentPlotSummaryTable.ToPlot(trans, doc, myLayout, frameId, docFolderPath); 
                }
                //如果是图纸目录
                else if (BlockReferenceType.IsDrawingListBlockRef(trans, frameId))
                {
                    // Reached only when the entity is neither a drawing frame nor a summary table.
                    PDFDocumentPlotDrawingList.ToPlot(trans, doc, myLayout, frameId, docFolderPath);
                }
                //如果是图纸封面
                else if (BlockReferenceType.IsDrawingCoverBlockRef(trans, frameId))
                {
                    // A cover is tested last, after frame, summary table and drawing list.
                    PDFDocumentPlotDrawingCover.ToPlot(trans, doc, myLayout, frameId, docFolderPath);
                }
            }
            catch (Exception ex)
            {
                // The inner classes already wrap with ex.ToString, so the final message nests
                // several prefixes and stack traces.
                throw new Exception("打印文档中的图框出错：" + ex.ToString());
            }
        }
    }
}
