/*
 * Wraps one block reference, identified by an ObjectId, so that named attribute tags on it can be
 * read and written as string properties. The alignment points of four of those tags can also be
 * read as Point3d values. Each property passes the stored transaction, the stored ObjectId and a
 * fixed tag string to the AcadBlockWithAttributes helpers. Every access therefore goes to the
 * drawing, and nothing is cached in this object. The caller creates the transaction and builds
 * this wrapper inside it; this class never starts, commits or disposes that transaction.
 */
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.BlockReferenceManager
{
    /// <summary>
    /// 专业目录图框块类
    /// </summary>
    public class DrawingListBlockReference
    {
        //工作属性
        private ObjectId m_WorkingObjectId = ObjectId.Null;
        /// <summary>
        /// Held as given and handed to every helper call. Because this class never commits or
        /// disposes it, its lifetime stays with whoever created it.
        /// </summary>
        private Transaction m_WorkingTransaction = null;
        /// <summary>
        /// Stores both arguments without checking them. A null transaction or ObjectId.Null is not
        /// rejected here; it is only passed on to the helpers when a property is first used.
        /// </summary>
        public DrawingListBlockReference(Transaction myTransaction, ObjectId myObjectId)
        {
            m_WorkingTransaction = myTransaction;
            m_WorkingObjectId = myObjectId;
        }

        //读写属性
        /// <summary>
        /// 批准
        /// </summary>        
        public string PiZhun
        {
            // Reads the attribute whose tag is exactly the given string. Each read calls the
            // helper again rather than returning a stored copy.
            get 
            { 
                return CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction,m_WorkingObjectId,"批准"); 
            }
            set 
            { 
                // Writes through the helper on every assignment. This class keeps no copy, so a
                // following get reads back whatever the helper stored.
                CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "批准",value); 
            }
        }

        /// <summary>
        /// 审核
        /// </summary>        
        public string ShenHe
        {
            get
            {
                // Same pattern as PiZhun, with only the tag string differing. This tag string also
                // appears in ShenHeAlignmentPoint, so a renamed tag in the block must be changed
                // in both places.
                return CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "审核");
            }
            set
            {
                CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "审核", value);
            }
        }

        /// <summary>
        /// 校核
        /// </summary>        
        public string JiaoHe
        {
            get
            {
                // The tag string here is repeated in JiaoHeAlignmentPoint, and the two must be
                // kept in step.
                return CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "校核");
            }
            set
            {
                CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "校核", value);
            }
        }

        /// <summary>
        /// 设计
        /// </summary>        
        public string SheJi
        {
            get
            {
                // The tag string here is repeated in SheJiAlignmentPoint, and the two must be kept
                // in step.
                return CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "设计");
            }
            set
            {
                CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "设计", value);
            }
        }

        /// <summary>
        /// 卷册名称1
        /// </summary>        
        public string JuanCeMingCheng1
        {
            get
            {
                // JuanCeMingCheng1 and JuanCeMingCheng2 map to two separate tags, so each is read
                // and written on its own. Nothing here joins or splits the two values.
                return CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "卷册名称1");
            }
            set
            {
                CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "卷册名称1", value);
            }
        }

        /// <summary>
        /// 卷册名称2
        /// </summary>        
        public string JuanCeMingCheng2
        {
            get
            {
                return CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "卷册名称2");
            }
            set
            {
                CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "卷册名称2", value);
            }
        }

        /// <summary>
        /// ?部分
        /// </summary>        
        public string _BuFen
        {
            get
            {
                // The tag string is passed exactly as written, question mark included, and has to
                // match the block's attribute tag character for character. The property name
                // replaces that character with an underscore, but the tag does not.
                return CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "?部分");
            }
            set
            {
                CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "?部分", value);
            }
        }

        /// <summary>
        /// 第?卷
        /// </summary>        
        public string Di_Juan
        {
            get
            {
                // Like the other tags that contain a question mark, this one is matched literally,
                // with the question mark kept.
                return CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "第?卷");
            }
            set
            {
                CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "第?卷", value);
            }
        }

        /// <summary>
        /// 第?册
        /// </summary>        
        public string Di_Ce
        {
            get
            {
                return CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "第?册");
            }
            set
            {
                CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "第?册", value);
            }
        }

        /// <summary>
        /// 第?页
        /// </summary>        
        public string Di_Ye
        {
            get
            {
                // Page values are handled as plain strings, with no number parsing or range check
                // here. A caller that needs arithmetic on them must convert the result itself.
                return CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "第?页");
            }
            set
            {
                CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "第?页", value);
            }
        }

        /// <summary>
        /// 共?页
        /// </summary>        
        public string Gong_Ye
        {
            get
            {
                // This is kept separate from Di_Ye. Writing one leaves the other untouched, and
                // nothing checks that the page number fits the page total.
                return CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "共?页");
            }
            set
            {
                CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "共?页", value);
            }
        }

        /// <summary>
        /// 年
        /// </summary>        
        public string Nian
        {
            get
            {
                // Year, month and day are three independent string tags. Writing one leaves the
                // other two unchanged, and no date validation takes place.
                return CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "年");
            }
            set
            {
                CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "年", value);
            }
        }

        /// <summary>
        /// 月
        /// </summary>        
        public string Yue
        {
            get
            {
                return CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "月");
            }
            set
            {
                CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "月", value);
            }
        }

        /// <summary>
        /// 日
        /// </summary>        
        public string Ri
        {
            get
            {
                return CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "日");
            }
            set
            {
                CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "日", value);
            }
        }

        /// <summary>
        /// 说明?本
        /// </summary>        
        public string ShuoMing_Ben
        {
            get
            {
                return CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "说明?本");
            }
            set
            {
                CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "说明?本", value);
            }
        }

        /// <summary>
        /// 清册?本
        /// </summary>        
        public string QingCe_Ben
        {
            get
            {
                // This is matched literally, question mark included, like ShuoMing_Ben above.
                return CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "清册?本");
            }
            set
            {
                CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "清册?本", value);
            }
        }

        /// <summary>
        /// 图纸?张?本
        /// </summary>        
        public string TuZhi_Zhang_Ben
        {
            get
            {
                // This tag contains two question marks, and both are kept literally in the lookup.
                return CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "图纸?张?本");
            }
            set
            {
                CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "图纸?张?本", value);
            }
        }

        /// <summary>
        /// 卷册索引号
        /// </summary>        
        public string JuanCeSuYinHao
        {
            get
            {
                return CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "卷册索引号");
            }
            set
            {
                CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "卷册索引号", value);
            }
        }

        /// <summary>
        /// 图纸目录
        /// </summary>        
        public string TuZhiMuLu
        {
            get
            {
                return CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "图纸目录");
            }
            set
            {
                CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "图纸目录", value);
            }
        }

        /// <summary>
        /// 批准Tag的对齐点
        /// </summary>
        public Point3d PiZhunAlignmentPoint
        {
            get
            {
                // Read-only, and it returns whatever position the helper reports for this tag.
                // Only the tags 批准, 审核, 校核 and 设计 expose an alignment point here. Any other tag
                // would need a new property that calls GetTagAlignmentPoint with its tag string.
                return CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.GetTagAlignmentPoint(m_WorkingTransaction,m_WorkingObjectId,"批准");
            }
        }

        /// <summary>
        /// 审核Tag的对齐点
        /// </summary>
        public Point3d ShenHeAlignmentPoint
        {
            get
            {
                return CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.GetTagAlignmentPoint(m_WorkingTransaction, m_WorkingObjectId, "审核");
            }
        }

        /// <summary>
        /// 校核Tag的对齐点
        /// </summary>
        public Point3d JiaoHeAlignmentPoint
        {
            get
            {
                return CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.GetTagAlignmentPoint(m_WorkingTransaction, m_WorkingObjectId, "校核");
            }
        }

        /// <summary>
        /// 设计Tag的对齐点
        /// </summary>
        public Point3d SheJiAlignmentPoint
        {
            get
            {
                return CKB.DotNet.ZwCAD.CSharpLib.Block.AcadBlockWithAttributes.GetTagAlignmentPoint(m_WorkingTransaction, m_WorkingObjectId, "设计");
            }
        }
    }
}
