/*
 * Fetches history-version data and drawing files for a danJuNumber through a dynamically invoked
 * web service, and writes downloaded drawings into a local folder that already exists.
 * GetDataTableOfHistoryVersion calls the "HistoryVersion" service's "GetPreviousVersionSJ" method
 * and casts the reply to a DataTable. ConfirmHasHistoryVersion reduces that table to a yes or no.
 * Each of the two Save methods calls its own private download method against the "DownLoad"
 * service and writes the bytes of every returned row to the target folder under that row's file
 * name. All members are static and share no state.
 */
using System;
using System.IO;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using System.Data;
using ZwSoft.ZwCAD.EditorInput;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.WebServiceInvoke;
using CKB.DotNet.CSharpLib.FileHandler;
using DataTable = System.Data.DataTable;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.HistoryVersionFileManager
{
    /// <summary>
    /// Holds no fields, so every call goes back to the web service; calling
    /// ConfirmHasHistoryVersion and then GetDataTableOfHistoryVersion downloads the same table
    /// twice.
    /// </summary>
    public class HistoryVersionDatabaseHelper
    {
        /// <summary>
        /// 根据单据编号，获取卡片数据库中的历史版本信息
        /// </summary>
        /// <param name="danJuNumber">单据编号</param>
        /// <returns>历史版本数据</returns>
        public static DataTable GetDataTableOfHistoryVersion(string danJuNumber)
        {
            // Any exception, whether from the invocation or from the cast below, is shown in a
            // warning dialog and turned into a null return.
            try
            {
                //WebService服务名
                string WebServiceDataSetName = "HistoryVersion";

                //WebService方法名
                string WebServiceMethodName = "GetPreviousVersionSJ";

                // Starts as a zero-row table, so a null or empty number and a null service reply
                // both return an empty table rather than null.
                DataTable dt = new DataTable();

                // A null or empty number never reaches the service.
                if (string.IsNullOrEmpty(danJuNumber) == false)
                {
                    object[] WebServcieMethodParameterArray = new object[] { danJuNumber };

                    object returnObject = WebServcieDynamicInvoke.InvokeWebServiceMethord(WebServiceDataSetName, WebServiceMethodName, WebServcieMethodParameterArray);

                    if (returnObject != null)
                    {
                        // The cast expects a DataTable reply; any other type throws
                        // InvalidCastException, which the catch turns into a warning and a null
                        // result.
                        dt = (DataTable)returnObject;
                    }
                }

                return dt;
            }
            catch (Exception ex)
            {
                CKB.DotNet.ZwCAD.CSharpLib.MessageForm.WarningForm.Show("下载历史版本的文件出错!\n" + ex.ToString());
                // The error is not propagated, so callers must treat null as "fetch failed" and an
                // empty table as "nothing found or nothing asked".
                return null;
            }
        }

        /// <summary>
        /// 确认是否存在历史版本
        /// </summary>
        /// <param name="danJuNumber">卡片单据编号</param>
        /// <returns>确认结果</returns>
        public static bool ConfirmHasHistoryVersion(string danJuNumber)
        {
            bool result = false;

            // A null table (the fetch failed and a warning was already shown) and a table with
            // zero rows both count as having no history version.
            DataTable dtHistroyVersion = HistoryVersionDatabaseHelper.GetDataTableOfHistoryVersion(danJuNumber);
            if (dtHistroyVersion != null && dtHistroyVersion.Rows.Count != 0)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// 保存整图图纸到本地文件夹
        /// </summary>
        /// <param name="danJuBianHao">单据编号</param>
        /// <param name="saveFolderPath">保存文件夹路径</param>
        public static void SaveTheWholeDwgFilesInLocalFolder(string danJuBianHao,string saveFolderPath)
        {
            // If the folder does not exist the method returns without downloading or reporting
            // anything; it does not create the folder.
            if (Directory.Exists(saveFolderPath))
            {
                // The download wraps its errors in a new exception and rethrows, so a service
                // failure leaves this method as an exception, unlike GetDataTableOfHistoryVersion.
                object[][] returnObject2DArray = DownLoadTheWholeDwgFileList(danJuBianHao);

                if (returnObject2DArray != null && returnObject2DArray.Length != 0)
                {
                    for (int rowIndex = 0; rowIndex < returnObject2DArray.Length; rowIndex++)
                    {
                        // Each row is read by position: index 0 holds tuHao, index 1 the file name
                        // and index 2 the raw bytes. A null at index 0 or 1 throws
                        // NullReferenceException on ToString, and a row with fewer than three
                        // elements throws IndexOutOfRangeException.
                        string tuHao = returnObject2DArray[rowIndex][0].ToString();

                        string dwgFileName = returnObject2DArray[rowIndex][1].ToString();

                        // A null at index 2 casts to a null byte array without throwing, and that
                        // null is passed on to FileConvert.BytesToFile.
                        byte[] bytes = (byte[])returnObject2DArray[rowIndex][2] ;

                        // Rows are written in the order the service returns them, each into the
                        // same saveFolderPath.
                        FileConvert.BytesToFile(bytes, saveFolderPath, dwgFileName);
                    }
                }
            }
        }

        /// <summary>
        /// 下载整图图纸文件
        /// </summary>
        /// <param name="danJuBianHao">单据编号</param>
        /// <returns>返回整图图纸文件的二维数组</returns>
        private static Object[][] DownLoadTheWholeDwgFileList(string danJuBianHao)
        {
            try
            {
                // Stays null for a null or empty number, and the caller treats null the same as an
                // empty list.
                Object[][] returnObject2DArray = null;

                if (string.IsNullOrEmpty(danJuBianHao) == false)
                {
                    //WebService服务名
                    string WebServiceDataSetName = "DownLoad";

                    //WebService方法名
                    string WebServiceMethodName = "GetDWGFileList";

                    object returnObject = WebServcieDynamicInvoke.InvokeWebServiceMethord(WebServiceDataSetName, WebServiceMethodName, new object[] { danJuBianHao });

                    // A null reply casts to null; a reply that is not an object[][] throws and is
                    // rewrapped below.
                    returnObject2DArray = (Object[][])returnObject;
                }
                return returnObject2DArray;
            }
            catch (Exception ex)
            {
                // Only the inner message is kept, so the inner exception type and stack trace do
                // not reach the caller.
                throw new Exception("下载图纸文件出错：" + ex.Message);
            }
        }

        /// <summary>
        /// 保存分度图纸到本地文件夹
        /// </summary>
        /// <param name="danJuBianHao">单据编号</param>
        /// <param name="saveFolderPath">保存文件夹路径</param>
        public static void SaveTheSplitDwgFilesInLocalFolder(string danJuBianHao, string saveFolderPath)
        {
            // Follows the same flow and row layout as SaveTheWholeDwgFilesInLocalFolder; only the
            // list source differs.
            if (Directory.Exists(saveFolderPath))
            {
                object[][] returnObject2DArray = DownLoadTheSplitDwgFileList(danJuBianHao);

                if (returnObject2DArray != null && returnObject2DArray.Length != 0)
                {
                    for (int rowIndex = 0; rowIndex < returnObject2DArray.Length; rowIndex++)
                    {
                        string tuHao = returnObject2DArray[rowIndex][0].ToString();

                        string dwgFileName = returnObject2DArray[rowIndex][1].ToString();

                        byte[] bytes = (byte[])returnObject2DArray[rowIndex][2];

                        FileConvert.BytesToFile(bytes, saveFolderPath, dwgFileName);
                    }
                }
            }
        }

        /// <summary>
        /// 下载分度图纸文件
        /// </summary>
        /// <param name="danJuBianHao">单据编号</param>
        /// <returns>返回分度图纸文件的二维数组</returns>
        private static Object[][] DownLoadTheSplitDwgFileList(string danJuBianHao)
        {
            try
            {
                Object[][] returnObject2DArray = null;

                if (string.IsNullOrEmpty(danJuBianHao) == false)
                {
                    //WebService服务名
                    string WebServiceDataSetName = "DownLoad";

                    //WebService方法名
                    string WebServiceMethodName = "GetDWGSplitFileList";

                    // Same service as the whole-drawing download, but this calls the
                    // "GetDWGSplitFileList" method.
                    object returnObject = WebServcieDynamicInvoke.InvokeWebServiceMethord(WebServiceDataSetName, WebServiceMethodName, new object[] { danJuBianHao });

                    returnObject2DArray = (Object[][])returnObject;
                }
                return returnObject2DArray;
            }
            catch (Exception ex)
            {
                throw new Exception("下载图纸文件出错：" + ex.Message);
            }
        }

    }
}
