/*
 * Builds drawing list rows from other drawing files without opening them in the editor. For each
 * source grid row whose path cell names an existing file, the file is read into a side database.
 * Every block found by the "标准图框" filter, and then every block found by the "材料汇总表" filter, adds
 * one row to the destination grid. Each such row holds TuHao, ShuoMingNeiRong and BanBenHao with a
 * sheet count of 1.
 */
using System;
using CKB.DotNet.ZwCAD.CSharpLib.CadEditor;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using CKB.DotNet.ZwCAD.CSharpLib.CadEntity;
using System.Windows.Forms;
using System.IO;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DatabaseBlockReference;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.Find;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.TaskListFileForm;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList
{
    class DrawingListGenerate
    {
       /// <summary>
       /// The destination grid is cleared first and then filled in source-row order; within one
       /// file, frame rows come before summary-table rows. Paths that do not exist are skipped
       /// without any message.
       /// </summary>
       public static void LoadDesignFilesToDrawingListData(DataGridView dgvSource, DataGridView dgvDest)
        {
            dgvDest.Rows.Clear();
            foreach (DataGridViewRow dgvRow in dgvSource.Rows)
            {

                string filePath = dgvRow.Cells["my_DesignFilePath"].Value.ToString();
                if (File.Exists(filePath))
                {
                    // noDocument is true, so the database is not tied to an open document, and the
                    // using block disposes it after each file.
                    using (Database db = new Database(false, true))
                    {
                        // FileShare.Read lets other processes still read the file, but not write
                        // it, while it is open here; the null argument means no password.
                        db.ReadDwgFile(filePath, FileShare.Read, true, null);
                        // The transaction only reads block data, and nothing is saved back to the
                        // file.
                        using (Transaction trans = db.TransactionManager.StartTransaction())
                        {
                            
                            ObjectIdCollection drawingFrameBlockRefIds = FindEntitys.FilterObjectIdsInDatabase(trans, db, "标准图框", "DrawingFrame");
                            ObjectIdCollection summaryTableBlockRefIds  = FindEntitys.FilterObjectIdsInDatabase(trans, db, "材料汇总表", "SummaryTable");
                           
                            LoadDrawingFrame(trans,  drawingFrameBlockRefIds, dgvDest);
                            LoadSummaryTable(trans,summaryTableBlockRefIds, dgvDest);
                            trans.Commit();
                        }
                    }
                }
            }            
        }
        private static void LoadDrawingFrame(Transaction trans, ObjectIdCollection drawingFrameBlockRefIds, DataGridView dgvDest)
        {


            foreach (ObjectId brfId in drawingFrameBlockRefIds)
            {

                DrawingFrameBlockReference dfbr = new DrawingFrameBlockReference(trans, brfId);

                string dfbr_TuHao = dfbr.TuHao;//图号
                string dfbr_ShuoMingNeiRong = dfbr.ShuoMingNeiRong;//说明内容
                string dfbr_BanBenHao = dfbr.BanBenHao;//版本号
                DataGridViewRow dgvDataRow = new DataGridViewRow();
                int rowIndex = dgvDest.Rows.Add(dgvDataRow);
                dgvDest.Rows[rowIndex].Cells["my_drawinglist_tuhao"].Value = dfbr_TuHao;
                dgvDest.Rows[rowIndex].Cells["my_drawinglist_tuming"].Value = dfbr_ShuoMingNeiRong;
                // Each block counts as one sheet, so a file with two frames gives two rows of 1
                // each, not one row of 2.
                dgvDest.Rows[rowIndex].Cells["my_drawinglist_zhangshu"].Value = 1;
                dgvDest.Rows[rowIndex].Cells["my_drawinglist_banbenhao"].Value = dfbr_BanBenHao;
            }
        }
        /// <summary>
        /// Same row layout as LoadDrawingFrame, but the values are read through
        /// SummaryTableBlockReference.
        /// </summary>
        private static void LoadSummaryTable(Transaction trans, ObjectIdCollection summaryTableBlockRefIds,DataGridView dgvDest)
        {

            foreach (ObjectId brfId in summaryTableBlockRefIds)
            {
                SummaryTableBlockReference dfbr = new SummaryTableBlockReference(trans, brfId);

                string dfbr_TuHao = dfbr.TuHao;
                string dfbr_ShuoMingNeiRong = dfbr.ShuoMingNeiRong;
                string dfbr_BanBenHao = dfbr.BanBenHao;
                DataGridViewRow dgvDataRow = new DataGridViewRow();
                int rowIndex = dgvDest.Rows.Add(dgvDataRow);
                dgvDest.Rows[rowIndex].Cells["my_drawinglist_tuhao"].Value = dfbr_TuHao;
                dgvDest.Rows[rowIndex].Cells["my_drawinglist_tuming"].Value = dfbr_ShuoMingNeiRong;
                dgvDest.Rows[rowIndex].Cells["my_drawinglist_zhangshu"].Value = 1;
                dgvDest.Rows[rowIndex].Cells["my_drawinglist_banbenhao"].Value = dfbr_BanBenHao;

            }
        }
    }

}
