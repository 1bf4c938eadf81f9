/*
 * Plots the area covered by a frame block reference to a file through
 * WindowPloterHelper.PlotWindowAsFile. Both public methods walk the reference's block definition
 * for Polyline entities on the given frame layer and map vertices 0 and 2 into the reference's
 * space. From these they build the plot window and ask PrintSystemHelper for the device, named by
 * PloterInfomation.PLOTER_DEVICE_NAME, and a paper size. PrintDrawingFrameBlockReference also
 * measures the direction of the frame's first edge with computeVectorRatation and puts that angle,
 * in whole degrees, into the PDF file name. Both read through the caller's open transaction.
 */
using System;
using System.IO;

using CKB.DotNet.ZwCAD.CSharpLib.CadPloter;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.FlagManager;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

using Point2d = ZwSoft.ZwCAD.Geometry.Point2d;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.PDFPrinterManager
{
    class PrintBlockReferenceHelper
    {
        /// <summary>
        /// 计算指定矢量的方向角度
        /// </summary>
        private static double computeVectorRatation(Point2d startPoint2d, Point2d endPoint2d)
        {
            //两个参考点进行连线,计算计算出纸设备的图纸矢量(作为初始矢量)
            Point2d referenceStartPoint2d = new Point2d(0, 0);
            // Returns the counterclockwise angle, in radians within [0, 2π), from the +X axis to
            // the vector from startPoint2d to endPoint2d. The reference vector is the +X
            // direction, and its length of 1000 has no effect on the angle.
            Point2d referenceEndPoint2d = new Point2d(1000, 0);

            Point3d tempreferenceStartPoint3d = new Point3d(0, 0, 0);
            // The 3D copies exist only for the cross product, whose Z component gives the turning
            // direction.
            Point3d tempreferenceEndPoint3d = new Point3d(1000, 0, 0);

            //参考图纸矢量
            Vector2d workPaperVector2d = referenceStartPoint2d.GetVectorTo(referenceEndPoint2d);
            Vector3d workPaperVector3d = tempreferenceStartPoint3d.GetVectorTo(tempreferenceEndPoint3d);

            //两个实际点进行连线,计算出转出PDF设备的目标矢量
            Point3d actualStartPoint3d = new Point3d(startPoint2d.X, startPoint2d.Y, 0);
            Point3d actualEndPoint3d = new Point3d(endPoint2d.X, endPoint2d.Y, 0);

            Vector2d pdfVector2d = startPoint2d.GetVectorTo(endPoint2d);
            Vector3d pdfVector3d = actualStartPoint3d.GetVectorTo(actualEndPoint3d);

            //三维向量差乘处理
            //若向量差乘的结果大于0，那么OB位于OA的顺时针方向
            //若向量差乘的结果小于0，那么OB位于OA的逆时针方向
            //若向量差乘的结果等于0，那么OA=OB,AB共线
            Vector3d crossVector = pdfVector3d.CrossProduct(workPaperVector3d);

            double computerAngle = 0;
            // With reference (1000,0,0), the cross product's Z is -1000 × (end.Y − start.Y). So Z
            // < 0 means the target points above the X axis, and the unsigned angle is kept: start
            // (0,0), end (0,5) gives π/2.
            if (crossVector.Z < 0) //参考图纸矢量位于目标矢量的顺时针方向
            {
                computerAngle = pdfVector2d.GetAngleTo(workPaperVector2d);  //delta值范围[0,π]
            }
            else if (crossVector.Z > 0) //参考图纸矢量位于目标矢量的逆时针方向
            {
                // Target below the X axis: the angle is negated here and raised by 2π below, so
                // end (0,-5) gives -π/2 and then 3π/2.
                computerAngle= -1 * pdfVector2d.GetAngleTo(workPaperVector2d); //delta值范围[-π,0]
            }
            else if (pdfVector3d.Z == 0) //共线
            {
                // Reached when end.Y equals start.Y, because the vector's Z is always zero here.
                // The X direction then decides between 0 and π.
                if (endPoint2d.X > startPoint2d.X) //参考图纸矢量位于目标矢量相同方向
                {
                    computerAngle = 0;
                }
                else if (endPoint2d.X < startPoint2d.X) //参考图纸矢量位于目标矢量相反方向
                {
                    // Pointing toward −X gives π, i.e. 180 degrees. Equal X, a zero-length vector,
                    // falls through and leaves 0.
                    computerAngle = Math.PI;            //delta值范围[±π]
                }

            }

            if (computerAngle < 0)
            {
                // Only the negated case lands here, turning negative angles into the range [π,
                // 2π).
                computerAngle = computerAngle + 2 * Math.PI;    //delta值范围[0,2π),其中delta顺时针+,逆时针-
            }


            return computerAngle;
        }

        /// <summary>
        /// 打印图块参照坐标范围对应图纸信息
        /// </summary>
        public static void PrintBlockReference(Transaction trans, Document doc, Layout layout, BlockReference tkBlockReference, string layerBlockReferencePlotPolyline, string outPutFolderPath, string outPutFileName)
        {
            // A null reference does nothing.
            if (tkBlockReference != null)
            {
                BlockTableRecord blockTableRecord = trans.GetObject(tkBlockReference.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;

                if (blockTableRecord != null)
                {
                    // Each Polyline on the frame layer inside the definition triggers its own
                    // plot, all to the same output name.
                    foreach (ObjectId entityId in blockTableRecord)
                    {
                        Entity entity = trans.GetObject(entityId, OpenMode.ForRead)  as Entity;

                        // Ordinal, case-sensitive layer comparison. The exact GetType test below
                        // also excludes classes derived from Polyline.
                        if (string.Equals(entity.Layer, layerBlockReferencePlotPolyline))
                        {
                            //获取Polyline类型的实体
                            if (entity.GetType() == typeof(Polyline))
                            {
                                //外图框
                                Polyline tkPolyline = (Polyline)trans.GetObject(entityId, OpenMode.ForRead);
                                // Example: corners mapped to (420,297) and (0,0) give the window
                                // (0,0)-(420,297). GetPlotPaperSize still receives the two corners
                                // in vertex order, not sorted.
                                if (tkPolyline != null)
                                {
                                    //外图框坐标点集合(先进行转换)
                                    var startPoint3d = tkPolyline.GetPoint3dAt(0).TransformBy(tkBlockReference.BlockTransform);
                                    // Vertices 0 and 2 are taken as opposite corners; Extents2d is
                                    // built from their smaller and larger coordinates, whichever
                                    // corner each one is after a rotation or mirror.
                                    var endPoint3d = tkPolyline.GetPoint3dAt(2).TransformBy(tkBlockReference.BlockTransform);

                                    //打印窗口Extents2d
                                    Extents2d printWindowExtents2d = new Extents2d(Math.Min(startPoint3d.X, endPoint3d.X), Math.Min(startPoint3d.Y, endPoint3d.Y), Math.Max(startPoint3d.X, endPoint3d.X), Math.Max(startPoint3d.Y, endPoint3d.Y));
                                    
                                    //布局返回当前使用的打印设备名
                                    string plotDeviceName = PrintSystemHelper.GetPlotDevice(PloterInfomation.PLOTER_DEVICE_NAME);
                                    
                                    //输出PDF纸张大小
                                    string paperSize = PrintSystemHelper.GetPlotPaperSize(plotDeviceName, startPoint3d, endPoint3d);

                                    //打印图块参照坐标范围对应图纸信息,输出图纸文件
                                    WindowPloterHelper.PlotWindowAsFile(doc, layout, printWindowExtents2d, plotDeviceName, paperSize, outPutFolderPath, outPutFileName);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 打印框体图块参照相关的图纸信息(选定外部矩形,内部带角图签)
        /// </summary>
        public static void PrintDrawingFrameBlockReference(Transaction trans, Document doc, Layout layout, BlockReference tkBlockReference, string layerBlockReferencePlotPolyline, string outPutFolderPath, string outPutFileName)
        {
            // Same frame search, plot window, device and paper size as PrintBlockReference. Only
            // the angle measurement and the file name differ.
            if (tkBlockReference != null)
            {
                BlockTableRecord blockTableRecord = trans.GetObject(tkBlockReference.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;

                if (blockTableRecord != null)
                {
                    foreach (ObjectId entityId in blockTableRecord)
                    {
                        Entity entity = trans.GetObject(entityId, OpenMode.ForRead) as Entity;

                        if (string.Equals(entity.Layer, layerBlockReferencePlotPolyline))
                        {
                            //获取Polyline类型的实体
                            if (entity.GetType() == typeof(Polyline))
                            {
                                //外图框
                                Polyline tkPolyline = (Polyline)trans.GetObject(entityId, OpenMode.ForRead);
                                if (tkPolyline != null)
                                {
                                    //外图框坐标点集合(先进行转换)
                                    var startPoint3d = tkPolyline.GetPoint3dAt(0).TransformBy(tkBlockReference.BlockTransform);
                                    var endPoint3d = tkPolyline.GetPoint3dAt(2).TransformBy(tkBlockReference.BlockTransform);

                                    //打印窗口Extents2d
                                    Extents2d printWindowExtents2d = new Extents2d(Math.Min(startPoint3d.X, endPoint3d.X), Math.Min(startPoint3d.Y, endPoint3d.Y), Math.Max(startPoint3d.X, endPoint3d.X), Math.Max(startPoint3d.Y, endPoint3d.Y));

                                    //布局返回当前使用的打印设备名
                                    string plotDeviceName = PrintSystemHelper.GetPlotDevice(PloterInfomation.PLOTER_DEVICE_NAME);

                                    //输出PDF纸张大小
                                    string paperSize = PrintSystemHelper.GetPlotPaperSize(plotDeviceName, startPoint3d, endPoint3d);

                                    //提取打印设备的图纸矢量(四个顶点按逆时针顺序)
                                    var paperStartPoint3d = tkPolyline.GetPoint3dAt(0).TransformBy(tkBlockReference.BlockTransform);
                                    // Vertices 0 and 1 feed the angle below. They are mapped
                                    // through BlockTransform, so the insert's rotation and any
                                    // mirroring show in the edge between them.
                                    var paperPoint1_3d = tkPolyline.GetPoint3dAt(1).TransformBy(tkBlockReference.BlockTransform);
                                    var paperPoint2_3d = tkPolyline.GetPoint3dAt(2).TransformBy(tkBlockReference.BlockTransform);
                                    var paperPoint3_3d = tkPolyline.GetPoint3dAt(3).TransformBy(tkBlockReference.BlockTransform);

                                    //转换成二维向量
                                    //务必按照ZWCAD某种固化顺序(如顺时针、逆时针)进行计算
                                    Point2d startPoint2d = new Point2d(paperStartPoint3d.X, paperStartPoint3d.Y);
                                    // Z is dropped, so only X and Y decide the angle. Example:
                                    // vertex 0 at (0,0) and vertex 1 at (0,297) give an upward
                                    // edge, π/2.
                                    Point2d endPoint2d = new Point2d(paperPoint1_3d.X, paperPoint1_3d.Y);

                                    //计算旋转角度
                                    double radian = computeVectorRatation(startPoint2d, endPoint2d);
                                    // Radians to degrees: π/2 becomes 90.
                                    double target = radian * 180 / Math.PI;
                                    // Convert.ToInt32 rounds to the nearest integer with ties
                                    // going to the even value; an angle just under 2π rounds up to
                                    // 360, which is taken as 0.
                                    int angle = Convert.ToInt32(target) % 360;

                                    //打印图块参照坐标范围对应图纸信息,输出图纸文件
                                    string tempPath = Path.Combine(outPutFolderPath, outPutFileName);
                                    // Folder and name are combined only to take the file name back
                                    // out without its extension, so "A01.dwg" gives "A01". Any
                                    // directory part inside outPutFileName is dropped.
                                    string tempFileName = Path.GetFileNameWithoutExtension(tempPath);
                                    // A 90-degree edge yields "A01-90.pdf". After the modulo the
                                    // angle always lies in 0 to 359.
                                    string pdfName = tempFileName + "-" + angle.ToString() + ".pdf";

                                    // The PDF goes to outPutFolderPath under the angle-tagged
                                    // name, using the device, paper size and window computed
                                    // above.
                                    WindowPloterHelper.PlotWindowAsFile(doc, layout, printWindowExtents2d, plotDeviceName, paperSize, outPutFolderPath, pdfName);


                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
