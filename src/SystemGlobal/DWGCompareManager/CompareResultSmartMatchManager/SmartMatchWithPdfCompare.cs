/*
 * Fills a WinForms grid with rows that pair PDF compare-result files from a current base folder
 * and a history base folder, both organised into subfolders. CompareFolder returns three lists of
 * subfolder names, and the passes join those names to the current base, the archive base or both.
 * StartMatch clears the grid and runs the shared, current-only and archive-only passes in that
 * order. Shared subfolders are opened with CompareFile and split again by file, while one-sided
 * subfolders are listed straight from disk. Each row gets CompareType 0 for a file on both sides,
 * 1 for a file only on the current side and -1 for one only in the archive, with String.Empty in
 * the absent side's cells.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CKB.DotNet.CSharpLib.Compare;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager;
using System.IO;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.CompareResultSmartMatchManager
{
    public class SmartMatchWithPdfCompare : SmartMatch
    {
        public SmartMatchWithPdfCompare(string myDanJuBianHao, string myXiangMuBianHao,
            string myXiangMuZhangHao, string myXiangMuMingCheng)
            : base(myDanJuBianHao, myXiangMuBianHao, myXiangMuZhangHao, myXiangMuMingCheng)
        { }

        public SmartMatchWithPdfCompare(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuMingCheng)
            : base(myDanJuBianHao, myXiangMuBianHao, myXiangMuMingCheng)
        { }

        public SmartMatchWithPdfCompare(string myDanJuFolderName)
            : base(myDanJuFolderName)
        { }

        /// <summary>
        /// The row order follows the calls. First come the shared, archive-only and current-only
        /// files of each shared subfolder, then all files of current-only subfolders, then those of
        /// archive-only subfolders. The grid must already have the six PDF columns by name and must
        /// not be data-bound.
        /// </summary>
        public void StartMatch(DataGridView dgvDwgCompare)
        {
            try
            {
                // Clearing first means the grid always reflects one full run; rows from an earlier
                // call are never mixed in.
                dgvDwgCompare.Rows.Clear();
                SmartMatchEqualData(dgvDwgCompare);
                SmartMatchNewData(dgvDwgCompare);
                SmartMatchMissingData(dgvDwgCompare);
            }
            catch (Exception ex)
            {
                // This uses ex.ToString() rather than ex.Message, so the text carries the original
                // exception type and stack trace. The original is still not attached as an inner
                // exception.
                throw new Exception("匹配文件出错：" + ex.ToString());
            }
        }

        /// <summary>
        /// Handles only subfolders present on both sides, yet emits rows of all three CompareType
        /// values, because files inside a shared subfolder can still differ.
        /// </summary>
        private void SmartMatchEqualData(DataGridView dgvCompare)
        {
            LocalTaskListFolder localTaskListFolderPdfHistoryCompareResultExcelFile = new LocalTaskListFolder(m_DanJuFolderName);
            String CurrentPdfCompareResultFolderPath = localTaskListFolderPdfHistoryCompareResultExcelFile.GetCurrentPdfCompareResultBaseFolderPath();
            String ArchivePdfCompareResultFolderPath = localTaskListFolderPdfHistoryCompareResultExcelFile.GetHistoryPdfCompareResultBaseFolderPath();

            // The archive path is passed first and the current path second. The rows below treat
            // names from the Missing lists as archive-side and names from the Newing lists as
            // current-side, so they rely on this argument order.
            CompareFolder compareFolder = new CompareFolder(ArchivePdfCompareResultFolderPath, CurrentPdfCompareResultFolderPath);
            List<String> equalPdfFolderList = compareFolder.GetSubSameFolderNames();
            foreach (String equalPdfFolder in equalPdfFolderList)
            {
                // The returned names are used as relative names and joined with a backslash.
                // Example: base folder Res\Cur and subfolder P1 give Res\Cur\P1, and file a.pdf
                // then becomes Res\Cur\P1\a.pdf.
                String currentPdfCompareResultFolderPath = CurrentPdfCompareResultFolderPath + "\\" + equalPdfFolder;
                String archivePdfCompareResultFolderPath = ArchivePdfCompareResultFolderPath + "\\" + equalPdfFolder;
                // Same argument order as CompareFolder: the archive folder first, the current
                // folder second.
                CompareFile compareFile = new CompareFile(archivePdfCompareResultFolderPath, currentPdfCompareResultFolderPath);
                List<String> equalPdfFileList = compareFile.GetSubSameFiles();
                List<String> missingPdfFileList = compareFile.GetSubMissingFiles();
                List<String> newPdfFileList = compareFile.GetSubNewingFiles();

                foreach (String fileInfo in equalPdfFileList)
                {
                    DataGridViewRow newRow = new DataGridViewRow();//声明一行         
                    int rowIndex = dgvCompare.Rows.Add(newRow);
                    // A shared file gets the same name in both name cells and CompareType 0. The
                    // subfolder name goes into PDFSourceFileNameWithoutExtention for every row
                    // this pass adds.
                    dgvCompare.Rows[rowIndex].Cells["PDFSourceFileNameWithoutExtention"].Value = equalPdfFolder;
                    dgvCompare.Rows[rowIndex].Cells["PDFCurrentResultCompareFileName"].Value = fileInfo;
                    dgvCompare.Rows[rowIndex].Cells["PDFHistoryResultCompareFileName"].Value = fileInfo;
                    dgvCompare.Rows[rowIndex].Cells["PDFCurrentResultCompareFilePath"].Value = currentPdfCompareResultFolderPath + "\\" + fileInfo;
                    dgvCompare.Rows[rowIndex].Cells["PDFHistoryResultCompareFilePath"].Value = archivePdfCompareResultFolderPath + "\\" + fileInfo;
                    dgvCompare.Rows[rowIndex].Cells["CompareType"].Value = 0;
                }

                // Rows from this list, files only in the archive, fill only the PDFHistory cells;
                // the PDFCurrent cells stay empty.
                foreach (String fileInfo in missingPdfFileList)
                {
                    DataGridViewRow newRow = new DataGridViewRow();//声明一行         
                    int rowIndex = dgvCompare.Rows.Add(newRow);
                    dgvCompare.Rows[rowIndex].Cells["PDFSourceFileNameWithoutExtention"].Value = equalPdfFolder;
                    dgvCompare.Rows[rowIndex].Cells["PDFCurrentResultCompareFileName"].Value = String.Empty;
                    dgvCompare.Rows[rowIndex].Cells["PDFHistoryResultCompareFileName"].Value = fileInfo;
                    dgvCompare.Rows[rowIndex].Cells["PDFCurrentResultCompareFilePath"].Value = String.Empty;
                    dgvCompare.Rows[rowIndex].Cells["PDFHistoryResultCompareFilePath"].Value = archivePdfCompareResultFolderPath + "\\" + fileInfo;
                    dgvCompare.Rows[rowIndex].Cells["CompareType"].Value = -1;
                }

                // Rows from this list, files only in the current folder, fill only the PDFCurrent
                // cells; the PDFHistory cells stay empty.
                foreach (String fileInfo in newPdfFileList)
                {
                    DataGridViewRow newRow = new DataGridViewRow();//声明一行         
                    int rowIndex = dgvCompare.Rows.Add(newRow);
                    dgvCompare.Rows[rowIndex].Cells["PDFSourceFileNameWithoutExtention"].Value = equalPdfFolder;
                    dgvCompare.Rows[rowIndex].Cells["PDFCurrentResultCompareFileName"].Value = fileInfo;
                    dgvCompare.Rows[rowIndex].Cells["PDFHistoryResultCompareFileName"].Value = String.Empty;
                    dgvCompare.Rows[rowIndex].Cells["PDFCurrentResultCompareFilePath"].Value = currentPdfCompareResultFolderPath + "\\" + fileInfo;
                    dgvCompare.Rows[rowIndex].Cells["PDFHistoryResultCompareFilePath"].Value = String.Empty;
                    dgvCompare.Rows[rowIndex].Cells["CompareType"].Value = 1;
                }
            }
        }

        /// <summary>
        /// A folder that exists only on the current side has nothing to pair with. Every top-level
        /// file in it becomes a row with CompareType 1 and empty PDFHistory cells. Nested
        /// subfolders are not searched.
        /// </summary>
        private void SmartMatchNewData(DataGridView dgvCompare)
        {
            LocalTaskListFolder localTaskListFolderPdfHistoryCompareResultExcelFile = new LocalTaskListFolder(m_DanJuFolderName);
            String CurrentPdfCompareResultFolderPath = localTaskListFolderPdfHistoryCompareResultExcelFile.GetCurrentPdfCompareResultBaseFolderPath();
            String ArchivePdfCompareResultFolderPath = localTaskListFolderPdfHistoryCompareResultExcelFile.GetHistoryPdfCompareResultBaseFolderPath();

            CompareFolder compareFolder = new CompareFolder(ArchivePdfCompareResultFolderPath, CurrentPdfCompareResultFolderPath);
            // Names here are joined only to the current base, since the rows below fill only
            // current-side cells.
            List<String> newingPdfFolderList = compareFolder.GetSubNewingFolders();
            foreach (String newingPdfFolder in newingPdfFolderList)
            {
                String currentPdfCompareResultFolderPath = CurrentPdfCompareResultFolderPath + "\\" + newingPdfFolder;
                // A listed subfolder that is not on disk when this runs is skipped with no row and
                // no error.
                if (Directory.Exists(currentPdfCompareResultFolderPath))
                {
                    // Directory.GetFiles returns each entry with the searched folder prefixed, so
                    // it serves as the path cell directly, and Path.GetFileName trims it for the
                    // name cell. The files come back in no guaranteed order, so the row order
                    // inside the subfolder follows the file system.
                    String[] archiveNewFiles = Directory.GetFiles(currentPdfCompareResultFolderPath);
                    foreach (String archiveNewFileName in archiveNewFiles)
                    {
                        String fileName = Path.GetFileName(archiveNewFileName);
                        DataGridViewRow newRow = new DataGridViewRow();//声明一行         
                        int rowIndex = dgvCompare.Rows.Add(newRow);
                        dgvCompare.Rows[rowIndex].Cells["PDFSourceFileNameWithoutExtention"].Value = newingPdfFolder;
                        dgvCompare.Rows[rowIndex].Cells["PDFCurrentResultCompareFileName"].Value = fileName;
                        dgvCompare.Rows[rowIndex].Cells["PDFHistoryResultCompareFileName"].Value = String.Empty;
                        dgvCompare.Rows[rowIndex].Cells["PDFCurrentResultCompareFilePath"].Value = archiveNewFileName;
                        dgvCompare.Rows[rowIndex].Cells["PDFHistoryResultCompareFilePath"].Value = String.Empty;
                        dgvCompare.Rows[rowIndex].Cells["CompareType"].Value = 1;
                    }
                }
            }
        }

        /// <summary>
        /// A folder that exists only on the archive side: every top-level file becomes a row with
        /// CompareType -1 and only the PDFHistory cells filled. Nested subfolders are not searched.
        /// </summary>
        private void SmartMatchMissingData(DataGridView dgvCompare)
        {
            LocalTaskListFolder localTaskListFolderPdfHistoryCompareResultExcelFile = new LocalTaskListFolder(m_DanJuFolderName);
            String CurrentPdfCompareResultFolderPath = localTaskListFolderPdfHistoryCompareResultExcelFile.GetCurrentPdfCompareResultBaseFolderPath();
            String ArchivePdfCompareResultFolderPath = localTaskListFolderPdfHistoryCompareResultExcelFile.GetHistoryPdfCompareResultBaseFolderPath();

            CompareFolder compareFolder = new CompareFolder(ArchivePdfCompareResultFolderPath, CurrentPdfCompareResultFolderPath);
            // Names here are joined only to the archive base, and the rows below fill only the
            // history-side cells.
            List<String> missingPdfFolderList = compareFolder.GetSubMissingFolders();
            foreach (String missingPdfFolder in missingPdfFolderList)
            {
                String archivePdfCompareResultFolderPath = ArchivePdfCompareResultFolderPath + "\\" + missingPdfFolder;
                // As in the current-only pass, a listed subfolder that is missing from disk
                // produces no rows and raises nothing.
                if (Directory.Exists(archivePdfCompareResultFolderPath))
                {
                    // Each returned entry already includes the archive subfolder path, so it is
                    // stored as-is as the history path. The name cell holds the same value with
                    // the folder removed.
                    String[] archiveMissingFiles = Directory.GetFiles(archivePdfCompareResultFolderPath);
                    foreach (String archiveMissingFileName in archiveMissingFiles)
                    {
                        String fileName = Path.GetFileName(archiveMissingFileName);
                        DataGridViewRow newRow = new DataGridViewRow();//声明一行         
                        int rowIndex = dgvCompare.Rows.Add(newRow);
                        dgvCompare.Rows[rowIndex].Cells["PDFSourceFileNameWithoutExtention"].Value = missingPdfFolder;
                        dgvCompare.Rows[rowIndex].Cells["PDFCurrentResultCompareFileName"].Value = String.Empty;
                        dgvCompare.Rows[rowIndex].Cells["PDFHistoryResultCompareFileName"].Value = fileName;
                        dgvCompare.Rows[rowIndex].Cells["PDFCurrentResultCompareFilePath"].Value = String.Empty;
                        dgvCompare.Rows[rowIndex].Cells["PDFHistoryResultCompareFilePath"].Value = archiveMissingFileName;
                        dgvCompare.Rows[rowIndex].Cells["CompareType"].Value = -1;
                    }
                }
            }
        }
    }
}
