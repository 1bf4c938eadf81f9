/*
 * Wraps one cover block reference together with the transaction it was opened in, and exposes the
 * corners of its outline rectangle. Both corner properties call
 * BlockReferenceOuterPoly.GetOuterPolyline with the flag DrawingCoverOuterPolyline and keep one of
 * its two outputs. Each read therefore rescans the block definition and needs the stored
 * transaction still open.
 */
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

using CKB.DotNet.ZwCAD.CSharpLib.Block;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DatabaseBlockReference
{
    /// <summary>
    /// 图纸封面图框
    /// </summary>
    public class DrawingCoverBlockReference
    {
        private ObjectId m_WorkingObjectId = ObjectId.Null;
        private Transaction m_WorkingTransaction = null;

        /// <summary>
        /// Nothing is validated here. A null transaction or id shows up later only as corners at
        /// the origin.
        /// </summary>
        public DrawingCoverBlockReference(Transaction myTransaction, ObjectId myObjectId)
        {
            m_WorkingTransaction = myTransaction;
            m_WorkingObjectId = myObjectId;
        }


        /// <summary>
        /// 得到外框线段,左下角位置
        /// </summary>
        public Point3d OuterPolyLeftBottomPoint3d
        {
            get
            {
                Point3d leftBottomPoint3d = new Point3d(0, 0, 0);
                Point3d rightTopPoint3d = new Point3d(0, 0, 0);


                BlockReferenceOuterPoly.GetOuterPolyline(m_WorkingTransaction, m_WorkingObjectId, "DrawingCoverOuterPolyline", out leftBottomPoint3d, out rightTopPoint3d);

                return leftBottomPoint3d;
            }
        }

        /// <summary>
        /// 得到顶层线段,右上角位置
        /// </summary>
        public Point3d OuterPolyRightTopPoint3d
        {
            // Reading both corners scans the definition twice, once per property.
            get
            {
                Point3d leftBottomPoint3d = new Point3d(0, 0, 0);
                Point3d rightTopPoint3d = new Point3d(0, 0, 0);


                BlockReferenceOuterPoly.GetOuterPolyline(m_WorkingTransaction, m_WorkingObjectId, "DrawingCoverOuterPolyline", out leftBottomPoint3d, out rightTopPoint3d);

                return rightTopPoint3d;
            }
        }
    }
}
