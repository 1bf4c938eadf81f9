/*
 * Gives property access to one block reference, reached through a caller's Transaction and
 * ObjectId, with the same structure as the drawing-list wrapper. It exposes project, stage,
 * approval, review, check, design, drafting, scale, date, description, version and drawing-number
 * attributes as read-write strings. It also returns the alignment points of seven attributes and
 * the two corners of the polyline named "TkOuterPolyline". The constructor stores the pair, and
 * each property forwards it with a fixed tag to AcadBlockWithAttributes or BlockReferenceOuterPoly
 * without caching. Every read therefore reflects the drawing at that moment, and every write is
 * handed on at once.
 */
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using CKB.DotNet.ZwCAD.CSharpLib.Block;
using CKB.DotNet.ZwCAD.CSharpLib.MessageForm;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DatabaseBlockReference
{
    /// <summary>
    /// 专门用于提取取总说明表的属性
    /// </summary>
    public class SummaryTableBlockReference
    {
        //工作中的ObjectID
        private ObjectId m_WorkingObjectId = ObjectId.Null;
        //工作中的Transaction
        private Transaction m_WorkingTransaction = null;

        /// <summary>
        /// 构造方法，对需要操作的ObjectID进行赋值
        /// </summary>
        /// <param name="myTransaction"> 需要操作的transaction</param>
        /// <param name="myObjectId"> 需要操作的objectId</param>
        public SummaryTableBlockReference(Transaction myTransaction,ObjectId myObjectId)
        {
            // No check is made on either argument; both are kept for every later property access,
            // and nothing else ever assigns these fields.
            m_WorkingTransaction = myTransaction;
            m_WorkingObjectId = myObjectId;
        }
        /// <summary>
        /// 获取外框线左下坐标
        /// </summary>
        public Point3d OuterPolyLeftBottomPoint3d
        {
            get 
            {
                // These origin values never reach the caller, because the out parameters must be
                // assigned by GetOuterPolyline before it returns.
                Point3d myPt1 = new Point3d(0.0, 0.0, 0.0);
                Point3d myPt2 = new Point3d(0.0, 0.0, 0.0);
                // The drawing-list wrapper passes "DrawingListOuterPolyline"; this one passes
                // "TkOuterPolyline", so the two wrappers ask the helper for differently named
                // outlines.
                BlockReferenceOuterPoly.GetOuterPolyline(m_WorkingTransaction, m_WorkingObjectId, "TkOuterPolyline", out myPt1, out myPt2);
                return myPt1;
            }
        }
        /// <summary>
        /// 获取外框线右上坐标
        /// </summary>
        public Point3d OuterPolyRightTopPoint3d
        {
            get
            {
                Point3d myPt1 = new Point3d(0.0, 0.0, 0.0);
                Point3d myPt2 = new Point3d(0.0, 0.0, 0.0);
                // Repeats the full lookup and keeps the second out point, so reading both corners
                // means two lookups.
                BlockReferenceOuterPoly.GetOuterPolyline(m_WorkingTransaction, m_WorkingObjectId, "TkOuterPolyline", out myPt1, out myPt2);
                return myPt2;
            }
        }
        /// <summary>
        /// 获取或者设置块参照[工程名称]属性的值
        /// </summary>
        public string GongChengMingCheng
        {
            get
            {
                // Getter and setter share the literal "工程名称"; changing one without the other would
                // make the property read and write different attributes.
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "工程名称");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction,m_WorkingObjectId,"工程名称",value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[设计阶段]属性的值
        /// </summary>
        public string SheJiJieDuan
        {
            get 
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "设计阶段"); 
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "设计阶段",value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[批准]属性的值
        /// </summary>
        public string PiZhunRen 
        {
            get 
            {
                // The property is called PiZhunRen but the tag is "批准", the same tag the
                // drawing-list wrapper exposes as PiZhun.
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "批准");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "批准",value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[审核1]属性的值
        /// </summary>
        public string ShenHeRen1
        {
            get
            {
                // "审核1" and "审核2" are separate tags, each with its own value property and its own
                // alignment-point property.
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "审核1");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction,m_WorkingObjectId,"审核1",value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[审核2]属性的值
        /// </summary>
        public string ShenHeRen2
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "审核2");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "审核2",value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[校核]属性的值
        /// </summary>
        public string JiaoHeRen
        {
            get
            {
                // "校核" is the same tag string the drawing-list wrapper reads, so both block types
                // share this field name.
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "校核");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction,m_WorkingObjectId,"校核",value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[设计]属性的值
        /// </summary>
        public string SheJiRen
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "设计");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "设计",value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[CAD制图]属性的值
        /// </summary>
        public string CadZhiTu
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "CAD制图");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "CAD制图",value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[比例]属性的值
        /// </summary>
        public string BiLi
        {
            get
            {
                // The scale is returned as text; no ratio parsing happens here, so a value such as
                // "1:100" passes through untouched in both directions.
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "比例");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "比例",value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[日期]属性的值
        /// </summary>
        public string RiQi
        {
            get
            {
                // Here the whole date is one "日期" attribute, whereas the drawing-list block keeps
                // 年, 月 and 日 as three separate tags.
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "日期");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction,m_WorkingObjectId,"日期",value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[说明内容]属性的值
        /// </summary>
        public string ShuoMingNeiRong
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "说明内容");
            }
            set
            {
                // The description is handed on as one string; this class does not split, trim or
                // wrap it.
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction,m_WorkingObjectId,"说明内容",value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[版本号]属性的值
        /// </summary>
        public string BanBenHao
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "版本号");
            }
            set
            {
                // The version number is text like the rest, so no format is enforced on what the
                // setter writes.
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction,m_WorkingObjectId,"版本号",value);
            }
        }
         /// <summary>
        /// 获取或者设置块参照[图号]属性的值
        /// </summary>
        public string TuHao
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "图号");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction,m_WorkingObjectId,"图号",value);
            }
        }
         /// <summary>
         /// 获取块参照[公司图标]属性的对齐点
         /// </summary>
        public Point3d GongSiTuBiaoAlignmentPoint
        {
            get
            {
                // "公司图标" is the only tag here exposed solely as an alignment point, with no value
                // getter or setter.
                return AcadBlockWithAttributes.GetTagAlignmentPoint(m_WorkingTransaction,m_WorkingObjectId,"公司图标");
            }
        }
        /// <summary>
        /// 获取块参照[批准]属性的对齐点
        /// </summary>
        public Point3d PiZhunRenAlignmentPoint 
        {
            get
            {
                return AcadBlockWithAttributes.GetTagAlignmentPoint(m_WorkingTransaction,m_WorkingObjectId,"批准");
            }
        }
        /// <summary>
        /// 获取块参照[审核1]属性的对齐点
        /// </summary>
        public Point3d ShenHeRen1AlignmentPoint 
        {
            get
            {
                // Paired with ShenHeRen1; this returns the position of "审核1", not its text.
                return AcadBlockWithAttributes.GetTagAlignmentPoint(m_WorkingTransaction, m_WorkingObjectId, "审核1");
            }
        }
        /// <summary>
        /// 获取块参照[审核2]属性的对齐点
        /// </summary>
        public Point3d ShenHeRen2AlignmentPoint
        {
            get
            {
                return AcadBlockWithAttributes.GetTagAlignmentPoint(m_WorkingTransaction, m_WorkingObjectId, "审核2");
            }
        }
        /// <summary>
        /// 获取块参照[校核]属性的对齐点
        /// </summary>
        public Point3d  JiaoHeRenAlignmentPoint 
        {
            get
            {
                return AcadBlockWithAttributes.GetTagAlignmentPoint(m_WorkingTransaction, m_WorkingObjectId, "校核");
            }
        }
        /// <summary>
        /// 获取块参照[设计]属性的对齐点
        /// </summary>
        public Point3d SheJiRenAlignmentPoint 
        {
            get 
            {
                return AcadBlockWithAttributes.GetTagAlignmentPoint(m_WorkingTransaction, m_WorkingObjectId, "设计");
            }
        }
        /// <summary>
        /// 获取块参照[CAD制图]属性的对齐点
        /// </summary>
        public Point3d CadZhiTuAlignmentPoint 
        {
            get 
            {
                // Six of the seven alignment points share a tag with a value property; like the
                // others, this one is fetched anew on every access.
                return AcadBlockWithAttributes.GetTagAlignmentPoint(m_WorkingTransaction, m_WorkingObjectId, "CAD制图");
            }
        }
    }
}
