/*
 * Fills a DataGridView with one row per design file by matching the current and history design
 * folders of m_DanJuFolderName. Each row also gets the DWG compare-result file that
 * GetFileInfoFromFileInfoList returns for its design file from the current and history result
 * folders. StartMatch clears the grid and runs three passes in order: current files with a history
 * match, current files without one, then history files without a current match. Each pass rebuilds
 * its own LocalTaskListFolder and file lists, so the grid is the only state they share. The
 * current result columns are filled only on rows that have a current file, and the history result
 * columns only on rows that have a history file.
 */
using System;
using System.Collections.Generic;
using System.IO;

using System.Windows.Forms;

using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareLocalFile;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareSmartMatch
{
    public class SmartMatchWithDwgCompare : SmartMatch
    {
        /// <summary>
        /// All three constructors only forward to SmartMatch. The passes depend solely on the
        /// inherited m_DanJuFolderName and the base matching helpers.
        /// </summary>
        public SmartMatchWithDwgCompare(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuZhangHao, string myXiangMuMingCheng) : base(myDanJuBianHao, myXiangMuBianHao, myXiangMuZhangHao, myXiangMuMingCheng)
        {

        }


        public SmartMatchWithDwgCompare(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuMingCheng) : base(myDanJuBianHao, myXiangMuBianHao, myXiangMuMingCheng)
        {

        }

        public SmartMatchWithDwgCompare(string myDanJuFolderName) : base(myDanJuFolderName)
        {

        }



        /// <summary>
        /// Clearing first makes each call a full rebuild. A failure in any pass is rethrown with
        /// the 配置文件出错 prefix and only the original message text, and rows added before the failure
        /// remain in the grid.
        /// </summary>
        public void StartMatch(DataGridView dgvDwgCompare)
        {
            try
            {
                dgvDwgCompare.Rows.Clear();
                // Rows come out grouped by pass. For example, if only B is matched, current {A,B}
                // and history {B,C} give B first, then A, then C.
                SmartMatchEqualData(dgvDwgCompare);
                SmartMatchNewData(dgvDwgCompare);
                SmartMatchMissingData(dgvDwgCompare);

            }
            catch (Exception ex)
            {
                throw new Exception("配置文件出错：" + ex.Message);
            }
        }

        //应比较状态选择（当前待匹配文件）
        private void SmartMatchEqualData(DataGridView dgvCompare)
        {
            // Each pass derives all four folder paths again from this object, built from the
            // inherited folder name.
            LocalTaskListFolder myDanJuPath = new LocalTaskListFolder(this.m_DanJuFolderName);
            

            string myCurrentDesignFolderName = myDanJuPath.GetDanJuFolderPath();
            string myHistoryDesignFolderName = myDanJuPath.GetHistoryDesignBaseFolderPath();

            // Besides the two design folders, the current and history DWG compare-result folders
            // are listed. Their files are matched to design files with the same lookup used for
            // the history counterpart.
            string myCurrentDwgErrorFolderName = myDanJuPath.GetCurrentDwgComparerResultBaseFolderPath();
            string myHistoryDwgErrorFolderName = myDanJuPath.GetHistoryDwgComparerResultBaseFolderPath();


            List<FileInfo> myCurrentDesignList = ListLocalFileLoad.LoadDesignFilesList(myCurrentDesignFolderName);
            List<FileInfo> myHistoryDesignList = ListLocalFileLoad.LoadDesignFilesList(myHistoryDesignFolderName);


            List<FileInfo> myCurrentDwgErrorFileList = ListLocalFileLoad.LoadDesignFilesList(myCurrentDwgErrorFolderName);
            List<FileInfo> myHistoryDwgErrorFileList = ListLocalFileLoad.LoadDesignFilesList(myHistoryDwgErrorFolderName);




            //找出同时存在于当前路径与历史路径的文件
            foreach (FileInfo fi in myCurrentDesignList)
            {
                // A row is added only when the current file is also found in the history design
                // list.
                if (HasRepetedData(fi, myHistoryDesignList))
                {

                    // All three lookups use the current design file as the key, even for the
                    // history lists. For example, if a drawing has a match in the current result
                    // folder only, the CurrentCompare cells get that file's name and path and the
                    // HistoryCompare cells stay empty.
                    FileInfo myHistoryDesignFi = GetFileInfoFromFileInfoList(fi, myHistoryDesignList);
                    FileInfo myCurrentDwgErrorFi = GetFileInfoFromFileInfoList(fi, myCurrentDwgErrorFileList);
                    FileInfo myHistoryDwgErrorFi = GetFileInfoFromFileInfoList(fi, myHistoryDwgErrorFileList);

                    


                    DataGridViewRow rowData = new DataGridViewRow();

                    // The returned index addresses the new row. Every column named below must
                    // exist in the grid, or the cell indexer throws and StartMatch rethrows.
                    int index = dgvCompare.Rows.Add(rowData);

                    dgvCompare.Rows[index].Cells["CurrentFileName"].Value = fi.Name;
                    dgvCompare.Rows[index].Cells["CurrentFilePath"].Value = fi.FullName;


                    dgvCompare.Rows[index].Cells["HistoryFileName"].Value = (myHistoryDesignFi == null) ? string.Empty : myHistoryDesignFi.Name;
                    dgvCompare.Rows[index].Cells["HistoryFilePath"].Value = (myHistoryDesignFi == null) ? string.Empty : myHistoryDesignFi.FullName;


                    // A null lookup result is written as an empty string, so the grid never holds
                    // null in these columns.
                    dgvCompare.Rows[index].Cells["CurrentCompareFileName"].Value = (myCurrentDwgErrorFi == null) ? string.Empty : myCurrentDwgErrorFi.Name;
                        
                    dgvCompare.Rows[index].Cells["CurrentCompareFilePath"].Value = (myCurrentDwgErrorFi == null) ? string.Empty : myCurrentDwgErrorFi.FullName;

                    dgvCompare.Rows[index].Cells["HistoryCompareFileName"].Value = (myHistoryDwgErrorFi == null) ? string.Empty : myHistoryDwgErrorFi.Name;

                    dgvCompare.Rows[index].Cells["HistoryCompareFilePath"].Value = (myHistoryDwgErrorFi == null) ? string.Empty : myHistoryDwgErrorFi.FullName;




                }
            }



        }



        //当前比较状态(最新添加文件)
        private void SmartMatchNewData(DataGridView dgvCompare)
        {
            LocalTaskListFolder myDanJuPath = new LocalTaskListFolder(this.m_DanJuFolderName);
          
            string myCurrentDesignFolderName = myDanJuPath.GetDanJuFolderPath();
            string myHistoryDesignFolderName = myDanJuPath.GetHistoryDesignBaseFolderPath();
            string myCurrentDwgErrorFolderName = myDanJuPath.GetCurrentDwgComparerResultBaseFolderPath();
            string myHistoryDwgErrorFolderName = myDanJuPath.GetHistoryDwgComparerResultBaseFolderPath();

            
            List<FileInfo> myCurrentDesignList = ListLocalFileLoad.LoadDesignFilesList(myCurrentDesignFolderName);
            List<FileInfo> myHistoryDesignList = ListLocalFileLoad.LoadDesignFilesList(myHistoryDesignFolderName);
            List<FileInfo> myCurrentDwgErrorFileList = ListLocalFileLoad.LoadDesignFilesList(myCurrentDwgErrorFolderName);
            List<FileInfo> myHistoryDwgErrorFileList = ListLocalFileLoad.LoadDesignFilesList(myHistoryDwgErrorFolderName);

            


            //找出存在于当前路径，而不存在于 历史路径
            foreach (FileInfo fi in myCurrentDesignList)
            {
                // These files have no history design counterpart, so their history name and path
                // cells are always empty.
                if (!HasRepetedData(fi, myHistoryDesignList))
                {
                    // Only the current result folder is searched for a new file, which leaves the
                    // HistoryCompare cells of these rows empty.
                    FileInfo myCurrentDwgErrorFi = GetFileInfoFromFileInfoList(fi, myCurrentDwgErrorFileList);

                    DataGridViewRow rowData = new DataGridViewRow();

                    int index = dgvCompare.Rows.Add(rowData);

                    dgvCompare.Rows[index].Cells["CurrentFileName"].Value = fi.Name;
                    dgvCompare.Rows[index].Cells["CurrentFilePath"].Value = fi.FullName;

                    dgvCompare.Rows[index].Cells["HistoryFileName"].Value = string.Empty;

                    dgvCompare.Rows[index].Cells["HistoryFilePath"].Value = string.Empty;

                    dgvCompare.Rows[index].Cells["CurrentCompareFileName"].Value = (myCurrentDwgErrorFi == null) ? string.Empty : myCurrentDwgErrorFi.Name;

                    dgvCompare.Rows[index].Cells["CurrentCompareFilePath"].Value = (myCurrentDwgErrorFi == null) ? string.Empty : myCurrentDwgErrorFi.FullName;

                    dgvCompare.Rows[index].Cells["HistoryCompareFileName"].Value = string.Empty;

                    dgvCompare.Rows[index].Cells["HistoryCompareFilePath"].Value = string.Empty;

                    

                }
            }


        }

        /// <summary>
        /// This pass mirrors the new-file pass: it walks the history design list and keeps the
        /// files that have no match in the current list.
        /// </summary>
        private void SmartMatchMissingData(DataGridView dgvCompare)
        {
            LocalTaskListFolder myDanJuPath = new LocalTaskListFolder(this.m_DanJuFolderName);
            
            string myCurrentDesignFolderName = myDanJuPath.GetDanJuFolderPath();
            string myHistoryDesignFolderName = myDanJuPath.GetHistoryDesignBaseFolderPath();
            string myCurrentDwgErrorFolderName = myDanJuPath.GetCurrentDwgComparerResultBaseFolderPath();
            string myHistoryDwgErrorFolderName = myDanJuPath.GetHistoryDwgComparerResultBaseFolderPath();

            
            List<FileInfo> myCurrentDesignList = ListLocalFileLoad.LoadDesignFilesList(myCurrentDesignFolderName);
            List<FileInfo> myHistoryDesignList = ListLocalFileLoad.LoadDesignFilesList(myHistoryDesignFolderName);
            List<FileInfo> myCurrentDwgErrorFileList = ListLocalFileLoad.LoadDesignFilesList(myCurrentDwgErrorFolderName);
            List<FileInfo> myHistoryDwgErrorFileList = ListLocalFileLoad.LoadDesignFilesList(myHistoryDwgErrorFolderName);

            //找出存在于历史路径，而不存在于当前路径
            foreach (FileInfo fi in myHistoryDesignList)
            {
                if (!HasRepetedData(fi, myCurrentDesignList))
                {
                    // There is no current file for these rows, so the history design file itself
                    // is the key for the history result lookup, and the CurrentCompare cells stay
                    // empty.
                    FileInfo myHistDwgErrorFi = GetFileInfoFromFileInfoList(fi, myHistoryDwgErrorFileList);

                    DataGridViewRow rowData = new DataGridViewRow();

                    int index = dgvCompare.Rows.Add(rowData);

                    dgvCompare.Rows[index].Cells["CurrentFileName"].Value = string.Empty;

                    dgvCompare.Rows[index].Cells["CurrentFilePath"].Value = string.Empty;


                    dgvCompare.Rows[index].Cells["HistoryFileName"].Value = fi.Name;
                    dgvCompare.Rows[index].Cells["HistoryFilePath"].Value = fi.FullName;

                    dgvCompare.Rows[index].Cells["CurrentCompareFileName"].Value = string.Empty;

                    dgvCompare.Rows[index].Cells["CurrentCompareFilePath"].Value = string.Empty;

                    dgvCompare.Rows[index].Cells["HistoryCompareFileName"].Value = (myHistDwgErrorFi == null) ? string.Empty : myHistDwgErrorFi.Name;

                    dgvCompare.Rows[index].Cells["HistoryCompareFilePath"].Value = (myHistDwgErrorFi == null) ? string.Empty : myHistDwgErrorFi.FullName;



                }
            }



        }



    }
}
