/*
 * Reads a drawing list already placed in a drawing back into the form.
 * LoadDrawingListDataFromCurrentDocument finds the blocks matched by the "图纸目录"/"DrawingList"
 * filter. If there is at least one, it appends every filled row from all of them to the grid, then
 * copies the header tags of the first block onto the form. Row data come from attribute tags named
 * "row-column", and empty date tags fall back to today's date.
 */
using System;
using CKB.DotNet.ZwCAD.CSharpLib.CadEditor;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using CKB.DotNet.ZwCAD.CSharpLib.CadEntity;
using CKB.DotNet.ZwCAD.CSharpLib.Block;
using System.Windows.Forms;
using ZwSoft.ZwCAD.ApplicationServices;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.Find;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DatabaseBlockReference;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList.FormLoadManager
{
    class DrawingListFormLoadDrawingListData
    {
        public static void LoadDrawingListDataFromCurrentDocument(Document doc,DataGridView dgvDrawingList,DrawingListForm myDrawingListForm)
        {
            Database db = doc.Database;
            // The transaction only reads, and it is committed whether or not any block was found.
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {


                ObjectIdCollection drawinglistBlockRefIds = FindEntitys.FilterObjectIdsInDatabase(trans, db, "图纸目录", "DrawingList");
                if (!(drawinglistBlockRefIds.Count == 0))
                {
                    // Rows are added to whatever the grid already holds; nothing here clears it.
                    LoadDrawingListAllRowDataFromCurrentDocument(trans,drawinglistBlockRefIds,dgvDrawingList);
                    // Header values come from the first block in the collection only, even when
                    // the list spans several blocks.
                    LoadDrawingListHeaderDataFromCurrentDocument(trans,drawinglistBlockRefIds[0],myDrawingListForm);
                }
                trans.Commit();
            }
        }
        /// <summary>
        /// 加载标题栏数据
        /// </summary>
        private static void LoadDrawingListHeaderDataFromCurrentDocument(Transaction trans, ObjectId drawingListBlockRefId,DrawingListForm myDrawingListForm)
        {
            // Today's date is computed up front as the fallback for each empty date tag; the
            // "yyyy-MM-dd" split always yields three parts.
            string curTime = DateTime.Now.ToString("yyyy-MM-dd");
            string[] dateSplit = curTime.Split('-');
            string ShangChuanRiQi_Nian = dateSplit[0];
            string ShangChuanRiQi_Yue = dateSplit[1];
            string ShangChuanRiQi_Ri = dateSplit[2];

            if (!drawingListBlockRefId.IsNull)
            {
                BlockReference brf = trans.GetObject(drawingListBlockRefId, OpenMode.ForRead) as BlockReference;
                // These ten fields are overwritten with the tag value as returned, so an empty tag
                // replaces whatever the form held.
                myDrawingListForm.TuZhiMuLu = AcadBlockWithAttributes.GetTagValue(trans, brf, "图纸目录");//图纸目录
                myDrawingListForm._BuFen = AcadBlockWithAttributes.GetTagValue(trans, brf, "?部分");//_?部分
                myDrawingListForm.Di_Juan = AcadBlockWithAttributes.GetTagValue(trans, brf, "第?卷");//第?卷
                myDrawingListForm.Di_Ce = AcadBlockWithAttributes.GetTagValue(trans, brf, "第?册");//第?册
                myDrawingListForm.JuanCeMingCheng1 = AcadBlockWithAttributes.GetTagValue(trans, brf, "卷册名称1");//卷册名称1
                myDrawingListForm.JuanCeMingCheng2 = AcadBlockWithAttributes.GetTagValue(trans, brf, "卷册名称2");//卷册名称2
                myDrawingListForm.JuanCeSuYinHao = AcadBlockWithAttributes.GetTagValue(trans, brf, "卷册索引号");//卷册索引号
                myDrawingListForm.TuZhi_Zhang_Ben = AcadBlockWithAttributes.GetTagValue(trans, brf, "图纸?张?本");//图纸?张?本
                myDrawingListForm.ShuoMing_Ben = AcadBlockWithAttributes.GetTagValue(trans, brf, "说明?本");//说明?本
                myDrawingListForm.QingCe_Ben = AcadBlockWithAttributes.GetTagValue(trans, brf, "清册?本");//清册?本

                string nian = AcadBlockWithAttributes.GetTagValue(trans, brf, "年");
                string yue = AcadBlockWithAttributes.GetTagValue(trans, brf, "月");
                string ri = AcadBlockWithAttributes.GetTagValue(trans, brf, "日");
                
                // Each date part falls back on its own: a block whose year is filled but whose day
                // is empty keeps its year and takes today's day.
                if(string.IsNullOrEmpty(nian))
                {
                    myDrawingListForm.Nian = ShangChuanRiQi_Nian;
                }
                else
                {
                    myDrawingListForm.Nian = nian;
                }

                if (string.IsNullOrEmpty(yue))
                {
                    myDrawingListForm.Yue = ShangChuanRiQi_Yue;
                }
                else
                {
                    myDrawingListForm.Yue = yue;
                }
                if (string.IsNullOrEmpty(ri))
                {
                    myDrawingListForm.Ri = ShangChuanRiQi_Ri;
                }
                else
                {
                    myDrawingListForm.Ri = ri;
                }

            }
        }
        /// <summary>
        /// 加图纸行数据
        /// </summary>
        private static void LoadDrawingListAllRowDataFromCurrentDocument(Transaction trans,ObjectIdCollection drawingListBlockRefIds,DataGridView dgv)
        {
            // Twenty-five rows per block, the same row count used when the list is written out.
            int rowCount = 25;//图纸行数

            // Blocks are read in the order the filter returned them, so rows from several blocks
            // follow that order, block by block.
            foreach (ObjectId tempObjectId in drawingListBlockRefIds)
            {
                if (!tempObjectId.IsNull)
                {
                    BlockReference brf = trans.GetObject(tempObjectId, OpenMode.ForRead) as BlockReference;
                    for (int i = 1; i <= rowCount; i++)
                    {
                        // Row i reads tags "i-2", "i-3", "i-4" and "i-5" into the tuhao, tuming,
                        // zhangshu and banbenhao columns; for i = 7 that is "7-2" to "7-5".
                        string tuhaoValue = AcadBlockWithAttributes.GetTagValue(trans, brf, i.ToString() + "-2");
                        string tumingValue = AcadBlockWithAttributes.GetTagValue(trans, brf, i.ToString() + "-3");
            
                        string banbenhaoValue = AcadBlockWithAttributes.GetTagValue(trans, brf, i.ToString() + "-5");

                        string zhangshu = AcadBlockWithAttributes.GetTagValue(trans, brf, i.ToString() + "-4");
                        int zhangshuValue = 0;
                        Int32.TryParse(zhangshu, out zhangshuValue);
                        // A row is kept if any of its four tags has text, so blank rows are
                        // dropped and later rows move up; filled rows 1 and 3 become consecutive
                        // grid rows.
                        if (!string.IsNullOrEmpty(tuhaoValue) || !string.IsNullOrEmpty(tumingValue) || !string.IsNullOrEmpty(zhangshu) || !string.IsNullOrEmpty(banbenhaoValue))
                        {
                            DataGridViewRow dgvDataRow = new DataGridViewRow();
                            int rowIndex = dgv.Rows.Add(dgvDataRow);
                            dgv.Rows[rowIndex].Cells["my_drawinglist_tuhao"].Value = tuhaoValue;
                            dgv.Rows[rowIndex].Cells["my_drawinglist_tuming"].Value = tumingValue;
                            // The sheet-count cell receives the raw tag text, so non-numeric text
                            // is carried over unchanged.
                            dgv.Rows[rowIndex].Cells["my_drawinglist_zhangshu"].Value = zhangshu;
                            dgv.Rows[rowIndex].Cells["my_drawinglist_banbenhao"].Value = banbenhaoValue;

                        }

                    }
                }
            }
        }

    }
}
