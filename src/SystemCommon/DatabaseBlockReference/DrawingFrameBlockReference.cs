/*
 * Wraps one drawing-frame block reference with the transaction it was opened in, giving access to
 * its outline corners, attribute texts and attribute alignment points. The corner properties
 * delegate to BlockReferenceOuterPoly.GetOuterPolyline with the flag TkOuterPolyline. Every other
 * property passes the stored transaction, the id and a fixed tag string to
 * AcadBlockWithAttributes. No value is cached, so each read or write goes back to the database and
 * requires the stored transaction to still be open.
 */
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

using CKB.DotNet.ZwCAD.CSharpLib.Block;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DatabaseBlockReference
{
    /// <summary>
    /// 图纸图框
    /// </summary>
    public class DrawingFrameBlockReference
    {
        /// <summary>
        /// Both fields are set once in the constructor and never changed, so an instance stays
        /// bound to one reference and one transaction.
        /// </summary>
        private ObjectId m_WorkingObjectId = ObjectId.Null;
        private Transaction m_WorkingTransaction = null;

        public DrawingFrameBlockReference(Transaction myTransaction, ObjectId myObjectId)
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


                // This flag differs from the cover's flag, so a frame block's outline is found
                // only if its rectangle carries exactly this XData value.
                BlockReferenceOuterPoly.GetOuterPolyline(m_WorkingTransaction, m_WorkingObjectId, "TkOuterPolyline", out leftBottomPoint3d, out rightTopPoint3d);

                return leftBottomPoint3d;
            }
        }

        /// <summary>
        /// 得到顶层线段,右上角位置
        /// </summary>
        public Point3d OuterPolyRightTopPoint3d
        {
            get
            {
                Point3d leftBottomPoint3d = new Point3d(0, 0, 0);
                Point3d rightTopPoint3d = new Point3d(0, 0, 0);


                // This repeats the scan done by the left-bottom getter. The right-top corner is
                // vertex 2 of the tagged polyline, mapped to drawing coordinates.
                BlockReferenceOuterPoly.GetOuterPolyline(m_WorkingTransaction, m_WorkingObjectId, "TkOuterPolyline", out leftBottomPoint3d, out rightTopPoint3d);

                return rightTopPoint3d;
            }
        }


      



        /// <summary>
        /// 属性,工程名称
        /// </summary>
        public string GongChengMingCheng
        {
            // Each text property pairs a getter and a setter on one tag literal. The literal must
            // equal the attribute tag in the frame block, and renaming a tag means editing both
            // accessors.
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "工程名称");
            }
            set
            {
                // The setter writes through the stored transaction, so that transaction must allow
                // modification and be committed for the new text to persist.
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "工程名称", value);
            }
        }
        /// <summary>
        /// 属性,设计阶段
        /// </summary>
        public string SheJiJieDuan
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "设计阶段");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "设计阶段", value);
            }
        }
        /// <summary>
        /// 属性,批准
        /// </summary>
        public string PiZhunRen
        {
            get
            {
                // The same tag literal is read by PiZhunRenAlignmentPoint, so a tag change must be
                // made in both places.
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "批准");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "批准", value);
            }
        }
        /// <summary>
        /// 属性,审核1
        /// </summary>
        public string ShenHeRen1
        {
            get
            {
                // 审核1 and 审核2 are separate tags, and each property maps to exactly one of them.
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "审核1");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "审核1", value);
            }
        }
        /// <summary>
        /// 属性,审核2
        /// </summary>
        public string ShenHeRen2
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "审核2");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "审核2", value);
            }
        }
        /// <summary>
        /// 属性,校核
        /// </summary>
        public string JiaoHeRen
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "校核");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "校核", value);
            }
        }
        /// <summary>
        /// 属性,设计
        /// </summary>
        public string SheJiRen
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "设计");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "设计", value);
            }
        }
        /// <summary>
        /// 属性,CAD制图
        /// </summary>
        public string CadZhiTu
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "CAD制图");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "CAD制图", value);
            }
        }
        /// <summary>
        /// 属性,比例
        /// </summary>
        public string BiLi
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "比例");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "比例", value);
            }
        }
        /// <summary>
        /// 属性,日期
        /// </summary>
        public string RiQi
        {
            get
            {
                // The date is stored and returned as a plain string, with no parsing or format
                // check.
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "日期");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "日期", value);
            }
        }
        /// <summary>
        /// 属性,说明内容
        /// </summary>
        public string ShuoMingNeiRong
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "说明内容");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "说明内容", value);
            }
        }
        /// <summary>
        /// 属性,版本号
        /// </summary>
        public string BanBenHao
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "版本号");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "版本号", value);
            }
        }
        /// <summary>
        /// 属性,图号
        /// </summary>
        public string TuHao
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "图号");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "图号", value);
            }
        }


        /// <summary>
        /// 属性,公司图标 的对齐点
        /// </summary>
        public Point3d GongSiTuBiaoAlignmentPoint
        {
            // The alignment-point properties are read-only. 公司图标 has only an alignment point here
            // and no text accessor.
            get
            {
                return AcadBlockWithAttributes.GetTagAlignmentPoint(m_WorkingTransaction, m_WorkingObjectId, "公司图标");
            }
        }
        /// <summary>
        /// 属性,批准 的对齐点
        /// </summary>
        public Point3d PiZhunRenAlignmentPoint
        {
            get
            {
                // This property shares its tag literal with the PiZhunRen text property. The same
                // pairing holds for the 审核1, 审核2, 校核, 设计 and CAD制图 alignment properties below.
                return AcadBlockWithAttributes.GetTagAlignmentPoint(m_WorkingTransaction, m_WorkingObjectId, "批准");
            }
        }
        /// <summary>
        /// 属性,审核1 的对齐点
        /// </summary>
        public Point3d ShenHeRen1AlignmentPoint
        {
            get
            {
                return AcadBlockWithAttributes.GetTagAlignmentPoint(m_WorkingTransaction, m_WorkingObjectId, "审核1");
            }
        }
        /// <summary>
        /// 属性,审核2 的对齐点
        /// </summary>
        public Point3d ShenHeRen2AlignmentPoint
        {
            get
            {
                return AcadBlockWithAttributes.GetTagAlignmentPoint(m_WorkingTransaction, m_WorkingObjectId, "审核2");
            }
        }
        /// <summary>
        /// 属性,校核 的对齐点
        /// </summary>
        public Point3d JiaoHeRenAlignmentPoint
        {
            get
            {
                return AcadBlockWithAttributes.GetTagAlignmentPoint(m_WorkingTransaction, m_WorkingObjectId, "校核");
            }
        }
        /// <summary>
        /// 属性,设计 的对齐点
        /// </summary>
        public Point3d SheJiRenAlignmentPoint
        {
            get
            {
                return AcadBlockWithAttributes.GetTagAlignmentPoint(m_WorkingTransaction, m_WorkingObjectId, "设计");
            }
        }
        /// <summary>
        /// 属性,CAD制图 的对齐点
        /// </summary>
        public Point3d CadZhiTuAlignmentPoint
        {
            get
            {
                // This is the last alignment accessor. Tags such as 工程名称 or 图号 have no alignment
                // point exposed by this class.
                return AcadBlockWithAttributes.GetTagAlignmentPoint(m_WorkingTransaction, m_WorkingObjectId, "CAD制图");
            }
        }
    }
}
