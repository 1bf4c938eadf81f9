/*
 * Prepares DWG comparison copies from a grid of matched current and history drawings. ToExecute
 * rebuilds the current and history result folders for the task. It copies each row's source
 * drawings into them under the grid's file names, then writes the copy names and paths back into
 * the row's CurrentCompare and HistoryCompare cells. CompareResultPDF reads those cells next to
 * plot the copies, so this class must run before it. Every failure, including an empty grid,
 * surfaces as one exception prefixed with a general compare-error message.
 */
using System;
using System.Windows.Forms;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalFilesManager;
using System.IO;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareResult
{
    public class CompareResultDwg
    {
        private DataGridView m_CompareDataGridView;
        private string m_DanJuBianHao = string.Empty;
        private string m_XiangMuBianHao = string.Empty;
        private string m_XiangMuMingCheng = string.Empty;
        private string m_XiangMuZhangHao = string.Empty;
        /// <summary>
        /// Task folder name used by LocalFilesDelete and LocalTaskListFolder; the other string
        /// fields are only stored.
        /// </summary>
        private string m_DanJuFolderName = string.Empty;
        public CompareResultDwg(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuMingCheng, DataGridView myCompareDataGridView)
        {
            m_DanJuBianHao = myDanJuBianHao;
            m_XiangMuBianHao = myXiangMuBianHao;
            m_XiangMuMingCheng = myXiangMuMingCheng;
            m_DanJuFolderName = LocalTaskListManager.LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao, myXiangMuMingCheng);
            m_CompareDataGridView = myCompareDataGridView;
        }

        public CompareResultDwg(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuZhangHao, string myXiangMuMingCheng, DataGridView myCompareDataGridView)
        {
            m_DanJuBianHao = myDanJuBianHao;
            m_XiangMuBianHao = myXiangMuBianHao;
            m_XiangMuZhangHao = myXiangMuZhangHao;
            m_XiangMuMingCheng = myXiangMuMingCheng;
            m_DanJuFolderName = LocalTaskListManager.LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao, myXiangMuZhangHao, myXiangMuMingCheng);
            m_CompareDataGridView = myCompareDataGridView;

        }
        /// <summary>
        /// Takes the task folder name directly; the form and project fields stay empty strings.
        /// </summary>
        public CompareResultDwg(string myDanJuFolderName, DataGridView myCompareDataGridView)
        {
            m_DanJuFolderName = myDanJuFolderName;
            m_CompareDataGridView = myCompareDataGridView;
        }

        public void ToExecute()
        {
            try
            {
                //如果需要比较的表格为空，则提示
                if (m_CompareDataGridView.Rows.Count == 0)
                {
                    // Thrown inside the try, so the caller sees this text behind the outer prefix
                    // added by the catch at the end.
                    throw new Exception("图纸比较的表格中没有数据！请下载历史文件！");
                }
                //删除原始比较的文件夹
                LocalFilesDelete filesDelete = new LocalFilesDelete(m_DanJuFolderName);
                // Deletion comes before creation here. File.Copy below does not overwrite and
                // throws if a target file already exists, so copies from an earlier run must not
                // be left in these folders.
                filesDelete.DeleteCurrentDwgComparerResultBaseFolder();
                filesDelete.DeleteHistoryDwgComparerResultBaseFolder();

                //创建比较的文件夹
                LocalTaskListFolder taskFolder = new LocalTaskListFolder(m_DanJuFolderName);
                taskFolder.CreateCurrentDwgComparerResultBaseFolder();
                taskFolder.CreateHistoryDwgComparerResultBaseFolder();


                //获取文件比较的基础文件夹路径
                string historyBaseFolder = taskFolder.GetHistoryDwgComparerResultBaseFolderPath();
                string currentBaseFolder = taskFolder.GetCurrentDwgComparerResultBaseFolderPath();



                //开始组织文件比较的文件名
                String currentFileName = string.Empty;
                String historyFileName = string.Empty;
                String currentFilePath = string.Empty;
                String historyFilePath = string.Empty;
                String currentCompareFileName = string.Empty;
                String currentCompareFileNamePath = string.Empty;
                String historyCompareFileName = string.Empty;
                String historyCompareFileNamePath = string.Empty;

                // Each row needs non-null values in the four source cells; a null makes ToString
                // throw and stops the loop, and rows already processed keep their copies and
                // updated cells.
                foreach (DataGridViewRow row in m_CompareDataGridView.Rows)
                {
                    currentFileName = row.Cells["CurrentFileName"].Value.ToString();
                    historyFileName = row.Cells["HistoryFileName"].Value.ToString();
                    currentFilePath = row.Cells["CurrentFilePath"].Value.ToString();
                    historyFilePath = row.Cells["HistoryFilePath"].Value.ToString();

                    currentCompareFileName = currentFileName;
                    // Example: CurrentFileName A-01.dwg with current base ...\Current gives
                    // ...\Current\A-01.dwg. The copy takes the grid's file name, not the source
                    // path's, so two rows with the same name on one side make the second copy
                    // throw.
                    currentCompareFileNamePath = currentBaseFolder + "\\" + currentFileName;

                    historyCompareFileName = historyFileName;
                    historyCompareFileNamePath = historyBaseFolder + "\\" + historyFileName;

                    // A row with a current file, a history file or both gets a copy of each; a row
                    // with neither gets no copy and its compare cells are left unchanged.
                    if (!string.IsNullOrEmpty(currentFilePath) && !string.IsNullOrEmpty(historyFilePath))
                    {
                        // Current is copied before history; if the history copy fails, the current
                        // copy stays on disk and this row's compare cells are not written.
                        File.Copy(currentFilePath, currentCompareFileNamePath);
                        File.Copy(historyFilePath, historyCompareFileNamePath);
                        row.Cells["CurrentCompareFileName"].Value = currentCompareFileName;
                        row.Cells["CurrentCompareFilePath"].Value = currentCompareFileNamePath;
                        row.Cells["HistoryCompareFileName"].Value = historyCompareFileName;
                        row.Cells["HistoryCompareFilePath"].Value = historyCompareFileNamePath;
                    }
                    // The three conditions are mutually exclusive, so at most one branch runs per
                    // row. A one-sided row gets empty strings on its missing side, which lets the
                    // PDF step skip that side by its empty path.
                    if (!string.IsNullOrEmpty(currentFilePath) && string.IsNullOrEmpty(historyFilePath))
                    {
                        File.Copy(currentFilePath, currentCompareFileNamePath);
                        row.Cells["CurrentCompareFileName"].Value = currentCompareFileName;
                        row.Cells["CurrentCompareFilePath"].Value = currentCompareFileNamePath;
                        row.Cells["HistoryCompareFileName"].Value = string.Empty;
                        row.Cells["HistoryCompareFilePath"].Value = string.Empty;
                    }
                    if (string.IsNullOrEmpty(currentFilePath) && !string.IsNullOrEmpty(historyFilePath))
                    {
                        File.Copy(historyFilePath, historyCompareFileNamePath);
                        row.Cells["CurrentCompareFileName"].Value = string.Empty;
                        row.Cells["CurrentCompareFilePath"].Value = string.Empty;
                        row.Cells["HistoryCompareFileName"].Value = historyCompareFileName;
                        row.Cells["HistoryCompareFilePath"].Value = historyCompareFileNamePath;

                    }
                }
            }
            catch (System.Exception ex)
            {
                // ex.ToString keeps the inner type and stack trace in the message text, but the
                // inner exception object itself is not attached.
                throw new Exception("图纸比较过程中出错！\n" + ex.ToString());
            }
        }

    }
}
