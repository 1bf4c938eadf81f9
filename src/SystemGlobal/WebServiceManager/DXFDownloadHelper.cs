/*
 * Downloads the modified DXF files for a document number from the DownLoad web service and writes
 * them into a local folder. The service result is treated as rows of server path, save name and
 * file bytes. Each row whose save name resolves inside the folder is written through
 * FileConvert.BytesToFile. Errors are shown in a warning window rather than thrown.
 */
using System;


using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.WebServiceInvoke;

using CKB.DotNet.ZwCAD.CSharpLib;
using CKB.DotNet.CSharpLib.FileHandler;


namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.WebServiceManager
{
    public class DXFDownloadHelper
    {
        /// <summary>
        /// 根据单据编码　下载变更设计要反馈的修改后的DXF文件 
        /// </summary>
        /// <param name="danJuBianHao"></param>
        /// <param name="saveFolderPath"></param>
        public static void GetModifiedDesignDxfFile(string danJuBianHao,string saveFolderPath)
        {
            try
            {
                //下载DXF
                string myWEBServiceName="DownLoad";
                string myMethordName = "GetModifiedDesignDxfFile";
                object[] myPara = new object[] { danJuBianHao };

                object myResult = WebServcieDynamicInvoke.InvokeWebServiceMethord(myWEBServiceName, myMethordName, myPara);

                object[][] myDownLoadFileObject = null;
                if (myResult != null)
                {
                    // A result of any other shape makes this cast throw, and the exception lands
                    // in the warning handler.
                    myDownLoadFileObject = (object[][])myResult;
                }

                //保存DXF文件
                if (System.IO.Directory.Exists(saveFolderPath))
                {
                    if ((myDownLoadFileObject != null) && (myDownLoadFileObject.Length > 0))
                    {
                        for (int i = 0; i < myDownLoadFileObject.Length; ++i)
                        {
                            string fileServerPath = myDownLoadFileObject[i][0].ToString();
                            string fileSaveName = myDownLoadFileObject[i][1].ToString();
                            byte[] fileBytesContent = (byte[])myDownLoadFileObject[i][2];

                            // Names such as "..\a.dxf" or absolute paths resolve outside the
                            // folder and are skipped.
                            if (!IsInsideFolder(saveFolderPath, fileSaveName))
                            {
                                continue;
                            }

                            //写入本地文件
                            FileConvert.BytesToFile(fileBytesContent, saveFolderPath, fileSaveName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CKB.DotNet.ZwCAD.CSharpLib.MessageForm.WarningForm.Show("获取变更设计DXF文件出错!\n"+ex.ToString());
            }
        }

        private static bool IsInsideFolder(string folderPath, string fileName)
        {
            string baseFull = System.IO.Path.GetFullPath(folderPath);
            string separator = System.IO.Path.DirectorySeparatorChar.ToString();
            // The trailing separator stops a sibling such as C:\out2 from matching the base C:\out
            // by prefix.
            if (!baseFull.EndsWith(separator))
            {
                baseFull += separator;
            }
            string fileFull = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseFull, fileName));
            // The comparison ignores case, as Windows file names do.
            return fileFull.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

    }
}
