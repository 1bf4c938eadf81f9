/*
 * Holds the identifiers of one task and the folder name built from them, and matches files by
 * name. File matching ignores the extension and letter case, so StringLike decides both whether a
 * list contains a file and which list entry is returned. GetSubString is a bounded substring
 * helper.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.CompareResultSmartMatchManager
{
   public class SmartMatch
    {
        protected string m_DanJuBianHao = string.Empty;
        protected string m_XiangMuBianHao = string.Empty;
        protected string m_XiangMuMingCheng= string.Empty;
        protected string m_XiangMuZhangHao= string.Empty;
        protected string m_DanJuFolderName = string.Empty;//任务文件夹名称

        /// <summary>
        /// CreateTaskFolderName produces the folder name from all four values.
        /// </summary>
        public SmartMatch(string myDanJuBianHao,
            string myXiangMuBianHao,
            string myXiangMuZhangHao,
            string myXiangMuMingCheng)
        {
            m_DanJuBianHao = myDanJuBianHao;
            m_XiangMuBianHao = myXiangMuBianHao;
            m_XiangMuZhangHao = myXiangMuZhangHao;
            m_XiangMuMingCheng = myXiangMuMingCheng;

            m_DanJuFolderName = SystemCommon.LocalTaskListManager.LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao, myXiangMuZhangHao, myXiangMuMingCheng);
        }

        /// <summary>
        /// m_XiangMuZhangHao stays empty here, and the three-value CreateTaskFolderName overload
        /// builds the folder name.
        /// </summary>
        public SmartMatch(string myDanJuBianHao,
            string myXiangMuBianHao, 
            string myXiangMuMingCheng)
        {
            m_DanJuBianHao = myDanJuBianHao;
            m_XiangMuBianHao = myXiangMuBianHao;
            m_XiangMuMingCheng = myXiangMuMingCheng;
            
            m_DanJuFolderName = SystemCommon.LocalTaskListManager.LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao, myXiangMuMingCheng);
        }

        /// <summary>
        /// Only the folder name is set, and the other identifiers stay empty strings.
        /// </summary>
        public SmartMatch(string myDanJuFolderName)
        {
            m_DanJuFolderName = myDanJuFolderName;
        }

        /// <summary>
        /// Returns the first list entry whose name without extension equals this file's, ignoring
        /// case, or null if nothing matches or the list is empty. For example, Plan.dwg matches
        /// PLAN.bak ahead of any later match.
        /// </summary>
        public FileInfo GetFileInfoFromFileInfoList(FileInfo myFileInfo, List<FileInfo> fileInfoList)
        {
            FileInfo hasRepetedFileInfo = null;
            string fileNameWithoutExeNameNew = Path.GetFileNameWithoutExtension(myFileInfo.FullName);

            foreach (FileInfo subFileInfo in fileInfoList)
            {
                string fileNameWithoutExeNameCurrent = Path.GetFileNameWithoutExtension(subFileInfo.FullName);
                if (StringLike(fileNameWithoutExeNameNew, fileNameWithoutExeNameCurrent))
                {
                    hasRepetedFileInfo = subFileInfo;
                    break;
                }
            }

            return hasRepetedFileInfo;
        }


        /// <summary>
        /// Uses the same match test as GetFileInfoFromFileInfoList, but returns true at the first
        /// hit instead of the file.
        /// </summary>
        public bool HasRepetedData(FileInfo myFileInfo, List<FileInfo> fileInfoList)
        {
            string fileNameWithoutExeNameNew = Path.GetFileNameWithoutExtension(myFileInfo.FullName);

            foreach (FileInfo subFileInfo in fileInfoList)
            {
                string fileNameWithoutExeNameCurrent = Path.GetFileNameWithoutExtension(subFileInfo.FullName);
                if (StringLike(fileNameWithoutExeNameNew, fileNameWithoutExeNameCurrent))
                {
                    return true;
                }
            }
            return false;
        }

        public bool StringLike(string str1, string str2)
        {

            // Both strings are lowercased with the current culture and then compared ordinally, so
            // Plan and PLAN are equal but Plan and Plan1 are not.
            if (string.Equals(str1.ToLower(),str2.ToLower()))
            {
                return true;
            }
            else
            {
                return false;
            }
        } 
        /// <summary>
        /// Returns str unchanged when it is null or empty, or when startIndex is past its end.
        /// Otherwise the result starts at startIndex and stops at the end of the string.
        /// </summary>
        public string GetSubString(string str, int startIndex, int length)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }
            if (startIndex > str.Length)
            {
                return str;
            }
            // A length longer than the string returns the rest of the string, where Substring
            // would otherwise throw.
            if (length > str.Length)
            {
                // For example, "ABCDE" with startIndex 2 and length 9 gives "CDE".
                return str.Substring(startIndex);
            }
            // Example: str "ABCDE" from index 1 with length 3 gives "BCD".
            return str.Substring(startIndex, Math.Min(length, str.Length - startIndex));
        }
    }
}
