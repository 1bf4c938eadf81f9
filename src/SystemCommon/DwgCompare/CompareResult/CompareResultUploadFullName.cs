/*
 * Packages PDF comparison results from a grid into a DwgCompare DataTable and uploads it through a
 * dynamically invoked web service. CompareResultPDFDataSet builds one row per grid row from the
 * PDF name and path cells, both files' bytes, the form number, both versions and the user id.
 * CompareResultPDFUpload sends the table to WebServiceUpload behind a marquee ProgressForm.
 * CompareResultPDFUploadDesign sends it to WebServicePM, either directly or behind such a form.
 * The table is built or taken on the calling thread before any dialog opens.
 */
using System.Data;
using System;
using System.Windows.Forms;

using CKB.DotNet.CSharpLib.FileHandler;
using CKB.DotNet.ZwCAD.CSharpLib.MessageForm;


using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.WebServiceInvoke;
using CKB.CSharpLib.ProgressHandler;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using System.ComponentModel;
using DataTable = System.Data.DataTable;
namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareResult
{
    /// <summary>
    /// Both methods build the same table; GenerateDataSet only wraps it in a new DataSet.
    /// </summary>
    public class CompareResultPDFDataSet
    {
        public static System.Data.DataSet GenerateDataSet(int userId, string danJuBianHao, string currentVesion, string historyVersion, DataGridView dgvDwgCompare)
        {
            try
            {
                DataSet ds = new DataSet();
                DataTable dt = new DataTable("DwgCompare");

                // Column order matters because Rows.Add below fills values by position; a new
                // column needs its value inserted at the same place in that call.
                dt.Columns.Add("DJ_NO", typeof(string));
                dt.Columns.Add("CURRENT_VERSION", typeof(string));
                dt.Columns.Add("OLD_VERSION", typeof(string));
                dt.Columns.Add("CURRENT_FILE_NAME", typeof(string));
                dt.Columns.Add("OLD_FILE_NAME", typeof(string));
                dt.Columns.Add("FILE_TYPE", typeof(Int32));
                dt.Columns.Add("CURRENT_CONTENT", typeof(byte[]));
                dt.Columns.Add("OLD_CONTENT", typeof(byte[]));
                dt.Columns.Add("USER_ID", typeof(Int32));

                foreach (DataGridViewRow item in dgvDwgCompare.Rows)
                {
                    // These are the PDF cells, suffixed PDF, not the DWG compare cells used by
                    // CompareResultDwg and CompareResultPDF; every row needs non-null values in
                    // them.
                    String 当前文件名 = item.Cells["CurrentCompareFileNamePDF"].Value.ToString();
                    String 历史文件名 = item.Cells["HistoryCompareFileNamePDF"].Value.ToString();

                    String 当前文件完整路径 = item.Cells["CurrentCompareFilePathPDF"].Value.ToString();
                    String 历史文件完整路径 = item.Cells["HistoryCompareFilePathPDF"].Value.ToString();
                    // Both files are read fully into memory for every row, so the finished table
                    // holds all PDF bytes at once before anything is sent.
                    Byte[] 当前文件内容 = FileConvert.File2Bytes(当前文件完整路径);
                    Byte[] 历史文件内容 = FileConvert.File2Bytes(历史文件完整路径);
                    // Convert.ToInt32 turns a null cell into 0 and throws FormatException for
                    // non-numeric text, which is then wrapped by the catch below.
                    int fileType = Convert.ToInt32(item.Cells["CompareType"].Value);

                    // danJuBianHao, the two versions and userId are repeated unchanged on every
                    // row; only the names, FILE_TYPE and the two byte arrays vary per row.
                    dt.Rows.Add(danJuBianHao, currentVesion, historyVersion, 当前文件名, 历史文件名, fileType, 当前文件内容, 历史文件内容, userId);
                }
                ds.Tables.Add(dt);
                return ds;
            }
            catch (System.Exception ex)
            {
                // Only ex.Message is kept, so the inner stack trace is not part of this exception.
                throw new Exception("生成比较结果表出错:" + ex.Message);
            }

        }

        /// <summary>
        /// Builds the same table as GenerateDataSet but returns it alone; this is the form both
        /// upload classes send.
        /// </summary>
        public static System.Data.DataTable GenerateDataTable(int userId, string danJuBianHao, string currentVesion, string historyVersion, DataGridView dgvDwgCompare)
        {
            try
            {

                DataTable dt = new DataTable("DwgCompare");

                dt.Columns.Add("DJ_NO", typeof(string));
                dt.Columns.Add("CURRENT_VERSION", typeof(string));
                dt.Columns.Add("OLD_VERSION", typeof(string));
                dt.Columns.Add("CURRENT_FILE_NAME", typeof(string));
                dt.Columns.Add("OLD_FILE_NAME", typeof(string));
                dt.Columns.Add("FILE_TYPE", typeof(Int32));
                dt.Columns.Add("CURRENT_CONTENT", typeof(byte[]));
                dt.Columns.Add("OLD_CONTENT", typeof(byte[]));
                dt.Columns.Add("USER_ID", typeof(Int32));

                foreach (DataGridViewRow item in dgvDwgCompare.Rows)
                {
                    String 当前文件名 = item.Cells["CurrentCompareFileNamePDF"].Value.ToString();
                    String 历史文件名 = item.Cells["HistoryCompareFileNamePDF"].Value.ToString();

                    String 当前文件完整路径 = item.Cells["CurrentCompareFilePathPDF"].Value.ToString();
                    String 历史文件完整路径 = item.Cells["HistoryCompareFilePathPDF"].Value.ToString();
                    Byte[] 当前文件内容 = FileConvert.File2Bytes(当前文件完整路径);
                    Byte[] 历史文件内容 = FileConvert.File2Bytes(历史文件完整路径);
                    int fileType = Convert.ToInt32(item.Cells["CompareType"].Value);
                    dt.Rows.Add(danJuBianHao, currentVesion, historyVersion, 当前文件名, 历史文件名, fileType, 当前文件内容, 历史文件内容, userId);
                }
                return dt;
            }
            catch (System.Exception ex)
            {
                throw new Exception("生成比较结果表出错:" + ex.Message);
            }

        }
    }
    /// <summary>
    /// Grid-based uploader to the WebServiceUpload service; all of its inputs are fixed at
    /// construction.
    /// </summary>
    public class CompareResultPDFUpload
    {
        private int m_UserId;
        private string m_DanJuBianHao;
        private string m_CurrentVersion;
        private string m_HistoryVersion;
        private DataGridView m_CompareDataGridView;

        public CompareResultPDFUpload(int myUserId, string myDanJuBianHao, string myCurrentVersion, string myHistoryVersion, DataGridView myCompareDataGridView)
        {
            m_UserId = myUserId;
            m_DanJuBianHao = myDanJuBianHao;
            m_CurrentVersion = myCurrentVersion;
            m_HistoryVersion = myHistoryVersion;
            m_CompareDataGridView = myCompareDataGridView;
        }

        public void StartUploadCompareBackGroundWithProgressForm()
        {
            try
            {
                using (ProgressForm progressForm = new ProgressForm())
                {
                    progressForm.DoWork += new ProgressForm.DoWorkEventHandler(formUploadCompare_DoWork);
                    progressForm.ProgressBar.Style = ProgressBarStyle.Marquee;
                    // The table, including all file bytes, is built before the dialog is shown, so
                    // a file-read error reaches this method's catch and not the progress form.
                    DataTable dtUpload = CompareResultPDFDataSet.GenerateDataTable(m_UserId, m_DanJuBianHao, m_CurrentVersion, m_HistoryVersion, m_CompareDataGridView);
                    progressForm.Argument = dtUpload;
                    DialogResult dlgResult = ZwSoft.ZwCAD.ApplicationServices.Application.ShowModalDialog(IntPtr.Zero, progressForm, false);
                    // Only Cancel, Abort and OK produce a message; any other dialog result ends
                    // without one.
                    if (dlgResult == DialogResult.Cancel)
                    {
                        InformationForm.Show("比较结果上传取消！");
                    }
                    else if (dlgResult == DialogResult.Abort)
                    {
                        // The error text is taken from the form's Result.Error on this branch
                        // only.
                        ErrorForm.Show("比较结果上传出错！\n" + progressForm.Result.Error.ToString());
                    }
                    else if (dlgResult == DialogResult.OK)
                    {
                        InformationForm.Show("比较结果上传完成！");
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Rethrown with the full inner text and no added prefix.
                throw new Exception(ex.ToString());
            }
        }
        /// <summary>
        /// Runs inside the ProgressForm's worker. Exceptions are rethrown so the form can report
        /// them; a service that answers false counts as a failure.
        /// </summary>
        private void formUploadCompare_DoWork(ProgressForm sender, DoWorkEventArgs e)
        {
            try
            {
                DataTable dtUpload = new DataTable();
                // A null argument sends nothing and ends the work without an error.
                if (e.Argument != null)
                {
                    dtUpload = (DataTable)e.Argument;
                    // A reply that is not a boxed bool, including null, makes the cast throw.
                    object upload = WebServcieDynamicInvoke.InvokeWebServiceMethord("WebServiceUpload", "UploadFileVersionData", new object[] { dtUpload });
                    if (!(bool)upload)
                    {
                        throw new Exception("服务器拒绝了比较结果！");
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw new Exception(ex.ToString());
            }
        }

    }
    public class CompareResultPDFUploadDesign
    {
        private int m_UserId;
        private string m_DanJuBianHao;
        private string m_CurrentVersion;
        private string m_HistoryVersion;
        private DataGridView m_CompareDataGridView;
        /// <summary>
        /// Set only by the DataTable overload; when it is null, each upload builds a fresh table
        /// from the grid instead.
        /// </summary>
        private DataTable m_CompareDataTable;
        /// <summary>
        /// Grid overload: m_CompareDataTable stays null, so every upload call regenerates the table
        /// and rereads the PDF files.
        /// </summary>
        public CompareResultPDFUploadDesign(int myUserId, string myDanJuBianHao, string myCurrentVersion, string myHistoryVersion, DataGridView myCompareDataGridView)
        {
            m_UserId = myUserId;
            m_DanJuBianHao = myDanJuBianHao;
            m_CurrentVersion = myCurrentVersion;
            m_HistoryVersion = myHistoryVersion;
            m_CompareDataGridView = myCompareDataGridView;
        }
        /// <summary>
        /// This overload stores only the DataTable, which the upload methods then send as it is.
        /// </summary>
        public CompareResultPDFUploadDesign(int myUserId, string myDanJuBianHao, string myCurrentVersion, string myHistoryVersion, DataTable myCompareDataTable)
        {
            m_UserId = myUserId;
            m_DanJuBianHao = myDanJuBianHao;
            m_CurrentVersion = myCurrentVersion;
            m_HistoryVersion = myHistoryVersion;
            m_CompareDataTable = myCompareDataTable;
        }

        /// <summary>
        /// Synchronous upload on the calling thread with no progress form. Unlike the form path, a
        /// false reply is returned rather than thrown, so the caller must check it.
        /// </summary>
        public bool StartUpload()
        {
            try
            {
                // Same service method name as CompareResultPDFUpload, but on WebServicePM. If the
                // DataTable overload was given null, the ?? falls back to the grid, which is also
                // null there, and table generation throws.
                object upload = WebServcieDynamicInvoke.InvokeWebServiceMethord("WebServicePM", "UploadFileVersionData", new object[] { m_CompareDataTable ?? CompareResultPDFDataSet.GenerateDataTable(m_UserId, m_DanJuBianHao, m_CurrentVersion, m_HistoryVersion, m_CompareDataGridView) });
                bool flag = (bool)upload;
                return flag;
            }
            catch (System.Exception ex)
            {
                throw new Exception("比较结果上传出错：" + ex.ToString());
            }
        }
        public void StartUploadCompareBackGroundWithProgressForm()
        {
            try
            {
                using (ProgressForm progressForm = new ProgressForm())
                {
                    progressForm.DoWork += new ProgressForm.DoWorkEventHandler(formUploadCompare_DoWork);
                    progressForm.ProgressBar.Style = ProgressBarStyle.Marquee;
                    // Same fallback as StartUpload: the stored table if there is one, otherwise
                    // one built from the grid now, before the dialog opens.
                    DataTable dtUpload = m_CompareDataTable ?? CompareResultPDFDataSet.GenerateDataTable(m_UserId, m_DanJuBianHao, m_CurrentVersion, m_HistoryVersion, m_CompareDataGridView);
                    progressForm.Argument = dtUpload;
                    DialogResult dlgResult = ZwSoft.ZwCAD.ApplicationServices.Application.ShowModalDialog(IntPtr.Zero, progressForm, false);
                    if (dlgResult == DialogResult.Cancel)
                    {
                        InformationForm.Show("比较结果上传取消！");
                    }
                    else if (dlgResult == DialogResult.Abort)
                    {
                        ErrorForm.Show("比较结果上传出错！\n" + progressForm.Result.Error.ToString());
                    }
                    else if (dlgResult == DialogResult.OK)
                    {
                        InformationForm.Show("比较结果上传完成！");
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw new Exception(ex.ToString());
            }
        }
        /// <summary>
        /// Same steps as CompareResultPDFUpload's worker but against WebServicePM. A null argument
        /// uploads nothing, and a false or non-bool reply throws.
        /// </summary>
        private void formUploadCompare_DoWork(ProgressForm sender, DoWorkEventArgs e)
        {
            try
            {
                DataTable dtUpload = new DataTable();
                if (e.Argument != null)
                {
                    dtUpload = (DataTable)e.Argument;
                    object upload = WebServcieDynamicInvoke.InvokeWebServiceMethord("WebServicePM", "UploadFileVersionData", new object[] { dtUpload });
                    if (!(bool)upload)
                    {
                        throw new Exception("服务器拒绝了比较结果！");
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw new Exception(ex.ToString());
            }
        }

    }

}
