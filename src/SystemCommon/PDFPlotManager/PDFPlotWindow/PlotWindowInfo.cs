/*
 * Carries the data for one window plot: the two corners of the window, the output folder and the
 * output file name. The corners default to the origin, the folder and name to string.Empty, and
 * ScaleValue to 1.0.
 */
using System.Windows.Forms;

using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.ApplicationServices;

using CKB.DotNet.CSharpLib;
using CKB.DotNet.ZwCAD.CSharpLib.Plot;
using CKB.DotNet.ZwCAD.CSharpLib.CadDocument;
using CKB.DotNet.ZwCAD.CSharpLib.CadCoordinate;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PDFPlotManager.PDFPlotWindow
{
    /// <summary>
    /// PlotWindowInfo
    /// </summary>
    public class PlotWindowInfo
    {
        /// <summary>
        /// PlotWindowInfo 构造函数
        /// </summary>
        public PlotWindowInfo()
        {
        }

        /// <summary>
        /// 缩放比例
        /// </summary>
        public double ScaleValue
        {
            get
            {
                return m_ScaleValue;
            }
            set
            {
                m_ScaleValue = value;
            }
        }

        /// <summary>
        /// 矩形左下角点的坐标
        /// </summary>
        public Point3d LeftBottomPoint3d
        {
            // Left-bottom is a name only: PlotWindow sorts the corners by min and max and uses
            // absolute differences, so swapped corners still plot the same window.
            get
            {
                return m_LeftBottomPoint3d;
            }
            set
            {
                m_LeftBottomPoint3d = value;
            }
        }

        /// <summary>
        /// 矩形右上角点的坐标
        /// </summary>
        public Point3d RightTopPoint3d
        {
            // Left at its default, both corners are the origin, which gives a 0 × 0 window that
            // GetPlotPaperSize rejects.
            get
            {
                return m_RightTopPoint3d;
            }
            set
            {
                m_RightTopPoint3d = value;
            }
        }

        /// <summary>
        /// OutPutPdf名称
        /// </summary>
        public string OutPutName
        {
            // PlotWindow joins this name to OutPutFolderPath with a backslash, so the name must be
            // a valid file name.
            get
            {
                return m_OutPutName;
            }
            set
            {
                m_OutPutName = value;
            }
        }

        /// <summary>
        /// OutPutPdf文件夹路径
        /// </summary>
        public string OutPutFolderPath
        {
            // The folder is not created here; PDFDocumentPlot creates the per-document folder
            // before any plot.
            get
            {
                return m_OutPutFolderPath;
            }
            set
            {
                m_OutPutFolderPath = value;
            }
        }

        /// <summary>
        /// 缩放比例
        /// </summary>
        private double m_ScaleValue = 1.0;

        /// <summary>
        /// 矩形左下角点的坐标
        /// </summary>
        private Point3d m_LeftBottomPoint3d = new Point3d(0, 0, 0);

        /// <summary>
        /// 矩形右上角点的坐标
        /// </summary>
        private Point3d m_RightTopPoint3d = new Point3d(0, 0, 0);

        /// <summary>
        /// OutPutPdf名称
        /// </summary>
        private string m_OutPutName = string.Empty;

        /// <summary>
        /// OutPutPdf文件夹路径
        /// </summary>
        private string m_OutPutFolderPath = string.Empty;

    }
}
