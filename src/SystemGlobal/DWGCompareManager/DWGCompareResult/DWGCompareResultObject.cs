/*
 * Runs the drawing comparison for every row of a comparison grid and writes the result file names
 * and paths back into that grid. A task folder name, supplied directly or built from the
 * identifiers passed to a constructor, selects where the current and history result folders live;
 * ToExecute clears and recreates both folders, then classifies each row by which source paths are
 * filled. A row with only a current path is copied as added, one with only a history path is
 * copied as missing, and one with both goes to CompareDocumentHelper, which writes recoloured
 * copies of both. Any failure is rethrown as a single exception carrying the original text.
 */
using System;
using System.IO;
using System.Windows.Forms;

using ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.DataGridViewManager;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalFilesManager;


namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.DWGCompareResult
{
    /// <summary>
    /// 比较的结果类
    /// </summary>
    public class DWGCompareResultObject
    {
        /// <summary>
        /// 图纸比较的表格
        /// </summary>
        private DataGridView m_CompareDataGridView;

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
        /// 单据文件夹名称
        /// </summary>
        private string m_DanJuFolderName = string.Empty;

        /// <summary>
        /// 构造函数，使用这个原因是公司的账号和 ERP系统通用的。
        /// </summary>
        /// <param name="myDanJuBianHao"></param>
        /// <param name="myXiangMuBianHao"></param>
        /// <param name="myCompareDataGridView"></param>
        public DWGCompareResultObject(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuMingCheng, DataGridView myCompareDataGridView)
        {
            // ToExecute reads only m_DanJuFolderName and m_CompareDataGridView, so the identifier
            // fields matter here only as inputs to the folder name; m_XiangMuZhangHao stays empty
            // with this constructor.
            m_DanJuBianHao = myDanJuBianHao;
            m_XiangMuBianHao = myXiangMuBianHao;
            m_XiangMuMingCheng = myXiangMuMingCheng;
            // 得到单据名称
            m_DanJuFolderName = LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao, myXiangMuMingCheng);
            m_CompareDataGridView = myCompareDataGridView;
        }
        /// <summary>
        /// 构造函数，使用这个原因是公司的账号和 ERP系统不通用的。
        /// </summary>
        /// <param name="myDanJuBianHao"></param>
        /// <param name="myXiangMuBianHao"></param>
        /// <param name="myXiangMuZhangHao"></param>
        /// <param name="myCompareDataGridView"></param>
        public DWGCompareResultObject(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuZhangHao, string myXiangMuMingCheng, DataGridView myCompareDataGridView)
        {
            // Differs from the four-argument constructor only in storing m_XiangMuZhangHao and
            // passing it to the five-argument CreateTaskFolderName overload.
            m_DanJuBianHao = myDanJuBianHao;
            m_XiangMuBianHao = myXiangMuBianHao;
            m_XiangMuZhangHao = myXiangMuZhangHao;
            m_XiangMuMingCheng = myXiangMuMingCheng;
            // 得到单据名称
            m_DanJuFolderName = LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao, myXiangMuZhangHao, myXiangMuMingCheng);
            m_CompareDataGridView = myCompareDataGridView;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="myDanJuFolderName"></param>
        /// <param name="myCompareDataGridView"></param>
        public DWGCompareResultObject(string myDanJuFolderName, DataGridView myCompareDataGridView)
        {
            // The folder name is used exactly as given, and all identifier fields stay empty.
            m_DanJuFolderName = myDanJuFolderName;
            m_CompareDataGridView = myCompareDataGridView;
        }

        /// <summary>
        /// 图纸比较
        /// 原理：
        /// （1）新增没有历史文件，当前为新图，还没用保存
        /// （2）缺失无法判定缺失的部分，因为没有土坷垃图纸标准
        /// （3）修改有旧图和新图
        /// （4）比较结果的文件
        /// </summary>
        public void ToExecute()
        {
            try
            {
                // An empty grid counts as an error; the catch below wraps this exception like any
                // other.
                if (m_CompareDataGridView.Rows.Count == 0)
                {
                    throw new Exception("图纸比较的表格中没有数据！请下载历史文件！");
                }

                // 删除文件
                LocalFilesDelete myFilesDelete = new LocalFilesDelete(m_DanJuFolderName);
                // These calls run before any copy; File.Copy below does not overwrite and throws
                // an IOException when its destination already exists, so a leftover result file
                // with the same name would stop the run.
                myFilesDelete.DeleteCurrentDwgComparerResultBaseFolder();
                myFilesDelete.DeleteHistoryDwgComparerResultBaseFolder();
                // 创建文件夹
                LocalTaskListFolder myTaskListFolder = new LocalTaskListFolder(m_DanJuFolderName);
                myTaskListFolder.CreateCurrentDwgComparerResultBaseFolder();
                myTaskListFolder.CreateHistoryDwgComparerResultBaseFolder();
                // 拷贝到文件夹中 
                // 当前文件，历史文件和比较结果文件
                // 历史文件夹路径
                string historyDwgComparerResultFolderPath = myTaskListFolder.GetHistoryDwgComparerResultBaseFolderPath();
                // 当前文件夹路径
                string currentDwgComparerResultFolderPath = myTaskListFolder.GetCurrentDwgComparerResultBaseFolderPath();
                // 循环
                foreach (DataGridViewRow row in m_CompareDataGridView.Rows)
                {
                    // Cells are read through the column Name constants; a cell whose Value is null
                    // makes ToString throw, which ends the whole loop through the catch, leaving
                    // rows already processed with their updated cells.
                    string dwgCurrentNeededFileName = row.Cells[DWGCompareDataGridViewColumn.DWG_CURRENT_NEEDED_COMPARE_FILE_NAME_ENGLISH].Value.ToString();
                    string dwgCurrentNeededFilePath = row.Cells[DWGCompareDataGridViewColumn.DWG_CURRENT_NEEDED_COMPARE_FILE_PATH_ENGLISH].Value.ToString();
                    string dwgHistoryNeededFileName = row.Cells[DWGCompareDataGridViewColumn.DWG_HISTORY_NEEDED_COMPARE_FILE_NAME_ENGLISH].Value.ToString();
                    string dwgHistoryNeededFilePath = row.Cells[DWGCompareDataGridViewColumn.DWG_HISTORY_NEEDED_COMPARE_FILE_PATH_ENGLISH].Value.ToString();

                    // Result files keep the source file name and go into the current or history
                    // result folder; for example folder R and name a.dwg give R\a.dwg, so two rows
                    // with the same file name map to the same result path.
                    string dwgCurrentResultFileName = dwgCurrentNeededFileName;
                    string dwgCurrentResultFilePath = currentDwgComparerResultFolderPath + "\\" + dwgCurrentNeededFileName;
                    string dwgHistoryResultFileName = dwgHistoryNeededFileName;
                    // The three tests below exclude one another; a row whose current and history
                    // paths are both empty matches none, copies nothing and keeps whatever its
                    // result cells already held.
                    string dwgHistoryResultFilePath = historyDwgComparerResultFolderPath + "\\" + dwgHistoryNeededFileName;

                    // 新增，历史是空的。当前的是图变换后的版本
                    if (!string.IsNullOrEmpty(dwgCurrentNeededFilePath) && string.IsNullOrEmpty(dwgHistoryNeededFilePath))
                    {
                        // 将当前的比较文件拷贝到当前比较结果文件夹中
                        File.Copy(dwgCurrentNeededFilePath, dwgCurrentResultFilePath);
                        // 写入结果DataGridView中，当前文件有，历史文件栏和路径都没有
                        row.Cells[DWGCompareDataGridViewColumn.DWG_CURRENT_RESULT_COMPARE_FILE_NAME_ENGLISH].Value = dwgCurrentResultFileName;
                        row.Cells[DWGCompareDataGridViewColumn.DWG_CURRENT_RESULT_COMPARE_FILE_PATH_ENGLISH].Value = dwgCurrentResultFilePath;
                        row.Cells[DWGCompareDataGridViewColumn.DWG_HISTORY_RESULT_COMPARE_FILE_NAME_ENGLISH].Value = string.Empty;
                        row.Cells[DWGCompareDataGridViewColumn.DWG_HISTORY_RESULT_COMPARE_FILE_PATH_ENGLISH].Value = string.Empty;
                    }
                    // 缺失，历史有，当前没有
                    if (string.IsNullOrEmpty(dwgCurrentNeededFilePath) && !string.IsNullOrEmpty(dwgHistoryNeededFilePath))
                    {
                        // 将历史的比较文件拷贝到历史比较结果文件夹中
                        File.Copy(dwgHistoryNeededFilePath, dwgHistoryResultFilePath);
                        // 写入结果DataGridView中，历史文件有，原图纸栏和路径都没有
                        row.Cells[DWGCompareDataGridViewColumn.DWG_CURRENT_RESULT_COMPARE_FILE_NAME_ENGLISH].Value = string.Empty;
                        row.Cells[DWGCompareDataGridViewColumn.DWG_CURRENT_RESULT_COMPARE_FILE_PATH_ENGLISH].Value = string.Empty;
                        row.Cells[DWGCompareDataGridViewColumn.DWG_HISTORY_RESULT_COMPARE_FILE_NAME_ENGLISH].Value = dwgHistoryResultFileName;
                        row.Cells[DWGCompareDataGridViewColumn.DWG_HISTORY_RESULT_COMPARE_FILE_PATH_ENGLISH].Value = dwgHistoryResultFilePath;
                    }
                    // 修改，新有，旧也有
                    if (!string.IsNullOrEmpty(dwgCurrentNeededFilePath) && !string.IsNullOrEmpty(dwgHistoryNeededFilePath))
                    {
                        // 比较两个图纸
                        CompareDocumentHelper.CompareDocument(dwgHistoryNeededFilePath, dwgCurrentNeededFilePath,
                            dwgHistoryResultFilePath, dwgCurrentResultFilePath);
                        // 写入结果DataGridView中
                        row.Cells[DWGCompareDataGridViewColumn.DWG_CURRENT_RESULT_COMPARE_FILE_NAME_ENGLISH].Value = dwgCurrentResultFileName;
                        // CompareDocument receives the history file as the old drawing and the
                        // current file as the new one, so added entities are coloured in the
                        // current result and missing ones in the history result; these result
                        // paths are recorded even when CompareDocument returns without saving
                        // because a source file does not exist.
                        row.Cells[DWGCompareDataGridViewColumn.DWG_CURRENT_RESULT_COMPARE_FILE_PATH_ENGLISH].Value = dwgCurrentResultFilePath;
                        row.Cells[DWGCompareDataGridViewColumn.DWG_HISTORY_RESULT_COMPARE_FILE_NAME_ENGLISH].Value = dwgHistoryResultFileName;
                        row.Cells[DWGCompareDataGridViewColumn.DWG_HISTORY_RESULT_COMPARE_FILE_PATH_ENGLISH].Value = dwgHistoryResultFilePath;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception, including the empty-grid one, is replaced by a new Exception
                // whose message holds the original's full ToString text with its stack trace; the
                // original is not attached as InnerException.
                throw new Exception("图纸比较过程中出错！\n" + ex.ToString());
            }
        }                
    }
}
