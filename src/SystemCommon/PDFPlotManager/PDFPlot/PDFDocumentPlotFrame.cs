using System;

using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

using CKB.DotNet.ZwCAD.CSharpLib.EntityPoint;
using CKB.DotNet.ZwCAD.CSharpLib.CadEntityExtension;
using CKB.DotNet.ZwCAD.CSharpLib.CadEntityPoint;

using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.SystemTool;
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
            // Only drawing frames and summary tables are plotted here. Covers and drawing lists
            // have their own plot classes that are not called from this dispatcher.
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
            }
            catch (Exception ex)
            {
                throw new Exception("打印文档中的图框出错：" + ex.ToString());
            }
        }
    }
}
