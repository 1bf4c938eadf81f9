/*
 * Lays out a material summary in the drawing as a row of pre-drawn sheet blocks and fills their
 * attributes from a grid. The caller first ensures the sheet block definition exists
 * (IntialStandardSummaryTableBlock) and creates the layer (IntialLayer). It then places one block
 * reference per sheet with IntialStandardSummaryTableBlockRefs and calls OutputSummaryTable once
 * per grid row. The grid, the sheet block id and the list of reference ids are state shared
 * between these steps. The public methods run inside the caller's transaction.
 */
using CKB.DotNet.ZwCAD.CSharpLib.DwgFile;
using ZwSoft.ZwCAD.DatabaseServices;
using CKB.DotNet.ZwCAD.CSharpLib.Block;
using ZwSoft.ZwCAD.Geometry;
using System.Windows.Forms;
using CKB.DotNet.ZwCAD.CSharpLib.CadEntity;
using CKB.DotNet.ZwCAD.CSharpLib.Extention;
using CKB.DotNet.ZwCAD.CSharpLib.Symbol;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.StringOperate;
namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.SummaryMaterialTable
{
    internal class OutputSummaryMaterialTable
    {
        /// <summary>
        /// 针对清单A3横版进行打印
        /// </summary>
        public OutputSummaryMaterialTable()
        {         
            // Defaults for the A3 landscape sheet are 61 rows per sheet, 420 drawing units wide
            // and a 50-unit gap, so consecutive sheets start 470 units apart along X.
            mStandardSummaryTableName = "材料汇总表A3横";         
            mStandardSummaryTableRowCount = 61;
            mStandardSummaryTableWidth = 420;
            mStandardSummaryTableSpace = 50;
        }

        private string mStandardSummaryTableName;
        /// <summary>
        /// 标准明细表dwg文件名，用于创建相应的块BlockTableRecord
        /// </summary>
        public string StandardSummaryTableName
        {
            get { return mStandardSummaryTableName; }
            set { mStandardSummaryTableName = value; }
        }

        private int mStandardSummaryTableRowCount;
        /// <summary>
        /// 标准明细表，dwg文件中有几行空格，主要用于显示
        /// </summary>
        public int StandardSummaryTableRowCount
        {
            get { return mStandardSummaryTableRowCount; }
            set { mStandardSummaryTableRowCount = value; }
        }
        

        private int mStandardSummaryTableWidth;
        /// <summary>
        /// 标准明细表宽度，用于插入块
        /// </summary>
        public int StandardSummaryTableWidth
        {
            get { return mStandardSummaryTableWidth; }
            set { mStandardSummaryTableWidth = value; }
        }
      

        /// <summary>
        /// Stays ObjectId.Null until IntialStandardSummaryTableBlock runs; references created while
        /// it is null get no attributes appended.
        /// </summary>
        private ObjectId mStandardSummaryTableBlockId = ObjectId.Null;
        /// <summary>
        /// 标准明细表块的Id,此块把明细表DWG作为一个整体插入
        /// </summary>
        public ObjectId StandardSummaryTableBlockId
        {
            get { return mStandardSummaryTableBlockId; }
            set { mStandardSummaryTableBlockId = value; }
        }

        private int mStandardSummaryTableSpace;
        /// <summary>
        /// 标准明细表块之间的间隔
        /// </summary>
        public int StandardSummaryTableSpace
        {
            get { return mStandardSummaryTableSpace; }
            set { mStandardSummaryTableSpace = value; }
        }
     

        private DataGridView mSummaryTableDataGridView;
        /// <summary>
        /// 此控件中显示明细表，作用是读取明细表DataGridView的内容，作为输出使用
        /// </summary>
        public DataGridView SummaryTableDataGridView
        {
            get { return mSummaryTableDataGridView; }
            set { mSummaryTableDataGridView = value; }
        }

        /// <summary>
        /// Filled in sheet order by IntialStandardSummaryTableBlockRefs, so entry k is the sheet
        /// holding grid rows k*RowCount through k*RowCount+RowCount-1.
        /// </summary>
        private ObjectIdCollection mSummaryTableBlockReferenceIds = new ObjectIdCollection();
        /// <summary>
        /// 保存明细中，区块参照的ID号的集合
        /// </summary>
        public ObjectIdCollection SummaryTableBlockReferenceIds
        {
            get { return mSummaryTableBlockReferenceIds; }
            set { mSummaryTableBlockReferenceIds = value; }
        }



        /// <summary>
        /// Reuses a block definition that already carries the sheet name; otherwise it loads
        /// &lt;folder&gt;\&lt;name&gt;.dwg as that definition, e.g. folder\材料汇总表A3横.dwg with the
        /// defaults. Must run before the references are placed, since they are built from the id
        /// stored here.
        /// </summary>
        public void IntialStandardSummaryTableBlock(Transaction trans, Database db, string standardSummaryTableFolderPath)
        {
            //根据明细表的名称查找相应的块
            mStandardSummaryTableBlockId = AcadBlock.BlockExists(trans, db, mStandardSummaryTableName);
            if (mStandardSummaryTableBlockId.IsNull)
            {
                //将标准明细表dwg文件作为块插入
                string summaryTableFile = standardSummaryTableFolderPath + "\\" + mStandardSummaryTableName + ".dwg";
                mStandardSummaryTableBlockId = AcadDwgFile.InsertDwgFileAsBlock(summaryTableFile, db);
            }
        }

        /// <summary>
        /// Creates the layer whose name InsertSummaryTableToCurrentSpace assigns to every sheet
        /// reference, so it belongs before the references are placed.
        /// </summary>
        public void IntialLayer(Transaction trans,Database db)
        {
            //为了每页材料清单别被洗掉，每次生成明细时，都重新创建图层
            AcadLayer.CreateNewLayer(trans, db, "材料汇总表");
        }

        /// <summary>
        /// Places sheets left to right from basePoint3d, all at its Y and Z. With the defaults, 130
        /// grid rows need 3 sheets, inserted at X = base, base+470 and base+940. An empty grid
        /// places nothing.
        /// </summary>
        public void IntialStandardSummaryTableBlockRefs(Transaction trans, Database db, Point3d basePoint3d)
        {
            // 根据DataGridView中数据的行数，可以直接得到需要输出标准明细表块引用的数量
            int dgvRowsCount = mSummaryTableDataGridView.Rows.Count;

            if (dgvRowsCount > 0)
            {
                //获取块引用的数量
                int standardBlockRefCount = GetNeedStandardBlockRefCount(dgvRowsCount, mStandardSummaryTableRowCount);
                for (int i = 1; i <= standardBlockRefCount; i++)
                {
                    double x = basePoint3d.X + (i - 1) * (mStandardSummaryTableWidth + mStandardSummaryTableSpace);
                    double y = basePoint3d.Y;
                    double z = basePoint3d.Z;
                    Point3d insertPoint3d = new Point3d(x, y, z);
                    //将明细表插入到绘图空间中
                    ObjectId blockRefId = InsertSummaryTableToCurrentSpace(trans, db, mStandardSummaryTableBlockId, insertPoint3d);
                    //将插入标准明细表块引用的ID号加入到集合中去
                    mSummaryTableBlockReferenceIds.Add(blockRefId);
                }
            }
        }

        /// <summary>
        /// Ceiling division of rows by rows per sheet: 122 rows at 61 per sheet gives exactly 2,
        /// and 123 rows gives 2+1 = 3. A rows-per-sheet value of zero throws DivideByZeroException.
        /// </summary>
        private int GetNeedStandardBlockRefCount(int dataRowCount, int standardRowCount)
        {
            int retCount = 0;
            if (dataRowCount % standardRowCount == 0)
            {
                retCount = dataRowCount / standardRowCount;
            }
            else
            {
                retCount = dataRowCount / standardRowCount + 1;
            }
            return retCount;
        }

        /// <summary>
        /// Builds the reference on the summary layer and tags it with XData. It adds the reference
        /// to the current space and only afterwards passes it and its definition to
        /// AppendAttributeDefinitionToBlockReference, skipped when blockId is null. Returns the id
        /// from the add step.
        /// </summary>
        private ObjectId InsertSummaryTableToCurrentSpace(Transaction trans, Database db,
            ObjectId blockId, Point3d insertPosition)
        {
            //将标准明细表块插入到当前空间中
            ObjectId blockRefId = ObjectId.Null;
            //创建块参照
            BlockReference blockRef = new BlockReference(insertPosition, blockId);
            //设置图层
            blockRef.Layer = "材料汇总表";
            // Tags the reference with the XData marker "SummaryTable" under the "CylariaXData"
            // app name, so these summary sheets can be recognised later.
            AcadXData.SetXData(trans, db, blockRef as DBObject, "CylariaXData", "SummaryTable");
            //将块增加到数据库中
            blockRefId = AcadAddEntity.ToCurrentSpace(trans, db, blockRef as Entity);
            //设置属性值
            if (!blockId.IsNull)
            {
                BlockTableRecord blockRec = trans.GetObject(blockId, OpenMode.ForRead) as BlockTableRecord;
                AcadBlockWithAttributes.AppendAttributeDefinitionToBlockReference(trans,
                    blockRec, blockRef);
            }
            return blockRefId;
        }

        /// <summary>
        /// Writes one grid row into its sheet: the sheet index is indexMaterial / rows per sheet,
        /// and the 1-based row is the remainder + 1. Each cell goes to the tag "row-column". With
        /// 61 rows per sheet, indexMaterial 130 goes to sheet 2, row 9, tags 9-1 to 9-6, and
        /// indexMaterial 61 goes to sheet 1, row 1. The references must already exist and
        /// indexMaterial must be a valid grid row.
        /// </summary>
        public void OutputSummaryTable(Transaction trans, Database db, int indexMaterial)
        {
            //计算索引物料相应的标准块位置
            int indexBlock = indexMaterial / mStandardSummaryTableRowCount;

            //计算索引物料在每一行中相应的起始位置
            int indexRow = indexMaterial % mStandardSummaryTableRowCount + 1;

            //索引行第一列的标记
            string tagCol1 = indexRow.ToString() + "-" + (1).ToString();
            //获取索引行第一列的值
            object objCol1 = this.mSummaryTableDataGridView.Rows[indexMaterial].Cells["my_m_code"].Value;
            //将数据表格中的获得值转成字符串
            string colValue1 = GetDataGridViewValueString(objCol1);

            string tagCol2 = indexRow.ToString() + "-" + (2).ToString();
            object objCol2 = this.mSummaryTableDataGridView.Rows[indexMaterial].Cells["my_m_name"].Value;
            string colValue2 = GetDataGridViewValueString(objCol2);

            string tagCol3 = indexRow.ToString() + "-" + (3).ToString();
            object objCol3 = this.mSummaryTableDataGridView.Rows[indexMaterial].Cells["my_m_desc"].Value;
            string colValue3 = GetDataGridViewValueString(objCol3);

            string tagCol4 = indexRow.ToString() + "-" + (4).ToString();
            object objCol4 = this.mSummaryTableDataGridView.Rows[indexMaterial].Cells["my_m_unit_name"].Value;
            string colValue4 = GetDataGridViewValueString(objCol4);

            string tagCol5 = indexRow.ToString() + "-" + (5).ToString();
            object objCol5 = this.mSummaryTableDataGridView.Rows[indexMaterial].Cells["my_count"].Value;
            string colValue5 = GetDataGridViewValueString(objCol5);

            string tagCol6 = indexRow.ToString() + "-" + (6).ToString();
            object objCol6 = this.mSummaryTableDataGridView.Rows[indexMaterial].Cells["my_m_remark"].Value;
            string colValue6 = GetDataGridViewValueString(objCol6);

            // Indexes the reference list by sheet number, which relies on its first entry being
            // sheet 0 of this output.
            ObjectId refId = this.mSummaryTableBlockReferenceIds[indexBlock];
            BlockReference blockRef = trans.GetObject(refId, OpenMode.ForRead) as BlockReference;

            //将输出表格中内容写入到相应的标准块中
            AcadBlockWithAttributes.SetTagValue(trans, blockRef, tagCol1, colValue1);
            // Name and description go through StringHelper.AutoNewLine with limits 40 and 38; the
            // other four columns are written as read.
            AcadBlockWithAttributes.SetTagValue(trans, blockRef, tagCol2,
                StringHelper.AutoNewLine(colValue2,40));
            AcadBlockWithAttributes.SetTagValue(trans, blockRef, tagCol3,
                StringHelper.AutoNewLine(colValue3, 38));
            AcadBlockWithAttributes.SetTagValue(trans, blockRef, tagCol4, colValue4);
            AcadBlockWithAttributes.SetTagValue(trans, blockRef, tagCol5, colValue5);
            AcadBlockWithAttributes.SetTagValue(trans, blockRef, tagCol6, colValue6);
        }

        /// <summary>
        /// Maps a null cell to an empty string and otherwise uses ToString, not the grid's display
        /// format. A count cell holding the double 2.5 is written as 2.5, although the grid shows
        /// 2.50.
        /// </summary>
        private string GetDataGridViewValueString(object cellValue)
        {
            if (cellValue == null)
            {
                return string.Empty;
            }
            else
            {
                return cellValue.ToString();
            }

        }
    }
}
