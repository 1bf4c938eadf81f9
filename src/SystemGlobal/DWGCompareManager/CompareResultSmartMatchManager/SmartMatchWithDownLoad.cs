/*
 * Fills a file-comparison grid with one row per design file by sorting the files of the current
 * document folder and its history folder into three groups. StartMatch clears the grid, then runs
 * the matched, new-only and history-only passes in that order, so rows always appear grouped in
 * that sequence. Each pass builds its own LocalTaskListFolder from the inherited m_DanJuFolderName
 * and reloads the file lists, so the three passes read the folders independently. Whether two
 * files count as the same is decided by the inherited HasRepetedData, and the paired history file
 * comes from GetFileInfoFromFileInfoList. Every row sets all eight named cells, leaving the four
 * result cells empty.
 */
using System;
using System.Collections.Generic;
using System.IO;

using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareLocalFile;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager;
using System.Windows.Forms;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.CompareResultSmartMatchManager
{
    /// <summary>
    /// Adds no state of its own; each constructor only forwards its arguments to the matching
    /// SmartMatch constructor, which supplies the folder name the passes read.
    /// </summary>
    public class SmartMatchWithDownLoad:SmartMatch
    {
        public SmartMatchWithDownLoad(string myDanJuBianHao, string myXiangMuBianHao,string myXiangMuZhangHao, string myXiangMuMingCheng)
            :base(myDanJuBianHao,myXiangMuBianHao,myXiangMuZhangHao,myXiangMuMingCheng)
        {

        }
        
        public SmartMatchWithDownLoad(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuMingCheng)
            :base(myDanJuBianHao,myXiangMuBianHao,myXiangMuMingCheng)
        {

        }

         public SmartMatchWithDownLoad(string myDanJuFolderName)
            :base( myDanJuFolderName)
        {

        }
         /// <summary>
         /// Rebuilds the grid from scratch; calling it twice gives the same rows, not duplicates,
         /// because the clear runs first. Example: with current files A and B and history files B
         /// and C, where B is reported as repeated, the rows come out as B (both sides), then A
         /// (current only), then C (history only).
         /// </summary>
         public void StartMatch(DataGridView dgvDwgCompare)
         {
             try
             {
                 // Clearing first is what keeps repeated calls from stacking old rows under new
                 // ones.
                 dgvDwgCompare.Rows.Clear();
                 SmartMatchEqualData(dgvDwgCompare);
                 SmartMatchNewData(dgvDwgCompare);
                 SmartMatchMissingData(dgvDwgCompare);
             }
             catch (Exception ex)
             {
                 // Any failure in any pass, including a missing column name in the grid, surfaces
                 // as a plain Exception carrying a fixed prefix plus the caught message; the
                 // caught exception's type and stack are not carried over, and rows added before
                 // the failure stay in the grid.
                 throw new Exception("配置文件出错：" + ex.Message);
             }
         }

         /// <summary>
         /// Adds a row for each current file that also has a counterpart in the history folder,
         /// pairing it with that history file.
         /// </summary>
         private void SmartMatchEqualData(DataGridView dgvCompare)
        {
            LocalTaskListFolder tempLocalTaskListFolder = new LocalTaskListFolder(this.m_DanJuFolderName);
            string tempHistoryDesignBasePath = tempLocalTaskListFolder.GetHistoryDesignBaseFolderPath();
            string tempCurrentDesignBasePath = tempLocalTaskListFolder.GetDanJuFolderPath();

            List<FileInfo> tempHistoryDesignList = ListLocalFileLoad.LoadDesignFilesList(tempHistoryDesignBasePath);
            List<FileInfo> tempCurrentDesignList = ListLocalFileLoad.LoadDesignFilesList(tempCurrentDesignBasePath);
            // Walks the current list, so the row order follows the order LoadDesignFilesList
            // returns for the current folder.
            foreach (FileInfo item in tempCurrentDesignList)
            {
                if (this.HasRepetedData(item, tempHistoryDesignList) == true)
                {
                    // The lookup result is null-checked below, so a file that HasRepetedData
                    // reports as repeated but that this lookup cannot return still gets a row with
                    // empty history cells instead of throwing.
                    FileInfo tempHistoryFileInfo = this.GetFileInfoFromFileInfoList(item, tempHistoryDesignList);

                    DataGridViewRow dgvr = new DataGridViewRow();
                    // Rows.Add returns the new row's index, and the cells are then reached through
                    // that index; the grid must define every column named here, or the string
                    // indexer throws.
                    int rowIndex = dgvCompare.Rows.Add(dgvr);
                    dgvCompare.Rows[rowIndex].Cells["DWGCurrentNeededCompareFileName"].Value = item.Name;
                    dgvCompare.Rows[rowIndex].Cells["DWGCurrentNeededCompareFilePath"].Value = item.FullName;

                    dgvCompare.Rows[rowIndex].Cells["DWGHistoryNeededCompareFileName"].Value = tempHistoryFileInfo == null ? string.Empty : tempHistoryFileInfo.Name;
                    dgvCompare.Rows[rowIndex].Cells["DWGHistoryNeededCompareFilePath"].Value = tempHistoryFileInfo == null ? string.Empty : tempHistoryFileInfo.FullName;

                    // Result cells start empty for every row, so later steps can tell an
                    // uncompared pair from a compared one.
                    dgvCompare.Rows[rowIndex].Cells["DWGCurrentResultCompareFileName"].Value = string.Empty;
                    dgvCompare.Rows[rowIndex].Cells["DWGCurrentResultCompareFilePath"].Value = string.Empty;

                    dgvCompare.Rows[rowIndex].Cells["DWGHistoryResultCompareFileName"].Value = string.Empty;
                    dgvCompare.Rows[rowIndex].Cells["DWGHistoryResultCompareFilePath"].Value = string.Empty;
                }
            }
        }

         /// <summary>
         /// Adds a row for each current file with no counterpart in history, filling only the
         /// current-side cells.
         /// </summary>
         private void SmartMatchNewData(DataGridView dgvCompare)
         {
            LocalTaskListFolder tempLocalTaskListFolder = new LocalTaskListFolder(this.m_DanJuFolderName);
            string tempHistoryDesignBasePath = tempLocalTaskListFolder.GetHistoryDesignBaseFolderPath();
            string tempCurrentDesignBasePath = tempLocalTaskListFolder.GetDanJuFolderPath();

            List<FileInfo> tempHistoryDesignList = ListLocalFileLoad.LoadDesignFilesList(tempHistoryDesignBasePath);
            List<FileInfo> tempCurrentDesignList = ListLocalFileLoad.LoadDesignFilesList(tempCurrentDesignBasePath);

            string tempCurrentDwgCompareBasePath = tempLocalTaskListFolder.GetCurrentDwgComparerResultBaseFolderPath();
            string tempCurrentPdfCompareBasePath = tempLocalTaskListFolder.GetCurrentPdfCompareResultBaseFolderPath();
            string tempHistoryDwgCompareBasePath = tempLocalTaskListFolder.GetHistoryDwgComparerResultBaseFolderPath();
            string tempHistoryPdfCompareBasePath = tempLocalTaskListFolder.GetHistoryPdfCompareResultBaseFolderPath();
            List<FileInfo> tempCurrentDwgCompareResultList = ListLocalFileLoad.LoadDesignFilesList(tempCurrentDwgCompareBasePath);
            List<FileInfo> tempHistoryDwgCompareResultList = ListLocalFileLoad.LoadDesignFilesList(tempHistoryDwgCompareBasePath);
            List<FileInfo> tempCurrentPdfCompareResultList = ListLocalFileLoad.LoadDesignFilesList(tempCurrentPdfCompareBasePath);
            List<FileInfo> tempHistoryPdfCompareResultList = ListLocalFileLoad.LoadDesignFilesList(tempHistoryPdfCompareBasePath);
            foreach (FileInfo item in tempCurrentDesignList)
            {
                // Same test as the matched pass but negated, so each current file lands in exactly
                // one of these two passes as long as HasRepetedData gives the same answer both
                // times.
                if (this.HasRepetedData(item, tempHistoryDesignList) == false)
                {
                    DataGridViewRow dgvr = new DataGridViewRow();
                    int rowIndex = dgvCompare.Rows.Add(dgvr);
                    dgvCompare.Rows[rowIndex].Cells["DWGCurrentNeededCompareFileName"].Value = item.Name;
                    dgvCompare.Rows[rowIndex].Cells["DWGCurrentNeededCompareFilePath"].Value = item.FullName;

                    dgvCompare.Rows[rowIndex].Cells["DWGHistoryNeededCompareFileName"].Value = string.Empty;
                    dgvCompare.Rows[rowIndex].Cells["DWGHistoryNeededCompareFilePath"].Value = string.Empty;

                    dgvCompare.Rows[rowIndex].Cells["DWGCurrentResultCompareFileName"].Value = string.Empty;
                    dgvCompare.Rows[rowIndex].Cells["DWGCurrentResultCompareFilePath"].Value = string.Empty;

                    dgvCompare.Rows[rowIndex].Cells["DWGHistoryResultCompareFileName"].Value = string.Empty;
                    dgvCompare.Rows[rowIndex].Cells["DWGHistoryResultCompareFilePath"].Value = string.Empty;
                }
            }
        }
         /// <summary>
         /// Adds a row for each history file with no counterpart among the current files, filling
         /// only the history-side cells.
         /// </summary>
         private void SmartMatchMissingData(DataGridView dgvCompare)
         {
            LocalTaskListFolder tempLocalTaskListFolder = new LocalTaskListFolder(this.m_DanJuFolderName);
            string tempHistoryDesignBasePath = tempLocalTaskListFolder.GetHistoryDesignBaseFolderPath();
            string tempCurrentDesignBasePath = tempLocalTaskListFolder.GetDanJuFolderPath();

            List<FileInfo> tempHistoryDesignList = ListLocalFileLoad.LoadDesignFilesList(tempHistoryDesignBasePath);
            List<FileInfo> tempCurrentDesignList = ListLocalFileLoad.LoadDesignFilesList(tempCurrentDesignBasePath);

            string tempCurrentDwgCompareBasePath = tempLocalTaskListFolder.GetCurrentDwgComparerResultBaseFolderPath();
            string tempCurrentPdfCompareBasePath = tempLocalTaskListFolder.GetCurrentPdfCompareResultBaseFolderPath();
            string tempHistoryDwgCompareBasePath = tempLocalTaskListFolder.GetHistoryDwgComparerResultBaseFolderPath();
            string tempHistoryPdfCompareBasePath = tempLocalTaskListFolder.GetHistoryPdfCompareResultBaseFolderPath();
            List<FileInfo> tempCurrentDwgCompareResultList = ListLocalFileLoad.LoadDesignFilesList(tempCurrentDwgCompareBasePath);
            List<FileInfo> tempHistoryDwgCompareResultList = ListLocalFileLoad.LoadDesignFilesList(tempHistoryDwgCompareBasePath);
            List<FileInfo> tempCurrentPdfCompareResultList = ListLocalFileLoad.LoadDesignFilesList(tempCurrentPdfCompareBasePath);
            List<FileInfo> tempHistoryPdfCompareResultList = ListLocalFileLoad.LoadDesignFilesList(tempHistoryPdfCompareBasePath);
            // Iterates the history list and checks it against the current list, the reverse of the
            // other two passes, so history files that were matched already are not listed again.
            foreach (FileInfo item in tempHistoryDesignList)
            {
                if (this.HasRepetedData(item, tempCurrentDesignList) == false)
                {
                    DataGridViewRow dgvr = new DataGridViewRow();
                    int rowIndex = dgvCompare.Rows.Add(dgvr);
                    // Current-side cells stay empty here, which is how a history-only row differs
                    // from a new-only row in the grid.
                    dgvCompare.Rows[rowIndex].Cells["DWGCurrentNeededCompareFileName"].Value = string.Empty;
                    dgvCompare.Rows[rowIndex].Cells["DWGCurrentNeededCompareFilePath"].Value = string.Empty;

                    dgvCompare.Rows[rowIndex].Cells["DWGHistoryNeededCompareFileName"].Value = item.Name;
                    dgvCompare.Rows[rowIndex].Cells["DWGHistoryNeededCompareFilePath"].Value = item.FullName;

                    dgvCompare.Rows[rowIndex].Cells["DWGCurrentResultCompareFileName"].Value = string.Empty;
                    dgvCompare.Rows[rowIndex].Cells["DWGCurrentResultCompareFilePath"].Value = string.Empty;

                    dgvCompare.Rows[rowIndex].Cells["DWGHistoryResultCompareFileName"].Value = string.Empty;
                    dgvCompare.Rows[rowIndex].Cells["DWGHistoryResultCompareFilePath"].Value = string.Empty;
                }
            }
        }
    }
}
