/*
 * Finds an outline rectangle inside a block definition by its XData flag and returns two of its
 * corners in drawing coordinates. The caller passes an open transaction, a block reference id and
 * a flag. The method walks the entities of the referenced block table record and maps the vertices
 * of each tagged polyline through the reference's transform.
 */
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DatabaseBlockReference
{
    public class BlockReferenceOuterPoly
    {
        public static void GetOuterPolyline(Transaction trans, ObjectId blkRefId, string flag, out Point3d myLeftBottomPoint3d, out Point3d myRightTopPoint3d)
        {
            // Out parameters must be assigned on every path. A null transaction, a null id, a
            // non-block object or a missing tagged polyline therefore leaves both corners at
            // (0,0,0).
            myLeftBottomPoint3d = new Point3d(0, 0, 0);
            myRightTopPoint3d = new Point3d(0, 0, 0);


            if (trans != null && !blkRefId.IsNull)
            {
                BlockReference myBlkRef = trans.GetObject(blkRefId, OpenMode.ForRead) as BlockReference;

                if (myBlkRef != null)
                {

                    if (!myBlkRef.BlockTableRecord.IsNull)
                    {
                        BlockTableRecord myBkTblRecord = trans.GetObject(myBlkRef.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
                        if (myBkTblRecord != null)
                        {
                            // The loop does not stop at a match, so when several tagged polylines
                            // exist, the last one enumerated wins.
                            foreach (ObjectId entId in myBkTblRecord)
                            {
                                if (!entId.IsNull)
                                {
                                    DBObject dbObj = trans.GetObject(entId, OpenMode.ForRead);

                                    // Only XData under the application name "CylariaXData" with
                                    // this flag value counts; the flag distinguishes the frame
                                    // outline from the cover outline.
                                    if (CKB.DotNet.ZwCAD.CSharpLib.Extention.AcadXData.ContainsXData(dbObj, "CylariaXData", flag))
                                    {
                                        Polyline pl = dbObj as Polyline;

                                        if (pl != null)
                                        {
                                            // Vertices 0 and 2 are read as opposite corners, which
                                            // needs at least three vertices. BlockTransform maps
                                            // definition coordinates to the drawing: vertex (0,0)
                                            // of a reference inserted at (100,50), with scale 1
                                            // and no rotation, becomes (100,50).
                                            myLeftBottomPoint3d = pl.GetPoint3dAt(0).TransformBy(myBlkRef.BlockTransform);
                                            myRightTopPoint3d = pl.GetPoint3dAt(2).TransformBy(myBlkRef.BlockTransform);
                                        }
                                    }
                                }
                            }
                        }
                    }

                }

            }
        }
    }
}
