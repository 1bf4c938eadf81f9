/*
 * Uploads compare results to the server behind a modal progress window. The constructor stores the
 * user id, danJuBianHao, the two version strings and the grid.
 * StartUploadCompareBackGroundWithProgressForm builds the upload table with
 * PDFCompareResultUploadHelper.GenerateDataTable, hands it to a ProgressForm as its Argument and
 * shows the form modally. formUploadCompare_DoWork, registered as that form's DoWork handler,
 * sends the table to the "WebServiceUpload" service's "UploadFileVersionData" method. The dialog
 * result Cancel, Abort or OK decides which message the user sees.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using CKB.CSharpLib.ProgressHandler;
using CKB.DotNet.ZwCAD.CSharpLib;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.WebServiceInvoke;

using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.EditorInput;
using Application = ZwSoft.ZwCAD.ApplicationServices.Application;
using DataTable = System.Data.DataTable;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.PDFCompareResult
{
    public class PDFCompareResultUploadObject
    {

        private int m_UserId ;
        private string m_DanJuBianHao;
        private string m_CurrentVersion;
        private string m_HistoryVersion;
        /// <summary>
        /// The grid must carry the PDF name, PDF path and CompareType columns that
        /// GenerateDataTable reads.
        /// </summary>
        private DataGridView m_CompareDataGridView;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="myUserId">用户Id</param>
        /// <param name="myDanJuBianHao">单据编号</param>
        /// <param name="myCurrentVersion">当前版本表名称</param>
        /// <param name="myHistoryVersion">历史版本表名称</param>
        /// <param name="myCompareDataGridView">比较结果数据表</param>
        public PDFCompareResultUploadObject(int myUserId, string myDanJuBianHao, string myCurrentVersion, string myHistoryVersion, DataGridView myCompareDataGridView)
        {
            m_UserId = myUserId;
            m_DanJuBianHao = myDanJuBianHao;
            m_CurrentVersion = myCurrentVersion;
            m_HistoryVersion = myHistoryVersion;
            m_CompareDataGridView = myCompareDataGridView;
        }

        /// <summary>
        /// 后台打印，显示进度条，运行WebService上传比较结果
        /// </summary>
        public void StartUploadCompareBackGroundWithProgressForm()
        {
            try
            {
                //初始化进度窗口
                using (CKB.CSharpLib.ProgressHandler.ProgressForm formUploadCompare = new CKB.CSharpLib.ProgressHandler.ProgressForm())
                {
                    //添加DoWork事件
                    formUploadCompare.DoWork += new ProgressForm.DoWorkEventHandler(formUploadCompare_DoWork);

                    //设置进度条样式
                    formUploadCompare.ProgressBar.Style = ProgressBarStyle.Marquee;

                    // 添加数据类型
                    DataTable dtCompareResult = PDFCompareResultUploadHelper.GenerateDataTable(m_UserId, m_DanJuBianHao, m_CurrentVersion, m_HistoryVersion, m_CompareDataGridView);
                    // The table, including every PDF's bytes, is built before the window is shown,
                    // so a file read error throws here and no dialog appears.
                    formUploadCompare.Argument = dtCompareResult;

                    //调用进度窗口
                    DialogResult resultdialog = Application.ShowModalDialog(IntPtr.Zero, formUploadCompare, false);

                    //判断进度窗口的运行结果
                    if (resultdialog == DialogResult.Cancel)
                    {
                        //取消操作
                        CKB.DotNet.ZwCAD.CSharpLib.MessageForm.InformationForm.Show("比较结果上传取消！");
                    }
                    else if (resultdialog == DialogResult.Abort)
                    {
                        //操作失败
                        CKB.DotNet.ZwCAD.CSharpLib.MessageForm.ErrorForm.Show("比较结果上传出错！\n" + formUploadCompare.Result.Error.ToString());
                    }
                    else if (resultdialog == DialogResult.OK)
                    {
                        //成功
                        CKB.DotNet.ZwCAD.CSharpLib.MessageForm.InformationForm.Show("比较结果上传完成！");
                    }
                }

            }
            catch (Exception ex)
            {
                // Rewrapping with ex.ToString() puts the inner type and stack trace into the new
                // message.
                throw new Exception(ex.ToString());
            }
        }

        /// <summary>
        /// 后台运行WebService运行上传比较结果
        /// </summary>
        /// <param name="sender">进度条窗体</param>
        /// <param name="e">事件参数</param>
        void formUploadCompare_DoWork(ProgressForm sender, DoWorkEventArgs e)
        {
            try
            {
                //上传报表调用的WebService的数据集
                DataTable dtCompareResult = new DataTable();

                //上传比较结果
                if (e.Argument != null)
                {
                    // Casts the Argument back to the table set before the dialog opened; a null
                    // Argument skips the upload and the handler ends without an error.
                    dtCompareResult = (DataTable)e.Argument;

                    //WebService服务名
                    string WebServiceDataSetName = "WebServiceUpload";

                    //WebService方法名
                    string WebServiceMethodName = "UploadFileVersionData";

                    // The reply is unboxed as a bool: false raises the rejection error, null
                    // throws NullReferenceException and any other type throws
                    // InvalidCastException, and all of these are rewrapped below.
                    object returnObject = WebServcieDynamicInvoke.InvokeWebServiceMethord(WebServiceDataSetName, WebServiceMethodName, new object[] { dtCompareResult });

                    //服务器拒绝上传
                    if (!(bool)returnObject)
                    {
                        throw new Exception("服务器拒绝了比较结果！");
                    }
                }

            }
            catch (Exception ex)
            {
                // Rethrows out of the handler with the full text of the inner exception in the
                // message.
                throw new Exception(ex.ToString());
            }

            
        }

    }
}
