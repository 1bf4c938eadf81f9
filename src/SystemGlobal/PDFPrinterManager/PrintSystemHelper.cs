/*
 * Resolves the plotter and paper-size names for printing a frame. The paper size is looked up in
 * the PDF plotter configuration from the frame's width and height, then checked against the sizes
 * the named device offers on this machine. The device itself can also be checked for existence.
 * Each failed check throws an exception with a descriptive message instead of returning a default.
 */
using System;

using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.Geometry;

using CKB.DotNet.ZwCAD.CSharpLib.Plot;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.PDFPrinterManager
{
    internal class PrintSystemHelper
    {
        /// <summary>
        /// Composes the two overloads below, so a failure in either lookup surfaces as an
        /// exception.
        /// </summary>
        public static string GetPlotPaperSize(string plotDeviceName,Point3d myLeftBottomPoint3d,Point3d myRightTopPoint3d)
        {
            string plotPaperSize = GetPlotPaperSize(myLeftBottomPoint3d, myRightTopPoint3d);

            return GetPlotPaperSize(plotDeviceName,plotPaperSize);
        }

        public static string GetPlotPaperSize(Point3d myLeftBottomPoint3d, Point3d myRightTopPoint3d)
        {
            try
            {
                // Abs makes the corner order irrelevant; corners (0,0) and (420,297) give a width
                // of 420 and a height of 297.
                double myWidth = Math.Abs(myRightTopPoint3d.X - myLeftBottomPoint3d.X);//图框的宽度
                double myHeight = Math.Abs(myRightTopPoint3d.Y - myLeftBottomPoint3d.Y);//图框的高度

                string paperSize = SystemCommon.PowerSystem.PDFPloterConfig.ReadCanonicalMediaNameFromXmlFile(myWidth,myHeight,2);//这是默认的加边量偏移

                if (string.IsNullOrEmpty(paperSize))
                {
                    throw new Exception("不能打印该大小的图框："+myWidth.ToString()+"×"+myHeight.ToString());
                }
                return paperSize;
            }
            catch (Exception ex)
            {
                // The empty-result exception above is caught here too, so its text appears inside
                // this wrapper, together with the stack trace because ToString is used.
                throw new Exception("获取打印区域的图纸大小出错："+ex.ToString());
            }
        }

        public static string GetPlotPaperSize(string plotDeviceName,string plotPaperSize)
        {
            bool myPlotPaperSizeIsExsits=AcadPlotDevice.PlotPaperSizeIsExsitsInCurrentSystem(plotDeviceName,plotPaperSize);

            if (!myPlotPaperSizeIsExsits)
            {
                throw new Exception("打印机："+plotDeviceName+"不存在图纸大小："+plotPaperSize);
            }

            return plotPaperSize;
        }

        public static string GetPlotDevice(string plotDeviceName)
        {
            try
            {
                bool blDeviceExist=AcadPlotDevice.PlotDeviceIsExsitsInCurrentSystem(plotDeviceName);
                if (!blDeviceExist)
                {
                    throw new Exception("系统中不存在打印机："+plotDeviceName);
                }
                return plotDeviceName;
            }
            catch(Exception ex)
            {
                throw new Exception("获取打印机设备出错："+ex.Message);
            }
        }


    }

}
