/*
 * Fills a DataGridView with one row per design file by pairing the files listed from the current
 * design folder with those from the history design folder of m_DanJuFolderName. StartMatch clears
 * the grid, then runs three passes in a fixed order: current files that have a history match,
 * current files without one, and history files without a current match. Each pass builds its own
 * LocalTaskListFolder and reloads its file lists, so the grid and the inherited folder name are
 * the only things the passes share. In all three passes, the four compare-result columns are set
 * to empty strings.
 */
using System;
using System.Collections.Generic;
using System.IO;

using System.Windows.Forms;

using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareLocalFile;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareSmartMatch
{
    public class SmartMatchWithDownLoad : SmartMatch
    {
        /// <summary>
        /// The three constructors only forward their arguments to SmartMatch. The passes below read
        /// only m_DanJuFolderName and the matching helpers from the base, so the constructor chosen
        /// must leave that folder name pointing at the intended folder.
        /// </summary>
        public SmartMatchWithDownLoad(string myDanJuBianHao,string myXiangMuBianHao,string myXiangMuZhangHao,string myXiangMuMingCheng):base(myDanJuBianHao,myXiangMuBianHao,myXiangMuZhangHao,myXiangMuMingCheng)
        {

        }


        public SmartMatchWithDownLoad(string myDanJuBianHao,string myXiangMuBianHao,string myXiangMuMingCheng):base(myDanJuBianHao,myXiangMuBianHao,myXiangMuMingCheng)
        { 

        }

        public SmartMatchWithDownLoad(string myDanJuFolderName):base(myDanJuFolderName)
        { 

        }



        /// <summary>
        /// Clearing the rows first means calling this again rebuilds the grid instead of adding to
        /// it. Any exception from a pass, including a column name the grid lacks, is rethrown as a
        /// plain Exception whose message is the 配置文件出错 prefix plus the original message. The
        /// original exception is not passed on as InnerException, and rows added before the failure
        /// stay in the grid.
        /// </summary>
        public void StartMatch(DataGridView dgvDwgCompare) 
        {
            try 
            {
                dgvDwgCompare.Rows.Clear();
                // The pass order sets the row order. For example, if only B is matched in both
                // lists, current {A,B} and history {B,C} give rows B, A, C.
                SmartMatchEqualData(dgvDwgCompare);
                SmartMatchNewData(dgvDwgCompare);
                SmartMatchMissingData(dgvDwgCompare);

            }catch(Exception ex)
            {
                throw new Exception("配置文件出错："+ex.Message);
            }
        }

        //应比较状态选择（当前待匹配文件）
        private void SmartMatchEqualData(DataGridView dgvCompare)
        {
            // Both the current and the history folder paths come from this object, which is built
            // from the inherited folder name.
            LocalTaskListFolder myDanJuPath = new LocalTaskListFolder(this.m_DanJuFolderName);

            string myHistoryDesignFolderName = myDanJuPath.GetHistoryDesignBaseFolderPath();

            string myCurrentDesignFolderName = myDanJuPath.GetDanJuFolderPath();


            // Both lists come from the same loader, so what counts as a design file is decided in
            // one place for both sides.
            List<FileInfo> myHistoryDesignList = ListLocalFileLoad.LoadDesignFilesList(myHistoryDesignFolderName);

            List<FileInfo> myCurrentDesignList = ListLocalFileLoad.LoadDesignFilesList(myCurrentDesignFolderName);
        

            //找出同时存在于当前路径与历史路径的文件
            foreach (FileInfo fi in myCurrentDesignList)
            {
                // The current file drives the row, and its history counterpart fills only the
                // history cells.
                if (HasRepetedData(fi, myHistoryDesignList))
                {

                    // The counterpart is looked up separately from the HasRepetedData test. If
                    // this lookup returns null, the history cells get empty strings instead of
                    // causing a NullReferenceException.
                    FileInfo myHistoryDesignFi = GetFileInfoFromFileInfoList(fi, myHistoryDesignList);

                    DataGridViewRow rowData = new DataGridViewRow();

                    // Rows.Add returns the new row's index, which is used to reach each cell by
                    // column name. If a column name is not in the grid, the cell indexer throws,
                    // which ends StartMatch.
                    int index = dgvCompare.Rows.Add(rowData);

                    dgvCompare.Rows[index].Cells["CurrentFileName"].Value = fi.Name;
                    dgvCompare.Rows[index].Cells["CurrentFilePath"].Value = fi.FullName;

                    dgvCompare.Rows[index].Cells["HistoryFileName"].Value = (myHistoryDesignFi == null) ? string.Empty : myHistoryDesignFi.Name;
                    dgvCompare.Rows[index].Cells["HistoryFilePath"].Value = (myHistoryDesignFi == null) ? string.Empty : myHistoryDesignFi.FullName;

                    // The compare columns are set explicitly so that every row in the grid holds a
                    // value there, not null.
                    dgvCompare.Rows[index].Cells["CurrentCompareFileName"].Value = string.Empty;

                    dgvCompare.Rows[index].Cells["CurrentCompareFilePath"].Value = string.Empty;

                    dgvCompare.Rows[index].Cells["HistoryCompareFileName"].Value = string.Empty;

                    dgvCompare.Rows[index].Cells["HistoryCompareFilePath"].Value = string.Empty;


                    

                }
            }


            
        }

        

        //当前比较状态(最新添加文件)
        private void SmartMatchNewData(DataGridView dgvCompare)
        {
            LocalTaskListFolder myDanJuPath = new LocalTaskListFolder(this.m_DanJuFolderName);
            string myHistoryDesignFolderName = myDanJuPath.GetHistoryDesignBaseFolderPath();

            string myCurrentDesignFolderName = myDanJuPath.GetDanJuFolderPath();

            string myCurrentDwgErrorFolderName = myDanJuPath.GetCurrentDwgComparerResultBaseFolderPath();

            string myCurrentPdfErrorFolderName = myDanJuPath.GetCurrentPdfCompareResultBaseFolderPath();

            string myHistoryDwgErrorFolderName = myDanJuPath.GetHistoryDwgComparerResultBaseFolderPath();

            string myHistoryPdfErrorFolderName = myDanJuPath.GetHistoryPdfCompareResultBaseFolderPath();


            List<FileInfo> myHistoryDesignList = ListLocalFileLoad.LoadDesignFilesList(myHistoryDesignFolderName);

            List<FileInfo> myCurrentDesignList = ListLocalFileLoad.LoadDesignFilesList(myCurrentDesignFolderName);

            List<FileInfo> myCurrentDwgErrorFileList = ListLocalFileLoad.LoadDesignFilesList(myCurrentDwgErrorFolderName);

            List<FileInfo> myCurrentPdfErrorList = ListLocalFileLoad.LoadDesignFilesList(myCurrentPdfErrorFolderName);

            List<FileInfo> myHistoryDwgErrorFileList = ListLocalFileLoad.LoadDesignFilesList(myHistoryDwgErrorFolderName);

            List<FileInfo> myHistoryPdfErrorList = ListLocalFileLoad.LoadDesignFilesList(myHistoryPdfErrorFolderName);


            //找出存在于当前路径，而不存在于 历史路径
            foreach (FileInfo fi in myCurrentDesignList)
            {
                // Only current files that HasRepetedData does not find in the history list get a
                // row here. The row carries only the current name and full path, and every other
                // cell is empty.
                if (!HasRepetedData(fi, myHistoryDesignList))
                {
                

                    DataGridViewRow rowData = new DataGridViewRow();

                    int index = dgvCompare.Rows.Add(rowData);

                    dgvCompare.Rows[index].Cells["CurrentFileName"].Value = fi.Name;
                    dgvCompare.Rows[index].Cells["CurrentFilePath"].Value = fi.FullName;

                    dgvCompare.Rows[index].Cells["HistoryFileName"].Value = string.Empty;

                    dgvCompare.Rows[index].Cells["HistoryFilePath"].Value = string.Empty;

                    dgvCompare.Rows[index].Cells["CurrentCompareFileName"].Value = string.Empty;

                    dgvCompare.Rows[index].Cells["CurrentCompareFilePath"].Value = string.Empty;

                    dgvCompare.Rows[index].Cells["HistoryCompareFileName"].Value = string.Empty;

                    dgvCompare.Rows[index].Cells["HistoryCompareFilePath"].Value = string.Empty;

                 



                }
            }

            
        }

        /// <summary>
        /// This pass mirrors the new-file pass with the roles swapped: it walks the history list
        /// and tests each file against the current list.
        /// </summary>
        private void SmartMatchMissingData(DataGridView dgvCompare) 
        {
            LocalTaskListFolder myDanJuPath = new LocalTaskListFolder(this.m_DanJuFolderName);
            string myHistoryDesignFolderName = myDanJuPath.GetHistoryDesignBaseFolderPath();

            string myCurrentDesignFolderName = myDanJuPath.GetDanJuFolderPath();

            string myCurrentDwgErrorFolderName = myDanJuPath.GetCurrentDwgComparerResultBaseFolderPath();

            string myCurrentPdfErrorFolderName = myDanJuPath.GetCurrentPdfCompareResultBaseFolderPath();

            string myHistoryDwgErrorFolderName = myDanJuPath.GetHistoryDwgComparerResultBaseFolderPath();

            string myHistoryPdfErrorFolderName = myDanJuPath.GetHistoryPdfCompareResultBaseFolderPath();


            List<FileInfo> myHistoryDesignList = ListLocalFileLoad.LoadDesignFilesList(myHistoryDesignFolderName);

            List<FileInfo> myCurrentDesignList = ListLocalFileLoad.LoadDesignFilesList(myCurrentDesignFolderName);

            List<FileInfo> myCurrentDwgErrorFileList = ListLocalFileLoad.LoadDesignFilesList(myCurrentDwgErrorFolderName);

            List<FileInfo> myCurrentPdfErrorList = ListLocalFileLoad.LoadDesignFilesList(myCurrentPdfErrorFolderName);

            List<FileInfo> myHistoryDwgErrorFileList = ListLocalFileLoad.LoadDesignFilesList(myHistoryDwgErrorFolderName);

            List<FileInfo> myHistoryPdfErrorList = ListLocalFileLoad.LoadDesignFilesList(myHistoryPdfErrorFolderName);

            //找出存在于历史路径，而不存在于当前路径
            foreach (FileInfo fi in myHistoryDesignList)
            {
                // A history file with no current match gives a row whose current and compare cells
                // are empty and whose history cells hold the file's name and full path.
                if (!HasRepetedData(fi, myCurrentDesignList))
                {
                    

                    DataGridViewRow rowData = new DataGridViewRow();

                    int index = dgvCompare.Rows.Add(rowData);

                    dgvCompare.Rows[index].Cells["CurrentFileName"].Value = string.Empty;

                    dgvCompare.Rows[index].Cells["CurrentFilePath"].Value = string.Empty;


                    dgvCompare.Rows[index].Cells["HistoryFileName"].Value = fi.Name;
                    dgvCompare.Rows[index].Cells["HistoryFilePath"].Value = fi.FullName;

                    dgvCompare.Rows[index].Cells["CurrentCompareFileName"].Value = string.Empty;

                    dgvCompare.Rows[index].Cells["CurrentCompareFilePath"].Value = string.Empty;

                    dgvCompare.Rows[index].Cells["HistoryCompareFileName"].Value = string.Empty;

                    dgvCompare.Rows[index].Cells["HistoryCompareFilePath"].Value = string.Empty;

                   

                }
            }


            
        }
    }
}
