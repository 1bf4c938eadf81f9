/*
 * Writes the drawing list from the form into the active drawing as block references. StartOutPut
 * checks that the grid has rows and that the template folder exists, then asks for an insertion
 * point. It copies the form's header fields into a DrawingListHeader and hands that, the grid and
 * fixed sheet settings to an OutPutDrawingList. In one transaction it deletes the blocks matched
 * by the "图纸目录"/"DrawingList" filter, runs that object's setup calls, then writes the header and
 * each grid row by index. Finally it closes the form and commits, and any failure is rethrown as a
 * plain Exception carrying only the original message.
 */
using System;
using System.Linq;
using CKB.DotNet.ZwCAD.CSharpLib.CadEditor;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using CKB.DotNet.ZwCAD.CSharpLib.CadEntity;
using System.Windows.Forms;
using System.IO;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.Find;
using ZwSoft.ZwCAD.ApplicationServices;
using Application = ZwSoft.ZwCAD.ApplicationServices.Application;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList
{
    class DrawingListFormToBlockReference
    {
        public static void StartOutPut(DrawingListForm myDrawingListForm, DataGridView dgvDrawingList)
        {
            
            try
            {
                Document myDoc = Application.DocumentManager.MdiActiveDocument;
                Database myDatabase = myDoc.Database;
                Editor ed = myDoc.Editor;
                // The grid and the template folder are checked before the user is asked for a
                // point; a missing template file fails inside the transaction, which then leaves
                // the drawing unchanged.
                if (dgvDrawingList.Rows.Count == 0)
                {
                    throw new Exception("没有要输出的图纸目录数据！");
                }
                string drawingListModelFolderPath = DrawingListConfig.GetDrawingListFolderPath();
                if (!Directory.Exists(drawingListModelFolderPath))
                {
                    throw new Exception("模板文件夹不存在！");
                }

                // Any status other than OK, such as the user pressing Escape, ends the command
                // here with nothing drawn.
                PromptPointResult insertPoint = AcadEditorGet.GetPoint("\n请指定图纸目录插入点");
                if (insertPoint.Status != PromptStatus.OK)
                {
                    throw new Exception("选取插入点不正确，请重新选取！");
                }

                DrawingListHeader myDrawingListHeaderData = new DrawingListHeader();

                // Only these thirteen header fields are copied; PiZhun, ShenHe, JiaoHe and SheJi
                // stay at their empty defaults in the object passed on.
                myDrawingListHeaderData.TuZhiMuLu = myDrawingListForm.TuZhiMuLu;
                myDrawingListHeaderData._BuFen = myDrawingListForm._BuFen;
                myDrawingListHeaderData.Di_Juan = myDrawingListForm.Di_Juan;
                myDrawingListHeaderData.Di_Ce = myDrawingListForm.Di_Ce;
                myDrawingListHeaderData.JuanCeMingCheng1 = myDrawingListForm.JuanCeMingCheng1;
                myDrawingListHeaderData.JuanCeMingCheng2 = myDrawingListForm.JuanCeMingCheng2;
                myDrawingListHeaderData.JuanCeSuYinHao = myDrawingListForm.JuanCeSuYinHao;
                myDrawingListHeaderData.TuZhi_Zhang_Ben = myDrawingListForm.TuZhi_Zhang_Ben;
                myDrawingListHeaderData.ShuoMing_Ben = myDrawingListForm.ShuoMing_Ben;
                myDrawingListHeaderData.QingCe_Ben = myDrawingListForm.QingCe_Ben;

                myDrawingListHeaderData.Nian = myDrawingListForm.Nian;
                myDrawingListHeaderData.Yue = myDrawingListForm.Yue;
                myDrawingListHeaderData.Ri = myDrawingListForm.Ri;

                OutPutDrawingList outDrawingList = new OutPutDrawingList();
                outDrawingList.StandardDrawingListName = "图纸目录A4竖";
                // Twenty-five grid rows fit on one sheet, and the loader reads back the same 25
                // rows per block, tags "1-2" to "25-5", so the two counts must change together or
                // rows are lost on reload.
                outDrawingList.StandardDrawingListRowCount = 25;
                outDrawingList.StandardDrawingListWidth = 210;
                outDrawingList.StandardDrawingListSpace = 50;
                outDrawingList.DrawingListHeaderData = myDrawingListHeaderData;
                outDrawingList.DrawingListDataGridView = dgvDrawingList;

                using (Transaction myTrans = myDatabase.TransactionManager.StartTransaction())
                {
                    //删除块
                    ObjectIdCollection blockRefIdsDrawingList = FindEntitys.FilterObjectIdsInDatabase(myTrans, myDatabase, "图纸目录", "DrawingList");

                    // Existing drawing list blocks are deleted in the same transaction that builds
                    // the new ones, so a failure afterwards drops the deletion too and the old
                    // list stays.
                    AcadDelete.DeleteEntitysInDatabase(myTrans, myDatabase, blockRefIdsDrawingList);

                    //初始化
                    outDrawingList.IntialStandardDrawingListBlock(myTrans, myDatabase, drawingListModelFolderPath);
                    outDrawingList.IntialLayer(myTrans, myDatabase);
                    outDrawingList.IntialStandardDrawingListBlockRefs(myTrans, myDatabase, insertPoint.Value);

                    //输出图纸目录标题栏
                    outDrawingList.OutDrawingListHeader(myTrans, myDatabase);


                    //遍历图纸目录中每行数据
                    foreach (DataGridViewRow dataRow in dgvDrawingList.Rows)
                    {
                        // Each grid row is passed by its index, so the output follows the grid's
                        // current row order.
                        outDrawingList.OutDrawingList(myTrans, myDatabase, dataRow.Index);
                    }
                    myDrawingListForm.Close();//窗体关闭
                    myTrans.Commit();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
}
