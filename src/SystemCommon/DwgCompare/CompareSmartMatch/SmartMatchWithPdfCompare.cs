/*
 * Fills a DataGridView with one row per PDF file found under the current and history PDF
 * compare-result base folders. CompareFolder pairs their subfolders, and CompareFile pairs the
 * files inside each subfolder listed as shared. StartMatch clears the grid and runs three passes
 * in order: shared subfolders, subfolders listed as new (read from the current base), and
 * subfolders listed as missing (read from the history base). Each row stores the subfolder name in
 * the DWG name columns, the PDF names and full paths, and a CompareType. CompareType is 0 for
 * files from GetSubSameFiles, 1 for files from GetSubNewingFiles or a new subfolder, and -1 for
 * files from GetSubMissingFiles or a missing subfolder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareLocalFile;

using CKB.DotNet.CSharpLib.Compare;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.CompareSmartMatch
{
    public class SmartMatchWithPdfCompare : SmartMatch
    {
        /// <summary>
        /// The constructors only forward to SmartMatch. Everything below is driven by the inherited
        /// m_DanJuFolderName.
        /// </summary>
        public SmartMatchWithPdfCompare(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuZhangHao, string myXiangMuMingCheng) : base(myDanJuBianHao, myXiangMuBianHao, myXiangMuZhangHao, myXiangMuMingCheng)
        {

        }


        public SmartMatchWithPdfCompare(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuMingCheng) : base(myDanJuBianHao, myXiangMuBianHao, myXiangMuMingCheng)
        {

        }

        public SmartMatchWithPdfCompare(string myDanJuFolderName) : base(myDanJuFolderName)
        {

        }



        /// <summary>
        /// Clearing first makes each call a full rebuild, and rows added before a failure stay in
        /// the grid.
        /// </summary>
        public void StartMatch(DataGridView dgvDwgCompare)
        {
            try
            {
                dgvDwgCompare.Rows.Clear();
                SmartMatchEqualData(dgvDwgCompare);
                SmartMatchNewData(dgvDwgCompare);
                SmartMatchMissingData(dgvDwgCompare);

            }
            catch (Exception ex)
            {
                // Unlike the DWG matchers, this message embeds ex.ToString(), so the exception
                // type and stack trace text become part of the new message after the 匹配文件出错
                // prefix.
                throw new Exception("匹配文件出错：" + ex.ToString());
            }
        }

        //应比较状态选择（当前待匹配文件）
        private void SmartMatchEqualData(DataGridView dgvCompare)
        {
            LocalTaskListFolder myDanJuPath = new LocalTaskListFolder(this.m_DanJuFolderName);


            // Despite the variable names, both folders here are PDF compare-result base folders,
            // not design folders.
            string myCurrentDesignFolderName = myDanJuPath.GetCurrentPdfCompareResultBaseFolderPath();
            string myHistoryDesignFolderName = myDanJuPath.GetHistoryPdfCompareResultBaseFolderPath();

            //获取文件夹的比较结果
            CompareFolder myCmpFolder = new CompareFolder(myHistoryDesignFolderName, myCurrentDesignFolderName);

            //history 与 current 重复文件夹的列表
            List<string> mySubSameFolderNames = myCmpFolder.GetSubSameFolderNames();



            foreach (string subFolder in mySubSameFolderNames)
            {
                // Paths are joined with a literal backslash, so a base R and subfolder S give R\S.
                // The same joining is used for the file paths written to the grid.
                string mySubHistoryFolder = myHistoryDesignFolderName + "\\" + subFolder;
                string mySubCurrentFolder = myCurrentDesignFolderName + "\\" + subFolder;

                //文件夹下的内容进行比较
                CompareFile myCmpFile = new CompareFile(mySubHistoryFolder, mySubCurrentFolder);

                //代表文件有修订有差错
                List<string> mySubSameFiles = myCmpFile.GetSubSameFiles();

                //代表该文件缺失（历史S文件存在，当前文件缺失）
                List<string> mySubMissingFiles = myCmpFile.GetSubMissingFiles();

                //代表该文件添加（当前文件添加，历史S文件缺失）
                List<string> mySubNewingFiles = myCmpFile.GetSubNewingFiles();


                
                // Each file from GetSubSameFiles gets a row with the same name on both sides,
                // paths built under both subfolders, and CompareType 0.
                foreach (string subFile in mySubSameFiles)
                {
                    DataGridViewRow rowData = new DataGridViewRow();

                    int index = dgvCompare.Rows.Add(rowData);

                    // The DWG name columns hold the subfolder name, not a file name, so every row
                    // from one subfolder shares the same DWG values.
                    dgvCompare.Rows[index].Cells["HistoryCompareFileNameDWG"].Value = subFolder;
                    dgvCompare.Rows[index].Cells["CurrentCompareFileNameDWG"].Value = subFolder;

                    dgvCompare.Rows[index].Cells["HistoryCompareFileNamePDF"].Value = subFile;

                    dgvCompare.Rows[index].Cells["CurrentCompareFileNamePDF"].Value = subFile;

                    dgvCompare.Rows[index].Cells["HistoryCompareFilePathPDF"].Value = mySubHistoryFolder+"\\"+subFile;

                    dgvCompare.Rows[index].Cells["CurrentCompareFilePathPDF"].Value = mySubCurrentFolder+"\\"+ subFile;

                    dgvCompare.Rows[index].Cells["CompareType"].Value = 0;

                                      
                }


                // A file listed as missing keeps the subfolder name on both DWG columns, because
                // the subfolder exists on both sides. Only its PDF cells on the current side are
                // empty, and it gets CompareType -1.
                foreach (string subFile in mySubMissingFiles)
                {

                    DataGridViewRow rowData = new DataGridViewRow();

                    int index = dgvCompare.Rows.Add(rowData);

                    dgvCompare.Rows[index].Cells["HistoryCompareFileNameDWG"].Value = subFolder;
                    dgvCompare.Rows[index].Cells["CurrentCompareFileNameDWG"].Value = subFolder;

                    dgvCompare.Rows[index].Cells["HistoryCompareFileNamePDF"].Value = subFile;

                    dgvCompare.Rows[index].Cells["CurrentCompareFileNamePDF"].Value = string.Empty;

                    dgvCompare.Rows[index].Cells["HistoryCompareFilePathPDF"].Value = mySubHistoryFolder + "\\" + subFile;

                    dgvCompare.Rows[index].Cells["CurrentCompareFilePathPDF"].Value = string.Empty;

                    dgvCompare.Rows[index].Cells["CompareType"].Value = -1;



                }


                // A file listed as new is the reverse case: the history PDF cells are empty, the
                // current path is built under the current subfolder, and CompareType is 1.
                foreach (string subFile in mySubNewingFiles)
                {


                    DataGridViewRow rowData = new DataGridViewRow();

                    int index = dgvCompare.Rows.Add(rowData);

                    dgvCompare.Rows[index].Cells["HistoryCompareFileNameDWG"].Value = subFolder;
                    dgvCompare.Rows[index].Cells["CurrentCompareFileNameDWG"].Value = subFolder;

                    dgvCompare.Rows[index].Cells["HistoryCompareFileNamePDF"].Value = string.Empty;

                    dgvCompare.Rows[index].Cells["CurrentCompareFileNamePDF"].Value = subFile;

                    dgvCompare.Rows[index].Cells["HistoryCompareFilePathPDF"].Value = string.Empty;

                    dgvCompare.Rows[index].Cells["CurrentCompareFilePathPDF"].Value = mySubCurrentFolder + "\\" + subFile;

                    dgvCompare.Rows[index].Cells["CompareType"].Value = 1;


                }
            }



        }

      
       

        //当前比较状态(最新添加文件夹)
        private void SmartMatchNewData(DataGridView dgvCompare)
        {
            // Subfolders listed as new are not run through CompareFile. Each file directly inside
            // them becomes a CompareType 1 row.
            LocalTaskListFolder myDanJuPath = new LocalTaskListFolder(this.m_DanJuFolderName);

            string myCurrentDesignFolderName = myDanJuPath.GetCurrentPdfCompareResultBaseFolderPath();
            string myHistoryDesignFolderName = myDanJuPath.GetHistoryPdfCompareResultBaseFolderPath();

            //获取文件夹的比较结果
            CompareFolder myCmpFolder=new CompareFolder(myHistoryDesignFolderName,myCurrentDesignFolderName);

            //history 与 current 新添加文件夹的列表
            List<string> mySubNewingFolderNames=myCmpFolder.GetSubNewingFolders();
            foreach (string subFolder in mySubNewingFolderNames)
            {
                string mySubCurrentFolder = myCurrentDesignFolderName + "\\" + subFolder;

                // Skipping a listed name that has no folder under the current base avoids the
                // DirectoryNotFoundException that Directory.GetFiles would throw for it.
                if (Directory.Exists(mySubCurrentFolder)) 
                {
                    // Directory.GetFiles returns full paths of files directly inside the folder,
                    // not in nested folders. So subFile is already the full path, and only its
                    // file name is taken for the name column.
                    string[] mySubCurrentFiles = Directory.GetFiles(mySubCurrentFolder);
                    foreach (string subFile in mySubCurrentFiles)
                    {
                        string mySubCurrentFileName = Path.GetFileName(subFile);


                        DataGridViewRow rowData = new DataGridViewRow();

                        int index = dgvCompare.Rows.Add(rowData);

                        // The history DWG column is empty because this subfolder has no history
                        // counterpart.
                        dgvCompare.Rows[index].Cells["HistoryCompareFileNameDWG"].Value = string.Empty;
                        dgvCompare.Rows[index].Cells["CurrentCompareFileNameDWG"].Value = subFolder;

                        dgvCompare.Rows[index].Cells["HistoryCompareFileNamePDF"].Value = string.Empty;

                        dgvCompare.Rows[index].Cells["CurrentCompareFileNamePDF"].Value = mySubCurrentFileName;

                        dgvCompare.Rows[index].Cells["HistoryCompareFilePathPDF"].Value = string.Empty;

                        dgvCompare.Rows[index].Cells["CurrentCompareFilePathPDF"].Value = subFile;

                        dgvCompare.Rows[index].Cells["CompareType"].Value = 1;
                        
                    }
                
                }


            }
                       

        }

        /// <summary>
        /// This pass mirrors the new-subfolder pass. It reads subfolders listed as missing from the
        /// history base and writes every file in them as a CompareType -1 row.
        /// </summary>
        private void SmartMatchMissingData(DataGridView dgvCompare)
        {
            LocalTaskListFolder myDanJuPath = new LocalTaskListFolder(this.m_DanJuFolderName);

            string myCurrentDesignFolderName = myDanJuPath.GetCurrentPdfCompareResultBaseFolderPath();
            string myHistoryDesignFolderName = myDanJuPath.GetHistoryPdfCompareResultBaseFolderPath();
            //获取文件夹的比较结果
            CompareFolder myCmpFolder = new CompareFolder(myHistoryDesignFolderName, myCurrentDesignFolderName);

            //history 与 current 缺失文件夹的列表
            List<string> mySubMissingFolderNames = myCmpFolder.GetSubMissingFolders();
            foreach (string subFolder in mySubMissingFolderNames)
            {
                string mySubHistoryFolder = myHistoryDesignFolderName + "\\" + subFolder;

                // As in the new-subfolder pass, a listed name with no folder under the history
                // base is skipped instead of letting Directory.GetFiles throw.
                if (Directory.Exists(mySubHistoryFolder))
                {
                    string[] mySubHistoryFiles = Directory.GetFiles(mySubHistoryFolder);
                    foreach (string subFile in mySubHistoryFiles)
                    {

                        string mySubHistoryFileName = Path.GetFileName(subFile);

                        DataGridViewRow rowData = new DataGridViewRow();

                        int index = dgvCompare.Rows.Add(rowData);

                        dgvCompare.Rows[index].Cells["HistoryCompareFileNameDWG"].Value = subFolder;
                        // The current DWG column is empty because the subfolder exists only on the
                        // history side, while the history DWG column keeps its name.
                        dgvCompare.Rows[index].Cells["CurrentCompareFileNameDWG"].Value = string.Empty;

                        dgvCompare.Rows[index].Cells["HistoryCompareFileNamePDF"].Value = mySubHistoryFileName;

                        dgvCompare.Rows[index].Cells["CurrentCompareFileNamePDF"].Value = string.Empty;

                        dgvCompare.Rows[index].Cells["HistoryCompareFilePathPDF"].Value = subFile;

                        dgvCompare.Rows[index].Cells["CurrentCompareFilePathPDF"].Value = string.Empty;

                        dgvCompare.Rows[index].Cells["CompareType"].Value = -1;


                    }
                }              

            }
        }
    }
}
