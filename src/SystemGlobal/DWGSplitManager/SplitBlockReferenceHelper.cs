/*
 * Writes a framed part of the drawing to its own DWG file by passing a set of object IDs and a
 * target path to AcadDwgFile.ObjectIdsSaveAsDwgFileForCurrentVersion. SplitBlockReference sends
 * the block reference alone. SplitBlockReferenceAndWindowEntity first finds the outer frame
 * polyline inside the reference's block definition and maps two of its corners into the
 * reference's space. It then zooms the editor view to that rectangle and adds whatever a window
 * selection over it returns. The second method reads through the caller's open transaction and
 * uses the editor for both the view change and the selection.
 */
using System;
using System.IO;

using CKB.DotNet.ZwCAD.CSharpLib.DwgFile;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGSplitManager
{
    class SplitBlockReferenceHelper
    {
        /// <summary>
        /// 分割图块参照,将图块参照另存为图纸文件
        /// </summary>
        public static void SplitBlockReference(Database db, BlockReference tkBlockReference, string outPutFolderPath, string outPutFileName)
        {
            //图块参照
            ObjectIdCollection tecIdCollection = new ObjectIdCollection();
            // The collection holds just this one ID. The output path is the folder and file name
            // joined by Path.Combine, and no extension is added here, so outPutFileName carries
            // its own.
            tecIdCollection.Add(tkBlockReference.ObjectId);

            //输出图纸全路径
            string dwgPath = Path.Combine(outPutFolderPath, outPutFileName);

            //分割图块参照,将图块参照另存为图纸文件
            AcadDwgFile.ObjectIdsSaveAsDwgFileForCurrentVersion(db, tecIdCollection, dwgPath);
        }


        /// <summary>
        /// 分割图块参照及相交实体，将图块参照及相交实体另存为图纸文件
        /// </summary>
        public static void SplitBlockReferenceAndWindowEntity(Transaction trans, Database db, Editor ed, BlockReference tkBlockReference, string layerBlockReferencePlotPolyline, string outPutFolderPath, string outPutFileName)
        {
            // A null reference does nothing and writes no file.
            if (tkBlockReference != null)
            {
                // The definition is opened through the caller's transaction. If the cast to
                // BlockTableRecord fails, the method also ends without output.
                BlockTableRecord blockTableRecord = trans.GetObject(tkBlockReference.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;

                if (blockTableRecord != null)
                {
                    // Every entity in the definition is scanned, so the export runs once for each
                    // Polyline on the frame layer, each time to the same path.
                    foreach (ObjectId entityId in blockTableRecord)
                    {
                        Entity entity = trans.GetObject(entityId, OpenMode.ForRead) as Entity;

                        // Layer names are compared ordinally and case-sensitively. The exact
                        // GetType test below also rejects any class derived from Polyline.
                        if (string.Equals(entity.Layer,layerBlockReferencePlotPolyline))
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
                                    // Vertices 0 and 2 are read as diagonal corners of the frame.
                                    // BlockTransform moves them from block-definition coordinates
                                    // into the space holding the reference, so the insert's
                                    // position, scale and rotation are applied.
                                    var endPoint3d = tkPolyline.GetPoint3dAt(2).TransformBy(tkBlockReference.BlockTransform);                         

                                    //获取图块中相交的实体 begin
                                    //获取相交的实体的对象ID
                                    ObjectIdCollection windowObjectIdCollection = new ObjectIdCollection();

                                    // The window selection runs through the editor, so it sees
                                    // only what is on screen: the view is first zoomed to the
                                    // frame. If it fails, just the block reference is saved.
                                    using (ViewTableRecord view = ed.GetCurrentView())
                                    {
                                        // Example: corners (0,0) and (420,297) give center
                                        // (210,148.5), width 420 and height 297. Math.Abs keeps
                                        // both sizes positive whichever corner is lower.
                                        view.CenterPoint = new Point2d((startPoint3d.X + endPoint3d.X) / 2, (startPoint3d.Y + endPoint3d.Y) / 2);
                                        view.Width = Math.Abs(endPoint3d.X - startPoint3d.X);
                                        view.Height = Math.Abs(endPoint3d.Y - startPoint3d.Y);
                                        ed.SetCurrentView(view);
                                    }
                                    //开窗选择获得相交图形的对象ID
                                    var selectionResultWindow = ed.SelectWindow(startPoint3d, endPoint3d);
                                    // A window selection returns objects lying wholly inside the
                                    // rectangle, not ones that only cross its edge.
                                    if (selectionResultWindow.Status == PromptStatus.OK)
                                    {
                                        foreach (var objectId in selectionResultWindow.Value.GetObjectIds())
                                        {
                                            windowObjectIdCollection.Add(objectId);
                                        }
                                    }

                                    // The reference itself is added after the selected IDs, so it
                                    // is in the set whatever the selection returned.
                                    windowObjectIdCollection.Add(tkBlockReference.ObjectId);

                                    //输出图纸全路径
                                    string dwgPath = Path.Combine(outPutFolderPath, outPutFileName);

                                    //将图块参照及相交实体另存为图纸文件
                                    AcadDwgFile.ObjectIdsSaveAsDwgFileForCurrentVersion(db, windowObjectIdCollection, dwgPath);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
