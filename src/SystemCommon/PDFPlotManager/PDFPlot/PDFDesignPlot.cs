/*
 * Plots a list of DWG design files to PDF under a task folder. The constructors either build the
 * folder name with LocalTaskListHelper or take it ready-made. ToPlot then works in a fixed order.
 * It resolves the PDF split base folder and saves and closes the open documents. It deletes the
 * previous results and recreates the folder. Finally it opens each listed file that exists, hands
 * it to PDFDocumentPlot, and saves and closes it again. Any failure is rethrown as a new Exception
 * that carries only the original message text.
 */
using System;
using System.Collections.Generic;

using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;

using CKB.DotNet.CSharpLib.DirectoryHandler;
using CKB.DotNet.ZwCAD.CSharpLib.CadDocument;

using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PDFPlotManager.PDFPlot
{
    /// <summary>
    /// PDFDesignPlot
    /// </summary>
    public class PDFDesignPlot
    {
        /// <summary>
        /// 单据编号
        /// </summary>
        private string m_DanJuBianHao = string.Empty;

        /// <summary>
        /// 项目编号
        /// </summary>
        private string m_XiangMuBianHao = string.Empty;

        /// <summary>
        /// 项目名称
        /// </summary>
        private string m_XiangMuMingCheng = string.Empty;

        /// <summary>
        /// 项目账号
        /// </summary>
        private string m_XiangMuZhangHao = string.Empty;

        /// <summary>
        /// 单据文件夹
        /// </summary>
        private string m_DanJuFolderName = string.Empty;

        /// <summary>
        /// 设计文件路径列表
        /// </summary>
        private List<string> m_DesignFilePathList = new List<string>();

        /// <summary>
        /// 初始化一个PDFDesignPlot对象
        /// </summary>
        /// <param name="myDanJuBianHao">单据编号</param>
        /// <param name="myXiangMuBianHao">项目编号</param>
        /// <param name="myXiangMuZhangHao">项目账号</param>
        /// <param name="myXiangMuMingCheng">项目名称</param>
        /// /// <param name="myDesignFilePathList">设计文件列表</param>
        public PDFDesignPlot(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuZhangHao, string myXiangMuMingCheng, List<string> myDesignFilePathList)
        {
            // Four-value overload: the account number takes part in the task folder name, unlike
            // the three-value overload below.
            m_DanJuBianHao = myDanJuBianHao;
            m_XiangMuBianHao = myXiangMuBianHao;
            m_XiangMuZhangHao = myXiangMuZhangHao;
            m_XiangMuMingCheng = myXiangMuMingCheng;
            m_DanJuFolderName = LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao, myXiangMuZhangHao, myXiangMuMingCheng);
            // The caller's list is kept by reference, not copied, so changes the caller makes
            // before ToPlot change which files are plotted.
            m_DesignFilePathList = myDesignFilePathList;
        }

        /// <summary>
        /// 初始化一个PDFDesignPlot对象
        /// </summary>
        /// <param name="myDanJuBianHao">单据编号</param>
        /// <param name="myXiangMuBianHao">项目编号</param>
        /// <param name="myXiangMuMingCheng">项目名称</param>
        /// /// <param name="myDesignFilePathList">设计文件列表</param>
        public PDFDesignPlot(string myDanJuBianHao, string myXiangMuBianHao,string myXiangMuMingCheng, List<string> myDesignFilePathList)
        {
            // Three-value overload: m_XiangMuZhangHao stays string.Empty and the three-argument
            // CreateTaskFolderName builds the folder name.
            m_DanJuBianHao = myDanJuBianHao;
            m_XiangMuBianHao = myXiangMuBianHao;
            m_XiangMuMingCheng = myXiangMuMingCheng;
            m_DanJuFolderName = LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao, myXiangMuMingCheng);
            m_DesignFilePathList = myDesignFilePathList;
        }

        /// <summary>
        /// 初始化一个PDFDesignPlot对象
        /// </summary>
        /// <param name="myDanJuFolderName">单据文件名称</param>
        /// /// <param name="myDesignFilePathList">设计文件列表</param>
        public PDFDesignPlot(string myDanJuFolderName, List<string> myDesignFilePathList)
        {
            // The folder name is used as given; the number, name and account fields keep their
            // string.Empty defaults.
            m_DanJuFolderName = myDanJuFolderName;
            m_DesignFilePathList = myDesignFilePathList;
        }

        /// <summary>
        /// 明细打印通过模型空间
        /// </summary>
        public void ToPlot()
        {
            // The split folder is deleted and then recreated before any file is plotted, so PDFs
            // from an earlier run of the same task do not remain beside the new ones.
            try
            {
                //初始化文件夹
                LocalTaskListFolder myLocalTaskListFolder = new LocalTaskListFolder(this.m_DanJuFolderName);

                //PDF分割区域文件路径
                string pdfSplitBaseFolderPath = myLocalTaskListFolder.GetPdfSplitBaseFolderPath();

                //关闭所有已经打开并正在执行的图纸文档
                this.CloseAllDocumentsAtWorking();

                //删除前一次打印设置并重新创建文件夹
                this.DeletePreviousSplitResult(pdfSplitBaseFolderPath);

                //建立PDF文件夹
                myLocalTaskListFolder.CreatePdfSplitBaseFolder();

                //遍历设计文件列表
                foreach (string dwgFilePath in this.m_DesignFilePathList)
                {
                    // Paths that do not exist are skipped without any error; a null list throws in
                    // the foreach and is rewrapped by the catch below.
                    if (System.IO.File.Exists(dwgFilePath))
                    {
                        //打开DWG文件
                        Document designDoc = Application.DocumentManager.Open(dwgFilePath, false);
                        // The finally saves and closes the document even when plotting one of its
                        // frames throws; that exception then leaves the loop, so later files in
                        // the list are not plotted.
                        try
                        {
                            //打印设计文档
                            PDFDocumentPlot designDocument = new PDFDocumentPlot(designDoc);
                            designDocument.ToPlot(pdfSplitBaseFolderPath);
                        }
                        finally
                        {
                            //保存并关闭DWG文档
                            AcadDocument.SaveAndCloseDocument(designDoc);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is carried over, so the inner stack trace and exception type are
                // not kept.
                throw new Exception("在打印文档过程中出错：" + ex.Message);
            }

        }

        /// <summary>
        /// 关闭当前正在执行的图纸文档
        /// </summary>
        private void CloseAllDocumentsAtWorking()
        {
            try
            {
                // Saves and closes every document that is currently open, through the AcadDocument
                // helper.
                AcadDocument.SaveAndCloseDocuments();
            }
            catch (Exception ex)
            {
                throw new Exception("关闭当前正在工作的文档出错：" + ex.Message);
            }
        }

        /// <summary>
        /// 删除前一次打印设置并建立新的文件夹
        /// </summary>
        private void DeletePreviousSplitResult(string dwgSplitBaseFolderPath)
        {
            try
            {
                // Removes the whole split base folder; ToPlot recreates it with
                // CreatePdfSplitBaseFolder right after this call.
                DirectoryHelper.DeleteDirectory(dwgSplitBaseFolderPath);
            }
            catch (Exception ex)
            {
                throw new Exception("删除前一次分割成果出错：" + ex.Message);
            }
        }
    }
}
