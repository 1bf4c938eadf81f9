/*
 * Writes each drawing frame, together with the entities inside its outer border, to its own DWG
 * file named from the frame's TuHao and ShuoMingNeiRong values. For each frame id it reads the
 * border corners and the two values in a short transaction, zooms the editor to the border,
 * selects by window inside it, adds the frame's own id and saves the collection. The first failure
 * stops the loop and is rethrown with a prefixed message.
 */
using System;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.EditorInput;
using CKB.DotNet.ZwCAD.CSharpLib.DwgFile;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DatabaseBlockReference;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.Find;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgSplit
{
    class DwgDocumentSplitDrawingFrame
    {
        public static void ToFolder(Database db, Editor ed, ObjectIdCollection srcObjectIdCollection, string docFolderPath)
        {
            try
            {
                foreach (ObjectId objId in srcObjectIdCollection)
                {
                    string tuHao = string.Empty;
                    string shuoMingNeiRong = string.Empty;
                    Point3d leftBottomPoint3d = new Point3d(0, 0, 0);
                    Point3d rightTopPoint3d = new Point3d(0, 0, 0);

                    // The transaction only reads values from the frame, and it is committed and
                    // closed before the editor work and the file save.
                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        DrawingFrameBlockReference mypds = new DrawingFrameBlockReference(tr, objId);

                        leftBottomPoint3d = mypds.OuterPolyLeftBottomPoint3d;
                        rightTopPoint3d = mypds.OuterPolyRightTopPoint3d;
                        tuHao = mypds.TuHao;
                        shuoMingNeiRong = mypds.ShuoMingNeiRong;

                        tr.Commit();
                    }

                    ObjectIdCollection targetObjectIdCollection= SelectObjectIdsInWindow(ed, leftBottomPoint3d, rightTopPoint3d);
                    // The frame's own id is added so the output holds the border along with its
                    // contents.
                    targetObjectIdCollection.Add(objId);

                    string extention = ".dwg";
                    // Two frames with the same TuHao and ShuoMingNeiRong produce the same path.
                    // The values go into the file name exactly as they are.
                    string fileNameWithoutExtention = tuHao + "-" + shuoMingNeiRong;
                    string dwgFileWithExtensionPath = docFolderPath + "\\" + fileNameWithoutExtention + extention;

                    AcadDwgFile.ObjectIdsSaveAsDwgFile(db, targetObjectIdCollection, dwgFileWithExtensionPath);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("分割图框出错：" + ex.Message);
            }
        }

        /// <summary>
        /// Sets the view centre to the midpoint of the corners and the view size to their spans.
        /// For example, corners (0,0) and (420,297) give centre (210,148.5), width 420 and height
        /// 297. Math.Abs keeps the size correct whichever corner comes first.
        /// </summary>
        private static ObjectIdCollection SelectObjectIdsInWindow(Editor ed, Point3d leftBottomPoint3d, Point3d rightTopPoint3d)
        {
            try
            {
                ObjectIdCollection objectIdCollection = new ObjectIdCollection();
                // A window selection finds only what is on screen, so the view is first zoomed to
                // the frame.
                using (ViewTableRecord view = ed.GetCurrentView())
                {
                    view.CenterPoint = new Point2d((leftBottomPoint3d.X + rightTopPoint3d.X) / 2, (leftBottomPoint3d.Y + rightTopPoint3d.Y) / 2);
                    view.Width = Math.Abs(rightTopPoint3d.X - leftBottomPoint3d.X);
                    view.Height = Math.Abs(rightTopPoint3d.Y - leftBottomPoint3d.Y);
                    ed.SetCurrentView(view);
                }
                PromptSelectionResult psr = ed.SelectWindow(leftBottomPoint3d, rightTopPoint3d);

                // Any status other than OK, such as an empty window, returns an empty collection,
                // so the saved file holds only the frame.
                if (psr.Status == PromptStatus.OK)
                {
                    foreach (ObjectId objId in psr.Value.GetObjectIds())
                    {
                        objectIdCollection.Add(objId);
                    }
                }

                return objectIdCollection;
            }
            catch (Exception ex)
            {
                throw new Exception("选择图框中的实体出错：" + ex.Message);
            }
        }
    }
}
