/*
 * Matches drawing files against a list by comparing their names without extension and ignoring
 * case, and trims strings without throwing on most out-of-range lengths. The constructors store
 * the identifying values and a task folder name, which is either passed in or built by
 * LocalTaskListHelper.CreateTaskFolderName from those values. The lookup methods share one test,
 * StringLike, so a file counts as present in a list exactly when the lookup returns a non-null
 * entry. The lookup methods depend only on their arguments, not on the stored fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager;
using System.Windows.Forms;


namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareSmartMatch
{
    /// <summary>
    /// 智能匹配类
    /// 主要用来纠合比对图纸集中图纸相似度的归类问题
    /// </summary>
    public class SmartMatch
    {
        #region 公共变量
        protected string m_DanJuBianHao = String.Empty;
        protected string m_XiangMuBianHao = String.Empty;
        protected string m_XiangMuMingCheng = String.Empty;
        protected string m_XiangMuZhangHao = String.Empty;
        /// <summary>
        /// Always set by every constructor. The other fields keep String.Empty when the folder-only
        /// constructor is used.
        /// </summary>
        protected string m_DanJuFolderName = String.Empty;
        #endregion

        #region 构造函数
        /// <summary>
        /// 指定 单据编号 项目编号 信息的智能匹配
        /// </summary>
        /// <param name="myDanJuBianHao"></param>
        /// <param name="myXiangMuBianHao"></param>
        /// <param name="myXiangMuZhangHao"></param>
        /// <param name="myXiangMuMingCheng"></param>
        public SmartMatch(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuZhangHao, string myXiangMuMingCheng)
        {
            m_DanJuBianHao = myDanJuBianHao;
            m_XiangMuBianHao = myXiangMuBianHao;
            m_XiangMuZhangHao = myXiangMuZhangHao;
            m_XiangMuMingCheng = myXiangMuMingCheng;
            m_DanJuFolderName = LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao, myXiangMuZhangHao, myXiangMuMingCheng);
        }

        public SmartMatch(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuMingCheng)
        {
            m_DanJuBianHao = myDanJuBianHao;
            m_XiangMuBianHao = myXiangMuBianHao;
            m_XiangMuMingCheng = myXiangMuMingCheng;
            // This overload takes no third identifying value, so m_XiangMuZhangHao stays
            // String.Empty and the folder name is built from three values.
            m_DanJuFolderName = LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao, myXiangMuMingCheng);
        }


        /// <summary>
        /// 指定文件夹的智能匹配
        /// </summary>
        /// <param name="myDanJuFolderName"></param>
        public SmartMatch(string myDanJuFolderName)
        {
            m_DanJuFolderName = myDanJuFolderName;
        }
        #endregion

        #region 判断某CAD文件是否已经在某个FileInfo列表中存在，并用返回相同的FileInfo

        /// <summary>
        /// 判断某CAD文件是否已经在某个FileInfo列表中存在，并用返回相同的FileInfo
        /// </summary>
        /// <param name="myFileInfo"></param>
        /// <param name="fileInfoList"></param>
        /// <returns></returns>
        public FileInfo GetFileInfoFromFileInfoList(FileInfo myFileInfo, List<FileInfo> fileInfoList)
        {
            FileInfo myExistFileInfo = null;
            // Only the name without extension is compared, so "A1.dwg" matches "a1.DWG" and also
            // "A1.bak".
            string myFileInfoFileName = Path.GetFileNameWithoutExtension(myFileInfo.FullName);
            string myCompareFileInfoName;
            // Scans in list order and stops at the first match. An empty list or no match leaves
            // the result null.
            foreach (FileInfo tempFileInfo in fileInfoList)
            {
                myCompareFileInfoName = Path.GetFileNameWithoutExtension(tempFileInfo.FullName);
                if (StringLike(myFileInfoFileName, myCompareFileInfoName))
                {
                    myExistFileInfo = tempFileInfo; //表示获得目前存在的文件信息
                    break;
                }
            }
            return myExistFileInfo;
        }
        #endregion

        #region 判断某图纸是否重复
        /// <summary>
        /// Uses the same name test as GetFileInfoFromFileInfoList and returns true exactly when
        /// that method would return a non-null entry.
        /// </summary>
        public bool HasRepetedData(FileInfo myFileInfo, List<FileInfo> fileInfoList)
        {
            string myFileInfoFileName = Path.GetFileNameWithoutExtension(myFileInfo.FullName);
            string myCompareFileInfoName;
            foreach (FileInfo tempFileInfo in fileInfoList)
            {
                myCompareFileInfoName = Path.GetFileNameWithoutExtension(tempFileInfo.FullName);
                if (StringLike(myFileInfoFileName, myCompareFileInfoName))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region 判断是大小写是否相同
        /// <summary>
        /// Compares the two strings after lowering their case, so "Plan" and "PLAN" are equal. Both
        /// arguments must be non-null because ToLower is called on each.
        /// </summary>
        public bool StringLike(string str1, string str2)
        {
            if (String.Equals(str1.ToLower(), str2.ToLower()))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region 截取子图图名匹配算法系列

        /// <summary>
        /// 获取字符的子串
        /// </summary>
        /// <param name="str"></param>
        /// <param name="startIndex"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public string GetSubString(string str, int startIndex, int length)
        {
            // Null or empty input is handed back unchanged.
            if (String.IsNullOrEmpty(str))
            {
                return str;
            }
            else if (startIndex > str.Length)
            {
                return str;
            }
            else if (length > str.Length)
            {

                return str.Substring(startIndex);
            }
            else
            {
                // The result starts at startIndex and stops at the end of the string. Example:
                // ("AB-123", 2, 3) returns "-12".
                return str.Substring(startIndex, Math.Min(length, str.Length - startIndex));
            }
        } 




        #endregion


    }
}
