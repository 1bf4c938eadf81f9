/*
 * Wraps one block reference, identified by its ObjectId, as a drawing frame whose attribute values
 * appear as string properties, each tied to a fixed attribute tag. Every get and set goes straight
 * to AcadBlockWithAttributes with the stored transaction and id, so nothing is cached and each
 * read goes back to the block. The class never opens, commits or disposes the transaction; the
 * caller owns it and must keep it usable for as long as this object is used. The AlignmentPoint
 * properties are read-only and return a tag's position.
 */
using CKB.DotNet.ZwCAD.CSharpLib.Block;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.BlockReferenceManager
{
    /// <summary>
    /// A single tag string backs both a text property and its AlignmentPoint counterpart, so
    /// renaming a tag means changing both strings.
    /// </summary>
    public class DrawingFrameBlockReference
    {
        /// <summary>
        /// Id of the wrapped block reference; it keeps ObjectId.Null only if the constructor is
        /// given a null id.
        /// </summary>
        ObjectId m_WorkingObjectId = ObjectId.Null;
        /// <summary>
        /// Transaction passed to every attribute call; it stays owned by the caller.
        /// </summary>
        Transaction m_WorkingTransaction = null;
        /// <summary>
        /// Stores both arguments as given, with no checks and without opening the object.
        /// </summary>
        public DrawingFrameBlockReference(Transaction myTransaction, ObjectId myObjectId)
        {
            this.m_WorkingTransaction = myTransaction;
            this.m_WorkingObjectId = myObjectId;
        }
        //---------工程名称------------------------//
        public string GongChengMingCheng
        {
            get
            {
                // Reads the "工程名称" attribute afresh on every access.
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "工程名称");
            }

            set
            {
                // Writes the value to that tag through the stored transaction.
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "工程名称",value);
            }
        }
        //--------设计阶段------------------------------//
        public string SheJiJieDuan
        {
            get
            {
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "设计阶段");
            }

            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId,"设计阶段", value);
            }
        }
        //-----------批准人----------------------------//
        public string PiZhunRen
        {
            get
            {
                // The tag "批准" is also used by PiZhunRenAlignmentPoint.
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "批准");
            }

            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "批准", value);
            }
        }
        //------审核人1---------------------------//
        public string ShenHeRen1
        {
            get
            {
                // The tags "审核1" and "审核2" back two separate properties.
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "审核1");
            }

            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "审核1", value);
            }
        }
        //------审核人2---------------------------//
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
        //------校核人---------------------------//
        public string JiaoHeRen
        {
            get
            {
                // Reads the "校核" tag, which JiaoHeRenAlignmentPoint also uses.
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "校核");
            }

            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "校核", value);
            }
        }
        //--------设计人-------------------------//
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
        //-------CAD制图-----------------------------//
        public string CadZhiTu
        {
            get
            {
                // The tag is "CAD制图", which differs from the property name's spelling.
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "CAD制图");
            }

            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "CAD制图", value);
            }
        }
        //-------比例---------------------------//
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
        //-------日期-----------------------------//
        public string RiQi
        {
            get
            {
                // The date is read and written as plain text; nothing here parses or formats it.
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "日期");
            }

            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "日期", value);
            }
        }
        //-------说明内容--------------------------//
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
        //---------版本号--------------------------//
        public string BanBenHao
        {
            get
            {
                // Reads the "版本号" tag; only a text property exists for it, with no alignment
                // point.
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "版本号");
            }

            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "版本号", value);
            }
        }
        //-------图号-----------------------------//
        public string TuHao
        {
            get
            {
                // Reads the "图号" tag, also text-only.
                return AcadBlockWithAttributes.GetTagValue(m_WorkingTransaction, m_WorkingObjectId, "图号");
            }

            set
            {
                AcadBlockWithAttributes.SetTagValue(m_WorkingTransaction, m_WorkingObjectId, "图号", value);
            }
        }
        //----------TAG的位置点-----------------------//
        public Point3d GongSiTuBiaoAlignmentPoint
        {
            get
            {
                // "公司图标" is exposed only as a position, with no text property.
                return AcadBlockWithAttributes.GetTagAlignmentPoint(this.m_WorkingTransaction, this.m_WorkingObjectId, "公司图标");
            }
        }
        public Point3d PiZhunRenAlignmentPoint
        {
            get
            {
                // Returns the position of the same "批准" tag that PiZhunRen reads and writes.
                return AcadBlockWithAttributes.GetTagAlignmentPoint(this.m_WorkingTransaction, this.m_WorkingObjectId, "批准");
            }
        }
        public Point3d ShenHeRen1AlignmentPoint
        {
            get
            {
                // Position of "审核1"; the position of "审核2" follows separately.
                return AcadBlockWithAttributes.GetTagAlignmentPoint(this.m_WorkingTransaction, this.m_WorkingObjectId, "审核1");
            }
        }
        public Point3d ShenHeRen2AlignmentPoint
        {
            get
            {
                return AcadBlockWithAttributes.GetTagAlignmentPoint(this.m_WorkingTransaction, this.m_WorkingObjectId, "审核2");
            }
        }
        public Point3d JiaoHeRenAlignmentPoint
        {
            get
            {
                // Position of the "校核" tag.
                return AcadBlockWithAttributes.GetTagAlignmentPoint(this.m_WorkingTransaction, this.m_WorkingObjectId, "校核");
            }
        }
        public Point3d SheJiRenAlignmentPoint
        {
            get
            {
                // Position of the "设计" tag, shared with SheJiRen.
                return AcadBlockWithAttributes.GetTagAlignmentPoint(this.m_WorkingTransaction, this.m_WorkingObjectId, "设计");
            }
        }
        public Point3d CadZhiTuAlignmentPoint
        {
            get
            {
                // Position of the "CAD制图" tag, shared with CadZhiTu.
                return AcadBlockWithAttributes.GetTagAlignmentPoint(this.m_WorkingTransaction, this.m_WorkingObjectId, "CAD制图");
            }
        }
    }
}
