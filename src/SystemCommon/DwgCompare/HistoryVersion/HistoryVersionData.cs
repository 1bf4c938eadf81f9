/*
 * Fetches history-version and drawing-file data for a document number from a web service, and
 * writes the returned drawing files into a local folder. Every remote call goes through
 * WebServcieDynamicInvoke.InvokeWebServiceMethord with a service name, a method name and the
 * number as its only argument, and the result is cast to the type the caller expects. The two Save
 * methods call the matching DownLoad method and write each returned row as a file, but only after
 * IsPathInsideFolder confirms that the name resolves under the target folder. Fetch failures are
 * rethrown as a new Exception whose message is a fixed prefix plus the original message.
 */
using System;
using System.Data;
using System.IO;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.WebServiceInvoke;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.HistoryVersion
{
    public class HistoryVersionData
    {
        /// <summary>
        /// A null or empty number returns an empty DataTable without any remote call. Otherwise the
        /// method returns the result of HistoryVersion.GetPreviousVersionSJ cast to DataTable,
        /// which is null if the service returns null. A result of another type makes the cast
        /// throw, and that error is rethrown with the prefixed message.
        /// </summary>
        public static DataTable GetDataTableOfHistoryVersion(string danJuNumber)
        {
            try
            {
                DataTable dwgHistoryVersionDataTable = new DataTable();

                if (!string.IsNullOrEmpty(danJuNumber))
                {
                    object objHistoricalVersion = WebServcieDynamicInvoke.InvokeWebServiceMethord("HistoryVersion", "GetPreviousVersionSJ", new object[] { danJuNumber });
                    dwgHistoryVersionDataTable = (DataTable)objHistoricalVersion;
                }

                return dwgHistoryVersionDataTable;
            }
            catch (Exception ex)
            {
                throw new Exception("获取历史版本出错：" + ex.Message);
            }
        }

        /// <summary>
        /// The result is true only when the fetched table is non-null and has at least one row, so
        /// an empty number gives an empty table and false. Exceptions from the fetch are not caught
        /// here.
        /// </summary>
        public static bool ConfirmHasHistoryVersion(string danJuNumber)
        {
            bool hasHistory;
            hasHistory = false;

            DataTable dataTable;
            dataTable = GetDataTableOfHistoryVersion(danJuNumber);

            if (dataTable != null && dataTable.Rows.Count != 0)
            {
                hasHistory = true;
            }

            return hasHistory;
        }

        /// <summary>
        /// The Save methods read each returned row as an id at [0], a file name at [1] and the file
        /// bytes at [2]. A null or empty number gives null rather than an empty array, and callers
        /// must check for that.
        /// </summary>
        public static object[][] DownLoadTheWholeDwgFileList(string danJuBianHao)
        {
            try
            {
                object[][] wholeDwgFilesArray = null;
                if (!string.IsNullOrEmpty(danJuBianHao))
                {
                    object obj = WebServcieDynamicInvoke.InvokeWebServiceMethord("DownLoad", "GetDWGFileList", new object[] { danJuBianHao });
                    wholeDwgFilesArray = (object[][])obj;
                }
                return wholeDwgFilesArray;
            }
            catch (Exception ex)
            {
                throw new Exception("下载整图图纸文件出错：" + ex.Message);
            }
        }

        /// <summary>
        /// Works like the whole-file list but calls DownLoad.GetDWGSplitFileList, and it also
        /// returns null for a null or empty number.
        /// </summary>
        public static object[][] DownLoadTheSplitDwgFileList(string danJuBianHao)
        {
            try
            {
                object[][] splitDwgFilesArray = null;
                if (!string.IsNullOrEmpty(danJuBianHao))
                {
                    object obj = WebServcieDynamicInvoke.InvokeWebServiceMethord("DownLoad", "GetDWGSplitFileList", new object[] { danJuBianHao });
                    splitDwgFilesArray = (object[][])obj;
                }
                return splitDwgFilesArray;
            }
            catch (Exception ex)
            {
                throw new Exception("下载分度图纸文件出错：" + ex.Message);
            }
        }

        /// <summary>
        /// If the folder does not exist, the method does nothing and makes no remote call. There is
        /// no try/catch here, so a row with fewer than three elements, or one whose third element
        /// is not a byte[], throws out of the loop after the earlier rows' files have already been
        /// written.
        /// </summary>
        public static void SaveTheWholeDwgFilesInLocalFolder(string danJuBianHao, string saveFolderPath)
        {
            if (Directory.Exists(saveFolderPath))
            {
                object[][] wholeDwgFilesArray = DownLoadTheWholeDwgFileList(danJuBianHao);

                if (wholeDwgFilesArray != null && wholeDwgFilesArray.Length != 0)
                {
                    for (int i = 0; i < wholeDwgFilesArray.Length; i++)
                    {
                        string fileId = wholeDwgFilesArray[i][0].ToString();
                        string fileName = wholeDwgFilesArray[i][1].ToString();
                        byte[] fileBytes = (byte[])wholeDwgFilesArray[i][2];

                        // A row whose name would land outside the folder is skipped silently and
                        // not reported.
                        if (!IsPathInsideFolder(saveFolderPath, fileName))
                        {
                            continue;
                        }

                        CKB.DotNet.CSharpLib.FileHandler.FileConvert.BytesToFile(fileBytes, saveFolderPath, fileName);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors SaveTheWholeDwgFilesInLocalFolder over the split-file list. A missing folder
        /// again means nothing is done, and the same rule decides which rows are skipped.
        /// </summary>
        public static void SaveTheSplitDwgFilesInLocalFolder(string danJuBianHao, string saveFolderPath)
        {
            if (Directory.Exists(saveFolderPath))
            {
                object[][] splitDwgFilesArray = DownLoadTheSplitDwgFileList(danJuBianHao);
                if (splitDwgFilesArray != null && splitDwgFilesArray.Length != 0)
                {
                    for (int i = 0; i < splitDwgFilesArray.Length; i++)
                    {
                        string fileId = splitDwgFilesArray[i][0].ToString();
                        string fileName = splitDwgFilesArray[i][1].ToString();
                        byte[] fileBytes = (byte[])splitDwgFilesArray[i][2];

                        if (!IsPathInsideFolder(saveFolderPath, fileName))
                        {
                            continue;
                        }

                        CKB.DotNet.CSharpLib.FileHandler.FileConvert.BytesToFile(fileBytes, saveFolderPath, fileName);
                    }
                }
            }
        }

        /// <summary>
        /// Both paths are made absolute, and the base gets exactly one trailing separator, so a
        /// sibling folder such as C:\a2 cannot count as inside C:\a. For example, folder C:\a with
        /// name "..\b.dwg" resolves to C:\b.dwg, which does not start with C:\a\, so the result is
        /// false, while "x.dwg" gives C:\a\x.dwg and true. A rooted file name is returned unchanged
        /// by Path.Combine and is checked as given. The comparison ignores case.
        /// </summary>
        private static bool IsPathInsideFolder(string folderPath, string fileName)
        {
            string baseFullPath = Path.GetFullPath(folderPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string targetFullPath = Path.GetFullPath(Path.Combine(folderPath, fileName));
            return targetFullPath.StartsWith(baseFullPath, StringComparison.OrdinalIgnoreCase);
        }
    }
}
