/*
 * Turns the DWG comparison copies listed in a grid into PDFs. ToExecute first calls
 * AcadDocument.SaveAndCloseDocuments and rebuilds the current and history PDF result folders. For
 * each row it then passes the CurrentCompareFilePath and HistoryCompareFilePath cells, filled by
 * CompareResultDwg, to ConvertToPDF. ConvertToPDF opens each existing drawing, plots it through
 * ComparePDFDocumentPlot into a per-drawing subfolder, and hands the document to
 * AcadDocument.SaveAndCloseDocument. A failure stops the loop and is wrapped twice.
 */
using System;
using System.Windows.Forms;
using System.IO;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalFilesManager;
using CKB.DotNet.ZwCAD.CSharpLib.CadDocument;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.Colors;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.ApplicationServices;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareLocalFile;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareResult
{
    public class CompareResultPDF
    {
        private DataGridView m_CompareDataGridView;
        private string m_DanJuBianHao = string.Empty;
        private string m_XiangMuBianHao = string.Empty;
        private string m_XiangMuMingCheng = string.Empty;
        private string m_XiangMuZhangHao = string.Empty;
        /// <summary>
        /// Task folder name from which LocalTaskListFolder derives the current and history PDF
        /// result base folders.
        /// </summary>
        private string m_DanJuFolderName = string.Empty;
        public CompareResultPDF(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuMingCheng, DataGridView myCompareDataGridView)
        {
            m_DanJuBianHao = myDanJuBianHao;
            m_XiangMuBianHao = myXiangMuBianHao;
            m_XiangMuMingCheng = myXiangMuMingCheng;
            m_DanJuFolderName = LocalTaskListManager.LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao, myXiangMuMingCheng);
            m_CompareDataGridView = myCompareDataGridView;
        }

        public CompareResultPDF(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuZhangHao, string myXiangMuMingCheng, DataGridView myCompareDataGridView)
        {
            m_DanJuBianHao = myDanJuBianHao;
            m_XiangMuBianHao = myXiangMuBianHao;
            m_XiangMuZhangHao = myXiangMuZhangHao;
            m_XiangMuMingCheng = myXiangMuMingCheng;
            m_DanJuFolderName = LocalTaskListManager.LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao, myXiangMuZhangHao, myXiangMuMingCheng);
            m_CompareDataGridView = myCompareDataGridView;

        }
        /// <summary>
        /// Takes the folder name directly, leaving the form and project fields as empty strings.
        /// </summary>
        public CompareResultPDF(string myDanJuFolderName, DataGridView myCompareDataGridView)
        {
            m_DanJuFolderName = myDanJuFolderName;
            m_CompareDataGridView = myCompareDataGridView;
        }

        public void ToExecute()
        {
            try
            {
                //保存并关闭所有的图纸
                AcadDocument.SaveAndCloseDocuments();

                //删除原始比较的文件夹
                LocalFilesDelete filesDelete = new LocalFilesDelete(m_DanJuFolderName);
                // Removal runs before the Create calls below; the plots then go into the folders
                // created afterwards.
                filesDelete.DeleteCurrentPdfCompareResultBaseFolder();
                filesDelete.DeleteHistoryPdfCompareResultBaseFolder();

                //创建比较PDF的文件夹
                LocalTaskListFolder taskFolder = new LocalTaskListFolder(m_DanJuFolderName);
                taskFolder.CreateCurrentPdfCompareResultBaseFolder();
                taskFolder.CreateHistoryPdfCompareResultBaseFolder();

                //获取PDF比较的基础文件夹路径
                string currentBaseFolder = taskFolder.GetCurrentPdfCompareResultBaseFolderPath();
                string historyBaseFolder = taskFolder.GetHistoryPdfCompareResultBaseFolderPath();

                //开始组织PDF文件的文件名
                string currentCompareFileName = string.Empty;
                string historyCompareFileName = string.Empty;
                string currentCompareFilePath = string.Empty;
                string historyCompareFilePath = string.Empty;
                string currentCompareFileNameWithoutExt = string.Empty;
                string historyCompareFileNameWithoutExt = string.Empty;


                // Each row needs non-null values in all four compare cells, which CompareResultDwg
                // writes only for rows that have at least one source file.
                foreach (DataGridViewRow row in m_CompareDataGridView.Rows)
                {
                    currentCompareFileName = row.Cells["CurrentCompareFileName"].Value.ToString();
                    historyCompareFileName = row.Cells["HistoryCompareFileName"].Value.ToString();
                    currentCompareFilePath = row.Cells["CurrentCompareFilePath"].Value.ToString();
                    historyCompareFilePath = row.Cells["HistoryCompareFilePath"].Value.ToString();
                    currentCompareFileNameWithoutExt = string.IsNullOrEmpty(currentCompareFilePath) ? string.Empty : Path.GetFileNameWithoutExtension(currentCompareFilePath);
                    historyCompareFileNameWithoutExt = string.IsNullOrEmpty(historyCompareFilePath) ? string.Empty : Path.GetFileNameWithoutExtension(historyCompareFilePath);
                    // Current is converted before history within each row. An empty path from a
                    // one-sided row makes File.Exists false, so that side is skipped without
                    // error.
                    this.ConvertToPDF(currentCompareFilePath, currentBaseFolder);
                    this.ConvertToPDF(historyCompareFilePath, historyBaseFolder);

                }
            }
            catch (System.Exception ex)
            {
                throw new Exception("图纸比较转换成PDF出错！\n" + ex.ToString());
            }

        }

        /// <summary>
        /// Example: dwgFilePath ...\Current\A-01.dwg with baseFolder P puts the plots under P\A-01,
        /// the folder ComparePDFDocumentPlot creates from the drawing's name.
        /// </summary>
        private void ConvertToPDF(string dwgFilePath, string baseFolder)
        {
            try
            {
                //如果文件存在，则转换为PDF
                if (File.Exists(dwgFilePath))
                {
                    // The second argument false opens the drawing writable rather than read-only,
                    // so it can be locked and its plotting transaction committed.
                    Document doc = ZwSoft.ZwCAD.ApplicationServices.Application.DocumentManager.Open(dwgFilePath, false);
                    try
                    {
                        ComparePDFDocumentPlot comparePDFDocumentPlot = new ComparePDFDocumentPlot(doc);
                        comparePDFDocumentPlot.ToPlot(baseFolder);
                    }
                    finally
                    {
                        // This runs in finally, so the opened drawing is passed back even when
                        // plotting throws; the plotting error then continues to the catch below.
                        AcadDocument.SaveAndCloseDocument(doc);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // This prefix is nested again by ToExecute's catch, so a plotting error reaches
                // the caller under two messages.
                throw new Exception("转换PDF出错：" + ex.ToString());
            }
        }


    }
}
