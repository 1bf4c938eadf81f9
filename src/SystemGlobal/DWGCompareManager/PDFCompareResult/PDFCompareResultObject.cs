/*
 * Converts each pair of compared drawings listed in a DataGridView into PDFs, writing current-side
 * results into one base folder and history-side results into another. A constructor fixes the task
 * folder name, which LocalTaskListHelper builds from the given numbers and names or which is taken
 * exactly as given, and it keeps the grid. ToExecute calls AcadDocument.SaveAndCloseDocuments. It
 * then has LocalFilesDelete delete both PDF base folders and LocalTaskListFolder create them
 * again. For each grid row it opens each DWG that exists, hands it to
 * PDFCompareResultSplitHelper.ToFolder, and saves and closes it. The first failing row stops the
 * loop, and the error is rethrown with its full text.
 */
using System;
using System.IO;
using System.Windows.Forms;

using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.EditorInput;
using Application = ZwSoft.ZwCAD.ApplicationServices.Application;

using CKB.DotNet.ZwCAD.CSharpLib;
using CKB.DotNet.ZwCAD.CSharpLib.CadDocument;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalFilesManager;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.PDFPrinterManager;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DatabaseBlockReference;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.PDFCompareResult
{
    public class PDFCompareResultObject
    {

        /// <summary>
        /// The grid that drives ToExecute; it must contain the DWGCurrentResultCompareFileName,
        /// DWGCurrentResultCompareFilePath, DWGHistoryResultCompareFileName and
        /// DWGHistoryResultCompareFilePath columns.
        /// </summary>
        private  DataGridView m_CompareDataGridView;

        private  string m_DanJuBianHao = string.Empty;
        private  string m_XiangMuBianHao = string.Empty;
        private  string m_XiangMuMingCheng = string.Empty;
        private  string m_XiangMuZhangHao = string.Empty;
        /// <summary>
        /// The task folder name that LocalFilesDelete and LocalTaskListFolder use to locate both
        /// PDF base folders; every constructor sets it.
        /// </summary>
        private  string m_DanJuFolderName = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="myDanJuBianHao">单据编号</param>
        /// <param name="myXiangMuBianHao">项目编号</param>
        /// <param name="myXiangMuMingCheng">项目名称</param>
        /// <param name="myCompareDataGridView">比较结果表</param>
        public PDFCompareResultObject(string myDanJuBianHao,string myXiangMuBianHao,string myXiangMuMingCheng, DataGridView myCompareDataGridView)
        {
            m_DanJuBianHao = myDanJuBianHao;
            m_XiangMuBianHao = myXiangMuBianHao;
            m_XiangMuMingCheng = myXiangMuMingCheng;
            // This overload passes three parts to CreateTaskFolderName, and the five-argument
            // overload below passes m_XiangMuZhangHao as a fourth.
            m_DanJuFolderName = LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao, myXiangMuMingCheng);
            m_CompareDataGridView = myCompareDataGridView;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="myDanJuBianHao">单据编号</param>
        /// <param name="myXiangMuBianHao">项目编号</param>
        /// <param name="myXiangMuZhangHao">项目章号</param>
        /// <param name="myXiangMuMingCheng">项目名称</param>
        /// <param name="myCompareDataGridView">比较结果表</param>
        public PDFCompareResultObject(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuZhangHao, string myXiangMuMingCheng, DataGridView myCompareDataGridView)
        {
            m_DanJuBianHao = myDanJuBianHao;
            m_XiangMuBianHao = myXiangMuBianHao;
            m_XiangMuZhangHao = myXiangMuZhangHao;
            m_XiangMuMingCheng = myXiangMuMingCheng;
            // The chapter value goes third, between the project number and the project name.
            m_DanJuFolderName = LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao, myXiangMuZhangHao,myXiangMuMingCheng);
            m_CompareDataGridView = myCompareDataGridView;
        }

        /// <summary>
        /// 比较结果
        /// </summary>
        /// <param name="myDanJuFolderName">单据文件夹名称</param>
        /// <param name="myCompareDataGridView">比较结果表</param>
        public PDFCompareResultObject(string myDanJuFolderName,DataGridView myCompareDataGridView)
        {
            // This form skips LocalTaskListHelper and uses the folder name exactly as given; the
            // number and name fields keep their empty-string defaults.
            m_DanJuFolderName = myDanJuFolderName;
            m_CompareDataGridView = myCompareDataGridView;
        }


        /// <summary>
        /// CAD命令函数：转换PDF
        /// </summary>
        public void ToExecute()
        {
            // Open drawings are saved and closed first, before ConvertToPDF opens any drawing from
            // the grid.
            try
            {
                //保存并关闭所有图形文档
                AcadDocument.SaveAndCloseDocuments();

                //删除当前PDF比较结果基础文件夹
                LocalFilesDelete DeleteLocalFilesManager = new LocalFilesDelete(m_DanJuFolderName);
                // Both base folders are deleted and then recreated, so PDFs left from an earlier
                // run are not mixed with this run's output.
                DeleteLocalFilesManager.DeleteCurrentPdfCompareResultBaseFolder();
                DeleteLocalFilesManager.DeleteHistoryPdfCompareResultBaseFolder();

                //创建本地文件夹管理类对象
                LocalTaskListFolder newLocalTaskListFolder = new LocalTaskListFolder(m_DanJuFolderName);
                //创建文件夹
                newLocalTaskListFolder.CreateCurrentPdfCompareResultBaseFolder();
                newLocalTaskListFolder.CreateHistoryPdfCompareResultBaseFolder();

                //文件夹的绝对路径
                string currentPdfResultBaseFolderPath = newLocalTaskListFolder.GetCurrentPdfCompareResultBaseFolderPath();
                // The two paths are fetched once after creation and reused for every row:
                // current-side PDFs go under the first and history-side PDFs under the second.
                string historyPdfResultBaseFolderPath = newLocalTaskListFolder.GetHistoryPdfCompareResultBaseFolderPath();

                string dwgCurrentFileName = string.Empty;
                string dwgHistoryFileName = string.Empty;
                string dwgCurrentFilePath = string.Empty;
                string dwgHistoryFilePath = string.Empty;

                string dwgCurrentFileNameWithoutExtension = string.Empty;
                string dwgHistoryFileNameWithoutExtension = string.Empty;

                // Each row supplies one current DWG and one history DWG. A null Value in any of
                // the four cells throws NullReferenceException on ToString and aborts the
                // conversion for all later rows.
                foreach (DataGridViewRow row in m_CompareDataGridView.Rows)
                {
                    dwgCurrentFileName = row.Cells["DWGCurrentResultCompareFileName"].Value.ToString();
                    dwgCurrentFilePath = row.Cells["DWGCurrentResultCompareFilePath"].Value.ToString();
                    dwgHistoryFileName = row.Cells["DWGHistoryResultCompareFileName"].Value.ToString();
                    dwgHistoryFilePath = row.Cells["DWGHistoryResultCompareFilePath"].Value.ToString();

                    dwgCurrentFileNameWithoutExtension = string.IsNullOrEmpty(dwgCurrentFilePath) ? string.Empty : Path.GetFileNameWithoutExtension(dwgCurrentFilePath);
                    dwgHistoryFileNameWithoutExtension = string.IsNullOrEmpty(dwgHistoryFilePath) ? string.Empty : Path.GetFileNameWithoutExtension(dwgHistoryFilePath);

                    //将当前比较结果转换成PDF
                    ConvertToPDF(dwgCurrentFilePath, currentPdfResultBaseFolderPath);
                    //将历史比较结果转换成PDF
                    ConvertToPDF(dwgHistoryFilePath, historyPdfResultBaseFolderPath);
                }

            }
            catch (Exception ex)
            {
                // ex.ToString() keeps the inner type and stack trace in the new message, and
                // because ConvertToPDF also wraps its errors, the text can nest two levels deep.
                throw new Exception("图纸比较转换成PDF出错！\n" + ex.ToString());
            }
        }

        /// <summary>
        /// 转换成PDF
        /// </summary>
        /// <param name="dwgFilePath">图纸绝对路径</param>
        /// <param name="baseFolder">基础文件夹路径</param>
        private void ConvertToPDF(string dwgFilePath, string baseFolder)
        {
            try
            {
                // An empty or missing path fails File.Exists and is skipped without notice, so a
                // row that has only a current file still converts that side, and the history side
                // produces nothing.
                if (File.Exists(dwgFilePath) == true)
                {
                    //打开文档
                    Document doc = Application.DocumentManager.Open(dwgFilePath, false);
                    // The try/finally makes sure the document is saved and closed even when
                    // splitting throws, so a failed drawing is not left open when the exception
                    // travels up to ToExecute.
                    try
                    {
                        //分割转换
                        PDFCompareResultSplitHelper.ToFolder(doc, baseFolder);
                    }
                    finally
                    {
                        //保存并关闭文档
                        AcadDocument.SaveAndCloseDocument(doc);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("转换PDF出错：" + ex.ToString());
            }
        }

    }
}
