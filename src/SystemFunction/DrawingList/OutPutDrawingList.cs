/*
 * Lays out a paginated drawing list in the CAD drawing as side-by-side references to a title-sheet
 * block, with configurable block name, rows per sheet, sheet width and gap. The expected call
 * order starts with IntialStandardDrawingListBlock, which finds the block definition by name or
 * imports it from a .dwg file in a folder. IntialLayer then creates the layer the references go
 * on, and IntialStandardDrawingListBlockRefs places one reference per page from a base point.
 * After that, OutDrawingList runs once for each grid row and OutDrawingListHeader fills the header
 * fields on every page. The placed reference ids accumulate in mDrawingListBlockReferenceIds,
 * which the output methods index by page, and all work runs inside the caller's Transaction.
 * DrawingListDataGridView and DrawingListHeaderData must be set before output.
 */
using System;
using System.Linq;
using ZwSoft.ZwCAD.DatabaseServices;
using System.Windows.Forms;
using ZwSoft.ZwCAD.Geometry;
using CKB.DotNet.ZwCAD.CSharpLib.DwgFile;
using System.IO;
using CKB.DotNet.ZwCAD.CSharpLib.Symbol;
using CKB.DotNet.ZwCAD.CSharpLib.Block;
using CKB.DotNet.ZwCAD.CSharpLib.MessageForm;
using CKB.DotNet.ZwCAD.CSharpLib.Extention;
using CKB.DotNet.ZwCAD.CSharpLib.CadEntity;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.StringOperate;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList
{
    internal class OutPutDrawingList
    {
        #region 自动属性
        /// <summary>
        /// 标准图框名称
        /// </summary>
        private string mStandardDrawingListName;
        /// <summary>
        /// 每一页标准图框包含的明细表的行数
        /// </summary>
        private int mStandardDrawingListRowCount;
        /// <summary>
        /// 标准图框的宽度
        /// </summary>
        private int mStandardDrawingListWidth;
        /// <summary>
        /// 图框之间的离散距离
        /// </summary>
        private int mStandardDrawingListSpace;

        /// <summary>
        /// 图纸目录数据工作界面
        /// </summary>
        private DataGridView mDrawingListDataGridView;
        /// <summary>
        /// 图纸目录的表头数据
        /// </summary>
        private DrawingListHeader mDrawingListHeaderData;

        /// <summary>
        /// 标准图框名称
        /// </summary>
        public string StandardDrawingListName
        {
            get { return mStandardDrawingListName; }
            set { mStandardDrawingListName = value; }
        }
        /// <summary>
        /// 每一页标准图框包含的明细表的行数
        /// </summary>
        public int StandardDrawingListRowCount
        {
            get { return mStandardDrawingListRowCount; }
            set { mStandardDrawingListRowCount = value; }
        }
        /// <summary>
        /// 标准图框的宽度
        /// </summary>
        public int StandardDrawingListWidth
        {
            get { return mStandardDrawingListWidth; }
            set { mStandardDrawingListWidth = value; }
        }
        /// <summary>
        /// 图框之间的离散距离
        /// </summary>
        public int StandardDrawingListSpace
        {
            get { return mStandardDrawingListSpace; }
            set { mStandardDrawingListSpace = value; }
        }

        /// <summary>
        /// 图纸目录数据工作界面
        /// </summary>
        public DataGridView DrawingListDataGridView
        {
            get { return mDrawingListDataGridView; }
            set { mDrawingListDataGridView = value; }
        }
        /// <summary>
        /// 图纸目录的表头数据
        /// </summary>
        public DrawingListHeader DrawingListHeaderData
        {
            get { return mDrawingListHeaderData; }
            set { mDrawingListHeaderData = value; }
        }
        #endregion

        /// <summary>
        /// 标准图框的ObjectID
        /// </summary>
        private ObjectId mStandardDrawingListBlockId = ObjectId.Null;

        /// <summary>
        /// 图纸目录块参照的ObjectID
        /// </summary>
        private ObjectIdCollection mDrawingListBlockReferenceIds = new ObjectIdCollection();

        /// <summary>
        /// 构造函数
        /// </summary>
        public OutPutDrawingList()
        {
            // With these defaults a sheet holds 25 rows and each page starts 210 + 50 = 260
            // drawing units to the right of the previous one.
            mStandardDrawingListName = "图纸目录A4竖";
            mStandardDrawingListRowCount = 25;
            mStandardDrawingListWidth = 210;
            mStandardDrawingListSpace = 50;
        }

        /// <summary>
        /// 初始化标准图框块的ObjectId
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="db"></param>
        /// <param name="standardDrawingListFolderPath"></param>
        public void IntialStandardDrawingListBlock(Transaction trans, Database db,
            string standardDrawingListFolderPath)
        {
            // BlockExists gives a null id when no definition has this name, so an existing
            // definition is reused and the file is read only when the block is missing.
            this.mStandardDrawingListBlockId = AcadBlock.BlockExists(trans, db, this.mStandardDrawingListName);
            if (this.mStandardDrawingListBlockId.IsNull)
            {
                // For a folder F the file looked for is F\<block name>.dwg, so the template file
                // must carry exactly the block name.
                string drawingListFilePath = standardDrawingListFolderPath + "\\"
                    + mStandardDrawingListName + ".dwg";
                // Without the file there is no sheet to write the rows into.
                if (File.Exists(drawingListFilePath))
                {
                    // The imported block becomes the definition that every page reference is built
                    // from in InsertDrawingListToCurrentSpace.
                    this.mStandardDrawingListBlockId = AcadDwgFile.InsertDwgFileAsBlock(drawingListFilePath, db);
                }
                else
                {
                    throw new Exception("模板文件不存在：" + drawingListFilePath);
                }
            }
        }

        /// <summary>
        /// 创建"图纸目录"图层
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="db"></param>
        public void IntialLayer(Transaction trans, Database db)
        {
            // This must run before IntialStandardDrawingListBlockRefs, because each reference is
            // put on this layer by its exact name.
            AcadLayer.CreateNewLayer(trans, db, "图纸目录");
        }

        /// <summary>
        /// 初始化标准图框块参照
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="db"></param>
        /// <param name="basePoint3d"></param>
        public void IntialStandardDrawingListBlockRefs(Transaction trans, Database db,
            Point3d basePoint3d)
        {
            int dgvDrawingListRows = mDrawingListDataGridView.Rows.Count;
            // An empty grid places no pages, and OutDrawingList then has no reference to write
            // into.
            if (dgvDrawingListRows > 0)
            {
                //根据数量，确定标准图框块参照的个数
                int standardBlockRefCount = GetNeedStandardBlockRefCount(dgvDrawingListRows, mStandardDrawingListRowCount);
                // Nothing here clears mDrawingListBlockReferenceIds, so calling this method again
                // appends a second set of ids after the first.
                for (int i = 1; i <= standardBlockRefCount; i++)
                {
                    // Pages run in one row to the right with Y and Z kept: for base X 0, page 1
                    // sits at 0, page 2 at 260 and page 3 at 520 with the default sizes.
                    double insertX = basePoint3d.X + (i - 1) * (mStandardDrawingListWidth + mStandardDrawingListSpace);
                    double insertY = basePoint3d.Y;
                    double insertZ = basePoint3d.Z;

                    Point3d insertPoint3d = new Point3d(insertX, insertY, insertZ);

                    //插入图框
                    ObjectId blockRefId = InsertDrawingListToCurrentSpace(trans, db, mStandardDrawingListBlockId, insertPoint3d);

                    //将标准图框块参照的ObjectId添加到mDrawingListBlockReferenceIds
                    mDrawingListBlockReferenceIds.Add(blockRefId);
                }
            }
        }

        /// <summary>
        /// 确定需要的标准图框数量
        /// </summary>
        /// <param name="dataRowCount"></param>
        /// <param name="standardRowCount"></param>
        /// <returns></returns>
        private int GetNeedStandardBlockRefCount(int dataRowCount, int standardRowCount)
        {
            int countNumber = 0;

            // This is a ceiling division. 50 rows at 25 per sheet give 2 pages, 51 rows give 3 and
            // 0 rows give 0, while a standardRowCount of 0 throws DivideByZeroException.
            if (dataRowCount % standardRowCount == 0)
            {
                countNumber = dataRowCount / standardRowCount;
            }
            else
            {
                countNumber = dataRowCount / standardRowCount + 1;
            }
            return countNumber;
        }

        /// <summary>
        /// 将图纸目录块参照插入当前图形空间
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="db"></param>
        /// <param name="btrId"></param>
        /// <param name="insertPosition"></param>
        /// <returns></returns>
        private ObjectId InsertDrawingListToCurrentSpace(Transaction trans, Database db,
            ObjectId btrId, Point3d insertPosition)
        {
            ObjectId insertedBlockRefId = ObjectId.Null;
            // A null block id is returned unchanged; IntialStandardDrawingListBlock throws before
            // one can reach here.
            if (!btrId.IsNull)
            {
                // The as-cast yields null when the id is not a block definition, and then no
                // reference is created and a null id is returned.
                BlockTableRecord blockTableRecord = trans.GetObject(btrId, OpenMode.ForRead) as BlockTableRecord;
                if (blockTableRecord != null)
                {
                    using (BlockReference blkRef = new BlockReference(insertPosition, btrId))
                    {
                        blkRef.Layer = "图纸目录";

                        AcadXData.SetXData(trans, db, blkRef, "CylariaXData", "DrawingList");

                        insertedBlockRefId = AcadAddEntity.ToCurrentSpace(trans, db, blkRef);

                        // This runs after ToCurrentSpace, so the attribute references are attached
                        // to a reference already in the drawing. They carry the tags that
                        // OutDrawingList and OutDrawingListHeader later fill.
                        AcadBlockWithAttributes.AppendAttributeDefinitionToBlockReference(trans,
                            blockTableRecord, blkRef);
                    }
                }
            }
            return insertedBlockRefId;
        }

        /// <summary>
        /// 向标准图框中输入表格表体数据
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="db"></param>
        /// <param name="index"></param>
        public void OutDrawingList(Transaction trans, Database db, int index)
        {
            //确定当前数据要输入的位置！
            int refIndex = index / mStandardDrawingListRowCount;
            // index is the 0-based grid row. With 25 rows per sheet, index 27 gives refIndex 1
            // (the second sheet) and pageIndex 3, so it writes tags "3-1" to "3-5" with sequence
            // number 28.
            int pageIndex = index % mStandardDrawingListRowCount + 1;

            // The page total is recomputed from the grid each time, so it matches the number of
            // references only if the grid's row count has not changed since the references were
            // placed.
            int refCount = GetNeedStandardBlockRefCount(mDrawingListDataGridView.Rows.Count, mStandardDrawingListRowCount);

            //序号
            string no_num = pageIndex.ToString() + "-" + "1";
            // The sequence number runs on across pages instead of restarting on each sheet.
            string no_num_value = (index + 1).ToString();
            //图号
            string tuhao = pageIndex.ToString() + "-" + "2";
            // A null cell value throws here. Rows made by AppendRow or InsertRow have all four
            // cells set.
            string tuhao_value = mDrawingListDataGridView.Rows[index].Cells["my_drawinglist_tuhao"].Value.ToString();
            //图名
            string tuming = pageIndex.ToString() + "-" + "3";
            string tuming_value = mDrawingListDataGridView.Rows[index].Cells["my_drawinglist_tuming"].Value.ToString();
            //张数
            string zhangshu = pageIndex.ToString() + "-" + "4";
            string zhangshu_value = mDrawingListDataGridView.Rows[index].Cells["my_drawinglist_zhangshu"].Value.ToString();
            //版本号
            string banbenhao = pageIndex.ToString() + "-" + "5";
            string banbenhao_value = mDrawingListDataGridView.Rows[index].Cells["my_drawinglist_banbenhao"].Value.ToString();

            // refIndex must be within the collection, which holds only as long as the references
            // were placed for the current row count.
            BlockReference blkRef = trans.GetObject(mDrawingListBlockReferenceIds[refIndex], OpenMode.ForRead) as BlockReference;
            AcadBlockWithAttributes.SetTagValue(trans, blkRef, no_num, no_num_value);
            AcadBlockWithAttributes.SetTagValue(trans, blkRef, tuhao, tuhao_value);
            // Only the title text is wrapped, using StringHelper.AutoNewLine with 58, and the
            // other fields are written as they are.
            string newTuming = StringHelper.AutoNewLine(tuming_value, 58);
            AcadBlockWithAttributes.SetTagValue(trans, blkRef, tuming, newTuming);
            AcadBlockWithAttributes.SetTagValue(trans, blkRef, zhangshu, zhangshu_value);
            AcadBlockWithAttributes.SetTagValue(trans, blkRef, banbenhao, banbenhao_value);

            // Both page tags are rewritten on every row of a sheet with the same values: the
            // 1-based sheet number and the total page count.
            AcadBlockWithAttributes.SetTagValue(trans, blkRef, ("第?页"), (refIndex + 1).ToString());
            AcadBlockWithAttributes.SetTagValue(trans, blkRef, ("共?页"), (refCount).ToString());
        }

        /// <summary>
        /// 写入图纸目录表头相关数据
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="db"></param>
        public void OutDrawingListHeader(Transaction trans, Database db)
        {
            // Every placed reference gets the same header values, and null ids returned by
            // InsertDrawingListToCurrentSpace are skipped. DrawingListHeaderData must be set
            // before this runs, or the first field access throws.
            foreach (ObjectId id in this.mDrawingListBlockReferenceIds)
            {
                if (!id.IsNull)
                {
                    BlockReference blkRef = trans.GetObject(id, OpenMode.ForRead) as BlockReference;
                    // The list title is wrapped with AutoNewLine at 40 before it is written into
                    // each page.
                    string newTuZhiMuLu = StringHelper.AutoNewLine(mDrawingListHeaderData.TuZhiMuLu, 40);

                    AcadBlockWithAttributes.SetTagValue(trans, blkRef, "图纸目录", newTuZhiMuLu);
                    AcadBlockWithAttributes.SetTagValue(trans, blkRef, "?部分", mDrawingListHeaderData._BuFen);
                    AcadBlockWithAttributes.SetTagValue(trans, blkRef, "第?卷", mDrawingListHeaderData.Di_Juan);
                    AcadBlockWithAttributes.SetTagValue(trans, blkRef, "第?册", mDrawingListHeaderData.Di_Ce);
                    AcadBlockWithAttributes.SetTagValue(trans, blkRef, "卷册名称1", mDrawingListHeaderData.JuanCeMingCheng1);
                    AcadBlockWithAttributes.SetTagValue(trans, blkRef, "卷册名称2", mDrawingListHeaderData.JuanCeMingCheng2);
                    AcadBlockWithAttributes.SetTagValue(trans, blkRef, "卷册索引号", mDrawingListHeaderData.JuanCeSuYinHao);
                    AcadBlockWithAttributes.SetTagValue(trans, blkRef, "图纸?张?本", mDrawingListHeaderData.TuZhi_Zhang_Ben);
                    AcadBlockWithAttributes.SetTagValue(trans, blkRef, "清册?本", mDrawingListHeaderData.QingCe_Ben);
                    AcadBlockWithAttributes.SetTagValue(trans, blkRef, "说明?本", mDrawingListHeaderData.ShuoMing_Ben);
                    AcadBlockWithAttributes.SetTagValue(trans, blkRef, "年", mDrawingListHeaderData.Nian);
                    AcadBlockWithAttributes.SetTagValue(trans, blkRef, "月", mDrawingListHeaderData.Yue);
                    AcadBlockWithAttributes.SetTagValue(trans, blkRef, "日", mDrawingListHeaderData.Ri);
                }
            }
        }
    }
}
