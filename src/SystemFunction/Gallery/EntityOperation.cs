/*
 * Places a gallery entity into the active drawing. AddEntityToCurrentSpace reads the entity's
 * block flag, type name and name from the database, then creates a layer named after the type. It
 * then either writes the entity's stored drawing file to a temp folder and inserts it as a block
 * the user drags into place, or lets the user draw a polyline with the entity's linetype. Placed
 * objects go to the current space on the type's layer and carry an XData tag naming their kind.
 * DrawBlock and DrawLiner catch their own errors and show a warning instead of throwing.
 */
using System;
using System.IO;
using System.Data;

using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.Colors;

using CKB.DotNet.CSharpLib.FileHandler;
using CKB.DotNet.ZwCAD.CSharpLib.Symbol;
using CKB.DotNet.ZwCAD.CSharpLib.DwgFile;
using CKB.DotNet.ZwCAD.CSharpLib.CadJig;
using CKB.DotNet.ZwCAD.CSharpLib.CadEntity;
using CKB.DotNet.ZwCAD.CSharpLib.Extention;
using CKB.DotNet.ZwCAD.CSharpLib.MessageForm;
using CKB.DotNet.ZwCAD.CSharpLib.Block;

using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.WebServiceInvoke;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LinerParameter;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;

using DataTable = System.Data.DataTable;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.Gallery
{
    class EntityOperation
    {
        public static void AddEntityToCurrentSpace(string entityId)
        {
            try
            {
                Document doc = ZwSoft.ZwCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
                Database db = doc.Database;

                // 获取实体的名称、图层和标志
                DataTable entityFlagDT = EntityDatabase.GetEntityFlag(entityId);
                // Each of the three lookups must return at least one row, otherwise an exception
                // is thrown. Only the first row of each result is used.
                if (entityFlagDT == null || entityFlagDT.Rows.Count == 0) throw new Exception("查询实体标志出错！");
                DataTable entityLayerDT = EntityDatabase.GetEntityLayer(entityId);
                if (entityLayerDT == null || entityLayerDT.Rows.Count == 0) throw new Exception("查询实体分类出错！");
                DataTable entityNameDT = EntityDatabase.GetEntityName(entityId);
                if (entityNameDT == null || entityNameDT.Rows.Count == 0) throw new Exception("查询实体名称出错！");
                DataRow entityFlagRow = entityFlagDT.Rows[0];
                string entityFlag = entityFlagRow["block_flag"].ToString();
                DataRow entityLayerRow = entityLayerDT.Rows[0];
                string entityLayerName = entityLayerRow["entity_layer"].ToString();
                DataRow entityNameRow = entityNameDT.Rows[0];
                string entityName = entityNameRow["entity_name"].ToString();
                string blockFileSaveToFolderPath = GalleryConfig.GetEntityDwgFileTempFolderPath();
                string linerParametersXmlPath = LineTypeConfig.GetLinerParameterConfigFilePath();

                // The document lock covers layer creation, block insertion and drawing, all of
                // which write to the database.
                using (doc.LockDocument())
                {
                    //将实体分类创建为图层
                    AcadLayer.CreateNewLayer(db, entityLayerName);
                    // block_flag 0 places a block tagged DrawingFrame, 1 draws a polyline tagged
                    // LinerEntity, and -1 places a block tagged Entity. Any other value leaves
                    // only the new layer.
                    if (String.Equals(entityFlag, "0"))
                    {
                        ObjectId blockId = InsertBlock(entityId, db, blockFileSaveToFolderPath);
                        DrawBlock(blockId, entityLayerName, "DrawingFrame", doc);
                    }
                    else if (String.Equals(entityFlag, "1"))
                    {
                        DrawLiner(entityName, linerParametersXmlPath, entityLayerName, "LinerEntity", doc);
                    }
                    else if (String.Equals(entityFlag, "-1"))
                    {
                        ObjectId blockId = InsertBlock(entityId, db, blockFileSaveToFolderPath);
                        DrawBlock(blockId, entityLayerName, "Entity", doc);
                    }
                }
            }

            catch (System.Exception ex)
            {
                // Errors raised here are rethrown with the full text of the original exception,
                // including its stack trace. Errors inside DrawBlock and DrawLiner do not reach
                // this point, because those methods show them themselves.
                throw new Exception("将实体添加到图形空间中出错：" + ex.ToString());
            }
        }

        public static ObjectId InsertBlock(string entityId, Database db, string blockFileSaveToFolderPath)
        {
            try
            {
                // The folder must already exist; it is not created here.
                if (!Directory.Exists(blockFileSaveToFolderPath))
                {
                    throw new Exception("保存图块文件路径不存在！");
                }
                DataTable blockFileDT = EntityDatabase.GetEntityBlockFile(entityId);
                if (blockFileDT == null || blockFileDT.Rows.Count == 0) throw new Exception("从数据库中得到图块文件出错！");
                DataRow blockFileRow = blockFileDT.Rows[0];
                string blockFileGuid = blockFileRow["file_guid"].ToString();
                // The drawing is written as <folder>\<file_guid>.dwg and then inserted from that
                // same path, so for guid abc the file is folder\abc.dwg. Only the first file row
                // is used.
                string blockFilePath = blockFileSaveToFolderPath + "\\" + blockFileGuid + ".dwg";
                byte[] fileByte = (byte[])blockFileRow["file_content"];
                FileConvert.BytesToFile(fileByte, blockFileSaveToFolderPath, blockFileGuid, ".dwg");
                ObjectId blockId = AcadDwgFile.InsertDwgFileAsBlock(blockFilePath, db);
                return blockId;
            }
            catch (System.Exception e)
            {
                throw new Exception("插入图块出错！\n" + e.ToString());
            }
        }


        /// <summary>
        /// A null block id does nothing. Otherwise the user places references one after another,
        /// each starting at the origin and moved by the jig, until a drag ends with a status other
        /// than OK.
        /// </summary>
        public static void DrawBlock(ObjectId blockId, string layerName, string extentStr, Document doc)
        {
            try
            {
                if (!blockId.IsNull)
                {
                    Editor ed = doc.Editor;
                    Database db = doc.Database;
                    PromptResult pr = null;
                    // One transaction spans every placement and is committed only after the loop,
                    // so all references placed in this call are committed together.
                    using (Transaction trans = doc.TransactionManager.StartTransaction())
                    {
                        do
                        {
                            BlockTable bt = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                            if (bt.Has(blockId))
                            {
                                BlockTableRecord blockDef = trans.GetObject(blockId, OpenMode.ForRead) as BlockTableRecord;
                                BlockReference bref = new BlockReference(new Point3d(0, 0, 0), blockId);
                                BlockJig jig = new BlockJig(bref);
                                pr = ed.Drag(jig);
                                if (pr.Status == PromptStatus.OK)
                                {
                                    // Layer and XData are set before the entity is added to the
                                    // current space. The block's attribute definitions are
                                    // appended after the reference has been added.
                                    Entity ent = jig.GetEntity();
                                    ent.Layer = layerName;
                                    AcadXData.SetXData(trans, db, ent, "CylariaXData", extentStr);
                                    AcadAddEntity.ToCurrentSpace(trans, db, jig.GetEntity());
                                    AcadBlockWithAttributes.AppendAttributeDefinitionToBlockReference(trans, blockDef, bref);
                                }
                                // A graphics flush is queued on each pass, so references already
                                // placed show on screen while the transaction is still open.
                                doc.TransactionManager.QueueForGraphicsFlush();
                            }
                        }
                        while (pr.Status == PromptStatus.OK);
                        trans.Commit();
                    }
                }
            }
            catch (System.Exception e)
            {
                WarningForm.Show("插入图块实体出错！\n" + e.ToString());
            }

        }


        /// <summary>
        /// The linetype named entityName must already be loaded in the drawing, and the parameter
        /// file must exist. The width stored in that file for this linetype is applied to the
        /// polyline.
        /// </summary>
        public static void DrawLiner(string entityName, string linerParametersXmlPath, string layerName, string extentStr, Document doc)
        {
            try
            {
                Database db = doc.Database;
                Editor ed = doc.Editor;
                if (String.IsNullOrEmpty(entityName))
                {
                    throw new Exception("线型名称为空！");
                }
                if (!AcadLineType.ContainLineType(db, entityName))
                {
                    throw new Exception("DWG图形数据库中不包括线形：" + entityName);
                }

                if (!File.Exists(linerParametersXmlPath))
                {
                    throw new Exception("线型参数文件不存在！");
                }
                LinerParameter linerParameters = new LinerParameter();
                linerParameters = LinerParameterSetting.ReadLineTypeXml(linerParametersXmlPath, entityName);

                PolyLineJig jig = new PolyLineJig();
                // Each drag is followed by its own committed transaction, so the polyline is
                // stored pass by pass. The first pass that returns a polyline appends it to the
                // current space and keeps its id in m_PolyLine; later passes do not append it
                // again.
                while (jig.JigStatus != PolyLineJig.PolyLineJigStatus.Ended)
                {
                    ed.Drag(jig);
                    using (Transaction trans = db.TransactionManager.StartTransaction())
                    {
                        Polyline poly = jig.Update();
                        if (poly != null)
                        {
                            poly.Linetype = entityName;
                            poly.ConstantWidth = linerParameters.ConstantWidth;
                            poly.Layer = layerName;
                            AcadXData.SetXData(trans, db, poly, "CylariaXData", extentStr);
                        }
                        if (jig.m_PolyLine == ObjectId.Null && poly != null)
                        {
                            BlockTableRecord ms = trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;
                            jig.m_PolyLine = ms.AppendEntity(poly);
                            trans.AddNewlyCreatedDBObject(poly, true);
                        }
                        trans.Commit();
                    }
                    // A pass that leaves the jig in the Modified state ends the loop once that
                    // pass's transaction has been committed.
                    if (jig.JigStatus == PolyLineJig.PolyLineJigStatus.Modified)
                    {
                        jig.JigStatus = PolyLineJig.PolyLineJigStatus.Ended;
                    }
                }
            }
            catch (System.Exception e)
            {
                WarningForm.Show("插入线性实体出错！\n" + e.ToString());
            }

        }
    }
}
