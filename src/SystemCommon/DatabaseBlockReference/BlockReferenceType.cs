/*
 * Classifies an entity as one of five block kinds: frame, summary table, drawing list, cover or
 * logo. Each Is… method opens the id read-only in the caller's transaction. It returns true only
 * when the entity is on that kind's layer, is exactly a BlockReference, and carries XData under
 * the shared application head with that kind's flag. The constants pair one XData flag with one
 * layer name per kind. The methods share no other state and can be called in any order.
 */
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DatabaseBlockReference
{
    public class BlockReferenceType
    {
        /// <summary>
        /// XData头,程序标识
        /// </summary>
        private const string myXDataHead = "CylariaXData";
        //----------------------------
        /// <summary>
        /// 图框图块XData标识
        /// </summary>
        private const string myDrawingFrameFlag = "DrawingFrame";
        /// <summary>
        /// 材料汇总表图块XData标识
        /// </summary>
        private const string mySummaryTableFlag = "SummaryTable";
        /// <summary>
        /// 图纸目录nXData标识
        /// </summary>
        private const string myDrawingListFlag = "DrawingList";
        /// <summary>
        /// 图纸封面nXData标识
        /// </summary>
        private const string myDrawingCoverFlag = "DrawingCover";
        /// <summary>
        /// LogonXData标识
        /// </summary>
        private const string myLOGOFlag = "LOGO";

        //----------------------------
        /// <summary>
        /// 图框图层名
        /// </summary>
        private const string myDrawingFrameLayerName = "标准图框";
        /// <summary>
        /// 材料汇总表
        /// </summary>
        private const string mySummaryTableLayerName = "材料汇总表";
        /// <summary>
        /// 图纸目录
        /// </summary>
        private const string myDrawingListLayerName = "图纸目录";
        /// <summary>
        /// 封面图层
        /// </summary>
        private const string myDrawingCoverLayerName = "图纸封面";
        /// <summary>
        /// 公司LOGO
        /// </summary>
        private const string myLOGOLayerName = "公司LOGO";


        /// <summary>
        /// 图框图块
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="entId"></param>
        /// <returns></returns>
        public static bool IsDrawingFrameBlockRef(Transaction trans, ObjectId entId)
        {
            // Any object that is not an Entity becomes null here and the method returns false. The
            // transaction must be active because GetObject is called on it directly.
            Entity en = trans.GetObject(entId, OpenMode.ForRead) as Entity;

            if (en != null)
            {
                if (en.Layer == myDrawingFrameLayerName)
                {
                    // Comparing GetType() with typeof(BlockReference) rejects subclasses of
                    // BlockReference, unlike an is test. The cheap layer and type tests run before
                    // the XData lookup.
                    if (en.GetType() == typeof(BlockReference))
                    {
                        if (CKB.DotNet.ZwCAD.CSharpLib.Extention.AcadXData.ContainsXData(en, myXDataHead, myDrawingFrameFlag))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 材料汇总表图块
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="entId"></param>
        /// <returns></returns>
        public static bool IsSummaryTableBlockRef(Transaction trans, ObjectId entId)
        {
            // This is the same three-step test as IsDrawingFrameBlockRef, using the summary table
            // layer and flag. An entity on that layer without the flag, such as a plain insert of
            // the same block with no XData, returns false.
            Entity en = trans.GetObject(entId, OpenMode.ForRead) as Entity;

            if (en != null)
            {
                if (en.Layer == mySummaryTableLayerName)
                {
                    if (en.GetType() == typeof(BlockReference))
                    {
                        if (CKB.DotNet.ZwCAD.CSharpLib.Extention.AcadXData.ContainsXData(en, myXDataHead, mySummaryTableFlag))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 图纸目录图块
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="entId"></param>
        /// <returns></returns>
        public static bool IsDrawingListBlockRef(Transaction trans, ObjectId entId)
        {
            // This is the same three-step test, using the drawing list layer and flag.
            Entity en = trans.GetObject(entId, OpenMode.ForRead) as Entity;

            if (en != null)
            {
                if (en.Layer == myDrawingListLayerName)
                {
                    if (en.GetType() == typeof(BlockReference))
                    {
                        if (CKB.DotNet.ZwCAD.CSharpLib.Extention.AcadXData.ContainsXData(en, myXDataHead, myDrawingListFlag))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 图纸封面图块
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="entId"></param>
        /// <returns></returns>
        public static bool IsDrawingCoverBlockRef(Transaction trans, ObjectId entId)
        {
            // This is the same test, using the cover layer and flag. It checks the reference
            // itself, while the cover's outline rectangle is found separately by its own flag
            // inside the definition.
            Entity en = trans.GetObject(entId, OpenMode.ForRead) as Entity;

            if (en != null)
            {
                if (en.Layer == myDrawingCoverLayerName)
                {
                    if (en.GetType() == typeof(BlockReference))
                    {
                        if (CKB.DotNet.ZwCAD.CSharpLib.Extention.AcadXData.ContainsXData(en, myXDataHead, myDrawingCoverFlag))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// LOGO图块
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="entId"></param>
        /// <returns></returns>
        public static bool IsLogoBlockRef(Transaction trans, ObjectId entId)
        {
            // This is the same test, using the logo layer and flag. Layer and flag are paired per
            // method, so an entity on this layer that carries another kind's flag is rejected.
            Entity en = trans.GetObject(entId, OpenMode.ForRead) as Entity;

            if (en != null)
            {
                if (en.Layer == myLOGOLayerName)
                {
                    if (en.GetType() == typeof(BlockReference))
                    {
                        if (CKB.DotNet.ZwCAD.CSharpLib.Extention.AcadXData.ContainsXData(en, myXDataHead, myLOGOFlag))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

    }
}
