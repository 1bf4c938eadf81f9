/*
 * Places a company logo block at the logo alignment point of each given drawing frame and summary
 * table reference. AddLogoToDatabase runs in a fixed order. It first deletes existing logo
 * references found by a fixed block name and layer. It then makes sure the logo block definition
 * exists, loading it from a DWG file named after the logo when absent. Only then does it open one
 * transaction that inserts one reference per frame and per table. Each new reference goes into the
 * same layout as the frame or table it belongs to, sits on the 公司LOGO layer and carries extended
 * data marking it as a logo.
 */
using System;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;
using CKB.DotNet.ZwCAD.CSharpLib.Block;
using CKB.DotNet.ZwCAD.CSharpLib.CadEntity;
using CKB.DotNet.ZwCAD.CSharpLib.DwgFile;
using CKB.DotNet.ZwCAD.CSharpLib.Symbol;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.Find;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DatabaseBlockReference;
using CKB.DotNet.ZwCAD.CSharpLib.Extention;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.CompanyLogo
{
    public class CompanyLogo
    {
        /// <summary>
        /// The folder holding the logo DWG files and the logo name, which serves both as the block
        /// name and as the DWG file name without extension.
        /// </summary>
        private string m_CompanyLogoBaseFolderPath;
        private string m_CompanyLogoName;

        public CompanyLogo(string myCompanyLogoBaseFolderPath, string myCompanyLogoName)
        {            
            m_CompanyLogoBaseFolderPath = myCompanyLogoBaseFolderPath;
            m_CompanyLogoName = myCompanyLogoName;
        }

        /// <summary>
        /// 添加公司LOGO到图形数据库中
        /// </summary>
        /// <param name="db">数据库对象实例 关联当前需要添加LOGO的图形数据库</param>
        /// <param name="drawingFrameBlockRefIds">设计图框块参照集合 用来定位添加LOGO的位置</param>
        /// <param name="summaryTableBlockRefIds">会签栏块参照集合 用来定位添加LOGO的位置</param>
        public void AddLogoToDatabase(Database db, ObjectIdCollection drawingFrameBlockRefIds, ObjectIdCollection summaryTableBlockRefIds)
        {
            try
            {
                // Old logos are removed first so that repeated runs do not stack logos, and this
                // happens before the transaction below is opened.
                DeleteLogoInCurrentDatabase(db);
                // The block is ensured before StartTransaction, so that inserting the DWG meets no
                // open operations on the block table.
                ObjectId blockId = EnsureBlockInDatabseOfLogo(db);

                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    UpdateDrawingFrameLogo(trans, db, blockId, drawingFrameBlockRefIds);
                    UpdateSummaryTableLogo(trans, db, blockId, summaryTableBlockRefIds);
                    trans.Commit();
                }
            }
            catch (Exception ex)
            {

                // An error before Commit leaves the new references uncommitted, and the new
                // message carries the original exception's full text.
                throw new Exception("添加LOGO到图形数据库中失败！\n" + ex.ToString());
            }
        }
        /// <summary>
        /// 这个方法要求被调用时db数据库中的blockTable块表不能对其有任何操作，否则将出现异常－－insertDwgFileAsBlock没有执行
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        private ObjectId EnsureBlockInDatabseOfLogo(Database db)
        {
            // 获得公司LOGO块ID
            ObjectId blockId = AcadBlock.BlockExists(db, m_CompanyLogoName);
            // E.g. base folder C:\Logos and name ABC give C:\Logos\ABC.dwg; the file is read only
            // when the block is not yet defined.
            string fullDwgFileName = m_CompanyLogoBaseFolderPath + "\\" + m_CompanyLogoName + ".dwg";
            if (blockId.IsNull)
            {
                try
                {
                    blockId = AcadDwgFile.InsertDwgFileAsBlock(fullDwgFileName, db);
                }
                catch (Exception ex)
                {
                    // Only the message is carried over, not the original stack trace.
                    throw new Exception(ex.Message);
                }
            }
            return blockId;
        }

        public void DeleteLogoInCurrentDatabase(Database db)
        {
            string dynamicBlockRefName = "公司LOGO";
            string layerName = "LOGO";
            ObjectIdCollection logoBlockRefIds = FindBlockReferencesInDatabase.ByDatabase(db, dynamicBlockRefName, layerName);
            AcadDelete.DeleteEntitysInDatabase(db, logoBlockRefIds);
        }

        private void UpdateDrawingFrameLogo(Transaction trans, Database db, ObjectId blockId, ObjectIdCollection drawingFrameBlockRefIds)
        {
            foreach (ObjectId entId in drawingFrameBlockRefIds)
            {
                DrawingFrameBlockReference myDrawingFrameBlockReference = new DrawingFrameBlockReference(trans, entId);
                // The frame reference object supplies the point where the logo goes, and entId is
                // passed so that the logo lands in the frame's own layout.
                InsertBlockToCurrentDatabase(trans, db, blockId,
                            myDrawingFrameBlockReference.GongSiTuBiaoAlignmentPoint, entId);
            }
        }

        private void UpdateSummaryTableLogo(Transaction trans, Database db, ObjectId blockId, ObjectIdCollection summaryTableBlockRefIds)
        {
            foreach (ObjectId entId in summaryTableBlockRefIds)
            {
                SummaryTableBlockReference mySummaryTableBlockReference = new SummaryTableBlockReference(trans, entId);
                InsertBlockToCurrentDatabase(trans, db, blockId, 
                    mySummaryTableBlockReference.GongSiTuBiaoAlignmentPoint,entId);
            }
        }

        private void InsertBlockToCurrentDatabase(Transaction trans, Database db,
            ObjectId blockId, Point3d insertPosition,ObjectId entId)
        {
            // The layer is prepared for every insertion, including when blockId is null and
            // nothing is inserted.
            AcadLayer.CreateNewLayer(trans, db,"公司LOGO");
            if (!blockId.IsNull)
            {
                BlockReference br = new BlockReference(insertPosition, blockId);
                br.Layer = "公司LOGO";
                br.SetXData(trans, db, "CylariaXData", "LOGO");
                Entity ent = trans.GetObject(entId, OpenMode.ForRead) as Entity;
                if (ent != null)
                {
                    // The target is the block table record that owns the frame or table, so a
                    // frame in a paper-space layout gets its logo in that same layout.
                    BlockTableRecord layoutBlockTableRecord = trans.GetObject(ent.BlockId, OpenMode.ForWrite) as BlockTableRecord;
                    AddEntityToLayoutBlockTableRecord(trans, db, br, layoutBlockTableRecord);
                }
            }
        }

        /// <summary>
        /// 私有方法，根据布局块表记录对象实例 在渲染器绘图区增加实体对象 并添加到事务列表中
        /// </summary>
        /// <param name="trans">事务对象实例</param>
        /// <param name="db">数据库对象实例</param>
        /// <param name="ent">要添加的实体对象</param>
        /// <param name="layoutBlockTableRecord">布局块表记录对象实例</param>
        private void AddEntityToLayoutBlockTableRecord(Transaction trans, Database db, Entity ent, BlockTableRecord layoutBlockTableRecord)
        {
            // Only layout records receive the entity, so a frame that sits inside another block's
            // definition gets no logo.
            if (layoutBlockTableRecord.IsLayout)
            {
                if (layoutBlockTableRecord != null)
                {
                    if (ent != null)
                    {
                        layoutBlockTableRecord.AppendEntity(ent);
                        trans.AddNewlyCreatedDBObject(ent, true);
                    }
                }
            }
        }        
    }
}
