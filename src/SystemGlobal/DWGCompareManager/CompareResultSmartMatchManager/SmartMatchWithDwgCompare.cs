/*
 * Fills a WinForms DataGridView that pairs each current design file with its archived counterpart
 * and with the compare-result files found for each side. StartMatch clears the grid and then runs
 * three passes in a fixed order. The first takes files that HasRepetedData finds in both design
 * lists, the second takes files only in the current list, and the third takes files only in the
 * archive list. Each pass builds its own LocalTaskListFolder from m_DanJuFolderName and reloads
 * the four file lists through ListLocalFileLoad, so the passes share nothing but the grid. Every
 * row writes the same eight named cells, with String.Empty wherever a side has no file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareLocalFile;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager;
using System.Windows.Forms;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.CompareResultSmartMatchManager
{
    public class SmartMatchWithDwgCompare : SmartMatch
    {
        /// <summary>
        /// All three constructors only forward their arguments to SmartMatch; nothing in this class
        /// sets m_DanJuFolderName, which every pass reads to locate its folders.
        /// </summary>
        public SmartMatchWithDwgCompare(string myDanJuBianHao, string myXiangMuBianHao,
            string myXiangMuZhangHao, string myXiangMuMingCheng)
            : base(myDanJuBianHao, myXiangMuBianHao, myXiangMuZhangHao, myXiangMuMingCheng)
        { }

        public SmartMatchWithDwgCompare(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuMingCheng)
            : base(myDanJuBianHao, myXiangMuBianHao, myXiangMuMingCheng)
        { }

        public SmartMatchWithDwgCompare(string myDanJuFolderName)
            : base(myDanJuFolderName)
        { }

        /// <summary>
        /// The order of the three calls fixes the row order. Example: with current design files {A,
        /// B}, archive design files {B, C} and HasRepetedData matching only B, the grid ends up
        /// with rows B, A, C. The grid must already have the eight DWG columns by those exact names
        /// and must not be data-bound, because Rows.Clear and Rows.Add throw on a bound grid.
        /// </summary>
        public void StartMatch(DataGridView dgvDwgCompare)
        {
            try
            {
                // Clearing first means each call rebuilds the grid from the current disk state, so
                // no rows from an earlier run survive.
                dgvDwgCompare.Rows.Clear();
                SmartMatchEqualData(dgvDwgCompare);
                SmartMatchNewData(dgvDwgCompare);
                SmartMatchMissingData(dgvDwgCompare);
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception whose text is the prefix plus
                // ex.Message, including a column name missing from the grid or an IO error while
                // loading lists. The original exception is not attached, so its type and stack
                // trace do not reach callers.
                throw new Exception("配置文件出错：" + ex.Message);
            }
        }

        /// <summary>
        /// Emits one row per current design file that has a counterpart in the archive design list,
        /// filling both design sides and both compare-result sides.
        /// </summary>
        private void SmartMatchEqualData(DataGridView dgvCompare)
        {
            LocalTaskListFolder localTaskListFolderDWGHistoryCompareResultExcelFile = new LocalTaskListFolder(m_DanJuFolderName);
            String XiangMuFolderPath = localTaskListFolderDWGHistoryCompareResultExcelFile.GetDanJuFolderPath();
            String ArchiveFolderPath = localTaskListFolderDWGHistoryCompareResultExcelFile.GetHistoryDesignBaseFolderPath();
            String CurrentDwgCompareResultFolderPath = localTaskListFolderDWGHistoryCompareResultExcelFile.GetCurrentDwgComparerResultBaseFolderPath();
            String ArchiveDwgCompareResultFolderPath = localTaskListFolderDWGHistoryCompareResultExcelFile.GetHistoryDwgComparerResultBaseFolderPath();

            // The four lists are the current and archive design files, then the current and
            // archive compare-result files, all read again from disk on every pass.
            List<FileInfo> CurrentDesignFiles = ListLocalFileLoad.LoadDesignFilesList(XiangMuFolderPath);
            List<FileInfo> ArchiveDesignFiles = ListLocalFileLoad.LoadDesignFilesList(ArchiveFolderPath);
            List<FileInfo> CurrentCompareFiles = ListLocalFileLoad.LoadDesignFilesList(CurrentDwgCompareResultFolderPath);
            List<FileInfo> ArchiveCompareFiles = ListLocalFileLoad.LoadDesignFilesList(ArchiveDwgCompareResultFolderPath);

            foreach (FileInfo sourceFile in CurrentDesignFiles)
            {
                // Only files that HasRepetedData matches against the archive are handled here.
                // SmartMatchNewData tests the negation of the same call, so with unchanged folders
                // each current file lands in exactly one of the two passes.
                if (HasRepetedData(sourceFile, ArchiveDesignFiles))
                {
                    FileInfo archiveFile = GetFileInfoFromFileInfoList(sourceFile, ArchiveDesignFiles);
                    // All three lookups use the current design file as the key, including the
                    // lookup into the archive compare-result list. A null result leaves that
                    // side's name and path cells empty instead of failing.
                    FileInfo currentFile = GetFileInfoFromFileInfoList(sourceFile, CurrentCompareFiles);
                    FileInfo archiveCompareFile = GetFileInfoFromFileInfoList(sourceFile, ArchiveCompareFiles);

                    DataGridViewRow newRow = new DataGridViewRow();//声明一行         
                    // Rows.Add returns the new row's index, which addresses the cells below. Cells
                    // are found by column name, so a renamed grid column throws at the first
                    // lookup.
                    int rowIndex = dgvCompare.Rows.Add(newRow);
                    dgvCompare.Rows[rowIndex].Cells["DWGCurrentNeededCompareFileName"].Value = sourceFile.Name;
                    dgvCompare.Rows[rowIndex].Cells["DWGCurrentNeededCompareFilePath"].Value = sourceFile.FullName;
                    dgvCompare.Rows[rowIndex].Cells["DWGHistoryNeededCompareFileName"].Value = (archiveFile == null) ? String.Empty : archiveFile.Name;
                    dgvCompare.Rows[rowIndex].Cells["DWGHistoryNeededCompareFilePath"].Value = (archiveFile == null) ? String.Empty : archiveFile.FullName;
                    dgvCompare.Rows[rowIndex].Cells["DWGCurrentResultCompareFileName"].Value = (currentFile == null) ? String.Empty : currentFile.Name;
                    dgvCompare.Rows[rowIndex].Cells["DWGCurrentResultCompareFilePath"].Value = (currentFile == null) ? String.Empty : currentFile.FullName;
                    dgvCompare.Rows[rowIndex].Cells["DWGHistoryResultCompareFileName"].Value = (archiveCompareFile == null) ? String.Empty : archiveCompareFile.Name;
                    dgvCompare.Rows[rowIndex].Cells["DWGHistoryResultCompareFilePath"].Value = (archiveCompareFile == null) ? String.Empty : archiveCompareFile.FullName;
                }
            }
        }

        /// <summary>
        /// Adds rows for current design files that have no archive counterpart. Both history cells
        /// pairs stay empty, and only the current compare-result list is searched.
        /// </summary>
        private void SmartMatchNewData(DataGridView dgvCompare)
        {
            LocalTaskListFolder localTaskListFolderDWGHistoryCompareResultExcelFile = new LocalTaskListFolder(m_DanJuFolderName);
            String XiangMuFolderPath = localTaskListFolderDWGHistoryCompareResultExcelFile.GetDanJuFolderPath();
            String ArchiveFolderPath = localTaskListFolderDWGHistoryCompareResultExcelFile.GetHistoryDesignBaseFolderPath();
            String CurrentDwgCompareResultFolderPath = localTaskListFolderDWGHistoryCompareResultExcelFile.GetCurrentDwgComparerResultBaseFolderPath();
            String ArchiveDwgCompareResultFolderPath = localTaskListFolderDWGHistoryCompareResultExcelFile.GetHistoryDwgComparerResultBaseFolderPath();

            List<FileInfo> CurrentDesignFiles = ListLocalFileLoad.LoadDesignFilesList(XiangMuFolderPath);
            List<FileInfo> ArchiveDesignFiles = ListLocalFileLoad.LoadDesignFilesList(ArchiveFolderPath);
            List<FileInfo> CurrentCompareFiles = ListLocalFileLoad.LoadDesignFilesList(CurrentDwgCompareResultFolderPath);
            List<FileInfo> ArchiveCompareFiles = ListLocalFileLoad.LoadDesignFilesList(ArchiveDwgCompareResultFolderPath);

            foreach (FileInfo sourceFile in CurrentDesignFiles)
            {
                if (!HasRepetedData(sourceFile, ArchiveDesignFiles))
                {
                    FileInfo currentFile = GetFileInfoFromFileInfoList(sourceFile, CurrentCompareFiles);
                    DataGridViewRow newRow = new DataGridViewRow();//声明一行         
                    int rowIndex = dgvCompare.Rows.Add(newRow);
                    dgvCompare.Rows[rowIndex].Cells["DWGCurrentNeededCompareFileName"].Value = sourceFile.Name;
                    dgvCompare.Rows[rowIndex].Cells["DWGCurrentNeededCompareFilePath"].Value = sourceFile.FullName;
                    dgvCompare.Rows[rowIndex].Cells["DWGHistoryNeededCompareFileName"].Value = String.Empty;
                    dgvCompare.Rows[rowIndex].Cells["DWGHistoryNeededCompareFilePath"].Value = String.Empty;
                    dgvCompare.Rows[rowIndex].Cells["DWGCurrentResultCompareFileName"].Value = (currentFile == null) ? String.Empty : currentFile.Name;
                    dgvCompare.Rows[rowIndex].Cells["DWGCurrentResultCompareFilePath"].Value = (currentFile == null) ? String.Empty : currentFile.FullName;
                    dgvCompare.Rows[rowIndex].Cells["DWGHistoryResultCompareFileName"].Value = String.Empty;
                    dgvCompare.Rows[rowIndex].Cells["DWGHistoryResultCompareFilePath"].Value = String.Empty;
                }
            }
        }

        /// <summary>
        /// This is the only pass that walks the archive list, so it is the only one that can add
        /// rows for design files gone from the current folder. Their current design and current
        /// result cells always stay empty.
        /// </summary>
        private void SmartMatchMissingData(DataGridView dgvCompare)
        {
            LocalTaskListFolder localTaskListFolderDWGHistoryCompareResultExcelFile = new LocalTaskListFolder(m_DanJuFolderName);
            String XiangMuFolderPath = localTaskListFolderDWGHistoryCompareResultExcelFile.GetDanJuFolderPath();
            String ArchiveFolderPath = localTaskListFolderDWGHistoryCompareResultExcelFile.GetHistoryDesignBaseFolderPath();
            String CurrentDwgCompareResultFolderPath = localTaskListFolderDWGHistoryCompareResultExcelFile.GetCurrentDwgComparerResultBaseFolderPath();
            String ArchiveDwgCompareResultFolderPath = localTaskListFolderDWGHistoryCompareResultExcelFile.GetHistoryDwgComparerResultBaseFolderPath();

            List<FileInfo> CurrentDesignFiles = ListLocalFileLoad.LoadDesignFilesList(XiangMuFolderPath);
            List<FileInfo> ArchiveDesignFiles = ListLocalFileLoad.LoadDesignFilesList(ArchiveFolderPath);
            List<FileInfo> CurrentCompareFiles = ListLocalFileLoad.LoadDesignFilesList(CurrentDwgCompareResultFolderPath);
            List<FileInfo> ArchiveCompareFiles = ListLocalFileLoad.LoadDesignFilesList(ArchiveDwgCompareResultFolderPath);

            foreach (FileInfo sourceFile in ArchiveDesignFiles)
            {
                // The lists are swapped compared with the other two passes: here an archive file
                // is tested against the current design list.
                if (!HasRepetedData(sourceFile, CurrentDesignFiles))
                {
                    // The result file is looked up only in the archive compare-result list, using
                    // the archive design file as the key.
                    FileInfo archiveCompareFile = GetFileInfoFromFileInfoList(sourceFile, ArchiveCompareFiles);
                    DataGridViewRow newRow = new DataGridViewRow();//声明一行         
                    int rowIndex = dgvCompare.Rows.Add(newRow);
                    dgvCompare.Rows[rowIndex].Cells["DWGCurrentNeededCompareFileName"].Value = String.Empty;
                    dgvCompare.Rows[rowIndex].Cells["DWGCurrentNeededCompareFilePath"].Value = String.Empty;
                    dgvCompare.Rows[rowIndex].Cells["DWGHistoryNeededCompareFileName"].Value = sourceFile.Name;
                    dgvCompare.Rows[rowIndex].Cells["DWGHistoryNeededCompareFilePath"].Value = sourceFile.FullName;
                    dgvCompare.Rows[rowIndex].Cells["DWGCurrentResultCompareFileName"].Value = String.Empty;
                    dgvCompare.Rows[rowIndex].Cells["DWGCurrentResultCompareFilePath"].Value = String.Empty;
                    dgvCompare.Rows[rowIndex].Cells["DWGHistoryResultCompareFileName"].Value = (archiveCompareFile == null) ? String.Empty : archiveCompareFile.Name;
                    dgvCompare.Rows[rowIndex].Cells["DWGHistoryResultCompareFilePath"].Value = (archiveCompareFile == null) ? String.Empty : archiveCompareFile.FullName;
                }
            }
        }
    }
}
