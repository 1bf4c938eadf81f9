/*
 * Wraps one block reference, identified by an ObjectId and reached through a caller's Transaction,
 * and exposes its attributes as read-write string properties, four attribute alignment points and
 * the two corners of a polyline named "DrawingListOuterPolyline". The constructor only stores the
 * pair, and nothing is read at that point. Every getter or setter forwards the stored transaction,
 * the id and a fixed tag string to AcadBlockWithAttributes or BlockReferenceOuterPoly. No value is
 * cached, so each read goes back to the drawing and each write is handed on at once. The
 * transaction given at construction is therefore the one every later access works through.
 */
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using CKB.DotNet.ZwCAD.CSharpLib.MessageForm;
using CKB.DotNet.ZwCAD.CSharpLib.Block;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DatabaseBlockReference
{
    /// <summary>
    /// 专门用于提取图纸目录的块信息
    /// </summary>
    public class DrawingListBlockReference
    {
        
         //工作中的ObjectID
        private ObjectId m_WorkingObjectId = ObjectId.Null;
        //工作中的Transaction
        private Transaction m_WorkingTransaction = null;
        /// <summary>
        /// 构造方法，对需要操作的ObjectID进行赋值
        /// </summary>
        /// <param name="myTransaction">需要操作的transaction</param>
        /// <param name="myObjectId">需要操作的objectId</param>
        public DrawingListBlockReference(Transaction myTransaction, ObjectId myObjectId)
        {
            // Neither argument is checked here; a null transaction or ObjectId.Null is stored as
            // given and only reaches the helpers when a property is first used.
            m_WorkingTransaction = myTransaction;
            // These two fields are the only state, and nothing outside the constructor assigns
            // them, so one instance always refers to the same block reference through the same
            // transaction.
            m_WorkingObjectId = myObjectId;
        }
        /// <summary>
        /// 获取外框线左下坐标
        /// </summary>
        public Point3d OuterPolyLeftBottomPoint3d
        {
            get 
            {
                // The origin values are discarded: an out argument must be assigned by the callee
                // before it returns, so the getter returns whatever GetOuterPolyline writes.
                Point3d myPt1 = new Point3d(0.0, 0.0, 0.0);
                Point3d myPt2 = new Point3d(0.0, 0.0, 0.0);
                // This getter keeps only the first out point, and the other corner getter repeats
                // the whole call to keep the second, so reading both corners performs the lookup
                // twice.
                BlockReferenceOuterPoly.GetOuterPolyline(m_WorkingTransaction, m_WorkingObjectId, "DrawingListOuterPolyline", out myPt1, out myPt2);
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
                // Same helper call and polyline name as the other corner getter, but only the
                // second out point is returned; the two corners stay consistent only while both
                // getters pass the same name.
                BlockReferenceOuterPoly.GetOuterPolyline(m_WorkingTransaction, m_WorkingObjectId, "DrawingListOuterPolyline", out myPt1, out myPt2);
                return myPt2;
            }
        }
        
        /// <summary>
        /// 获取或者设置块参照[批准]属性的值
        /// </summary>
        public string PiZhun
        {
            get
            {
                // Reads the attribute tagged "批准"; the same literal appears in the setter and in
                // PiZhunAlignmentPoint, so a change to the tag in the block means changing all
                // three.
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "批准");
            }
            set
            {
                // There is no cached copy to update: the new value goes to the helper with the
                // same transaction and tag the getter uses, so a following read returns whatever
                // the helper stored.
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "批准",value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[审核]属性的值
        /// </summary>
        public string ShenHe
        {
            get
            {
                // This block has a single "审核" tag, while the summary-table wrapper uses "审核1" and
                // "审核2", so the two wrappers do not expose the same reviewer fields.
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "审核");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "审核", value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[校核]属性的值
        /// </summary>
        public string JiaoHe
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
        /// 获取或者设置块参照[设计]属性的值
        /// </summary>
        public string SheJi
        {
            get
            {
                // SheJiAlignmentPoint reads this same "设计" attribute but returns its position
                // rather than its text.
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "设计");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "设计", value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[卷册名称1]属性的值
        /// </summary>
        public string JuanCeMingCheng1
        {
            get
            {
                // "卷册名称1" and "卷册名称2" are separate tags behind separate properties; nothing in
                // this class joins or splits text between them.
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "卷册名称1");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "卷册名称1", value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[卷册名称2]属性的值
        /// </summary>
        public string JuanCeMingCheng2
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "卷册名称2");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "卷册名称2", value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[?部分]属性的值
        /// </summary>
        public string _BuFen
        {
            get
            {
                // The tag literal is passed on character for character, question mark included; if
                // the getter and setter literals ever differed, the property would read one
                // attribute and write another.
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "?部分");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "?部分", value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[第?卷]属性的值
        /// </summary>
        public string Di_Juan
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "第?卷");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "第?卷", value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[第?册]属性的值
        /// </summary>
        public string Di_Ce
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "第?册");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "第?册", value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[第?页]属性的值
        /// </summary>
        public string Di_Ye
        {
            get
            {
                // Page and volume fields are plain strings here; no number parsing happens in this
                // class, so any numeric conversion falls to the caller.
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "第?页");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "第?页", value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[共?页]属性的值
        /// </summary>
        public string Gong_Ye
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "共?页");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "共?页", value);
            }
        }
        /// <summary>
        ///获取或者设置块参照[年]属性的值
        /// </summary>
        public string Nian
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "年");
            }
            set
            {
                // "年", "月" and "日" are three independent attributes; nothing here validates them
                // or combines them into a date, so any string, empty included, is handed on as
                // given.
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "年", value);
            }
        }
        /// <summary>
        ///获取或者设置块参照[月]属性的值
        /// </summary>
        public string Yue
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "月");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "月", value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[日]属性的值
        /// </summary>
        public string Ri
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "日");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "日", value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[说明?本]属性的值
        /// </summary>
        public string ShuoMing_Ben
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "说明?本");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "说明?本", value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[清册?本]属性的值
        /// </summary>
        public string QingCe_Ben
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "清册?本");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "清册?本", value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[图纸?张?本]属性的值
        /// </summary>
        public string TuZhi_Zhang_Ben
        {
            get
            {
                // Despite the two question marks, this is one tag and one string value.
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "图纸?张?本");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "图纸?张?本", value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[卷册索引号]属性的值
        /// </summary>
        public string JuanCeSuYinHao
        {
            get
            {
                // The index number is handled as text like every other attribute; this class does
                // no conversion, so leading zeros or separators are passed through unchanged.
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "卷册索引号");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "卷册索引号", value);
            }
        }
        /// <summary>
        /// 获取或者设置块参照[图纸目录]属性的值
        /// </summary>
        public string TuZhiMuLu
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "图纸目录");
            }
            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "图纸目录", value);
            }
        }
        /// <summary>
        /// 获取块参照[批准]属性的对齐点
        /// </summary>
        public Point3d PiZhunAlignmentPoint
        {
            get
            {
                // Returns only the position of the "批准" attribute as the helper reports it; there
                // is no setter, so the attribute cannot be moved through this class.
                return AcadBlockWithAttributes.GetTagAlignmentPoint(m_WorkingTransaction, m_WorkingObjectId, "批准");
            }
        }
        /// <summary>
        /// 获取块参照[审核]属性的对齐点
        /// </summary>
        public Point3d ShenHeAlignmentPoint
        {
            get
            {
                return AcadBlockWithAttributes.GetTagAlignmentPoint(m_WorkingTransaction, m_WorkingObjectId, "审核");
            }
        }
        /// <summary>
        /// 获取块参照[校核]属性的对齐点
        /// </summary>
        public Point3d JiaoHeAlignmentPoint
        {
            get
            {
                return AcadBlockWithAttributes.GetTagAlignmentPoint(m_WorkingTransaction, m_WorkingObjectId, "校核");
            }
        }
        /// <summary>
        /// 获取块参照[设计]属性的对齐点
        /// </summary>
        public Point3d SheJiAlignmentPoint
        {
            get
            {
                // Last of four alignment-point accessors; each is read fresh on every access and
                // uses the same tag as its matching text property.
                return AcadBlockWithAttributes.GetTagAlignmentPoint(m_WorkingTransaction, m_WorkingObjectId, "设计");
            }
        }
    }
}
