/*
 * Manages the design DWG files in a task's local folder: copying chosen files in, creating a blank
 * drawing, and removing a drawing together with its split output. Every operation builds a
 * LocalTaskListFolder from the task folder name fixed in the constructor, so all methods act on
 * the same folder. RemoveDwgDesignInFolder also keeps two DataGridViews in step with the disk,
 * sending the design file and its split subfolder to the Recycle Bin and removing the matching
 * rows. Errors are rethrown as a new Exception that carries only the original message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager;
using ZwSoft.ZwCAD.DatabaseServices;
using Microsoft.VisualBasic.FileIO;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgDesignFileManager
{
    public class DwgDesignFileManager
    {
        string m_DanJuBianHao = string.Empty;
        string m_XiangMuBianHao = string.Empty;
        string m_XiangMuMingCheng = string.Empty;
        string m_XiangMuZhangHao = string.Empty;
        /// <summary>
        /// Task folder name shared by every method; the three constructors differ only in how it is
        /// obtained.
        /// </summary>
        string m_DanJuFolderName = string.Empty;

        public DwgDesignFileManager(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuMingCheng)
        {
            this.m_DanJuBianHao = myDanJuBianHao;
            this.m_XiangMuBianHao = myXiangMuBianHao;
            this.m_XiangMuMingCheng = myXiangMuMingCheng;
            this.m_DanJuFolderName = LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao, myXiangMuMingCheng);

        }

        public DwgDesignFileManager(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuZhangHao, string myXiangMuMingCheng)
        {
            this.m_DanJuBianHao = myDanJuBianHao;
            this.m_XiangMuBianHao = myXiangMuBianHao;
            this.m_XiangMuZhangHao = myXiangMuZhangHao;
            this.m_XiangMuMingCheng = myXiangMuMingCheng;
            this.m_DanJuFolderName = LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao, myXiangMuZhangHao, myXiangMuMingCheng);
        }

        public DwgDesignFileManager(string myDanJuFolderName)
        {
            this.m_DanJuFolderName = myDanJuFolderName;
        }

        public void AddToFolder()
        {
            try
            {
                LocalTaskListFolder localTaskListFolder = new LocalTaskListFolder(this.m_DanJuFolderName);

                // The path is read before the folder is created and then checked, so if the folder
                // could not be created the method stops quietly without opening the dialog.
                string danJuFolderPath = localTaskListFolder.GetDanJuFolderPath();

                localTaskListFolder.CreateNewDanJuFolder();

                if (Directory.Exists(danJuFolderPath))
                {
                    using (OpenFileDialog openFileDialog1 = new OpenFileDialog())
                    {
                        openFileDialog1.Multiselect = true;
                        openFileDialog1.Title = "请选择要添加的文件";
                        openFileDialog1.Filter = "DWG文件(*.dwg)|*.dwg";
                        openFileDialog1.RestoreDirectory = true;
                        if (openFileDialog1.ShowDialog() == DialogResult.OK)
                        {
                            string[] selectedFileList = openFileDialog1.FileNames;
                            foreach (string filePath in selectedFileList)
                            {
                                string fileName = Path.GetFileName(filePath);
                                // The target is the folder plus the bare file name, so two
                                // selected files with the same name from different directories map
                                // to the same target, and the second one triggers the replace
                                // prompt.
                                string targetPath = danJuFolderPath + "\\" + fileName;
                                if (!File.Exists(targetPath))
                                {
                                    File.Copy(filePath, targetPath);
                                }
                                else
                                {
                                    // Each name clash gets its own Yes/No prompt. No leaves the
                                    // existing file untouched, and the loop moves on to the next
                                    // selection.
                                    DialogResult result = MessageBox.Show("是否替换同名文件：" + fileName, "AutoCad信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                    if (result == DialogResult.Yes)
                                    {
                                        File.Copy(filePath, targetPath, true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message survives, so callers see a plain Exception whatever the
                // original type was.
                throw new Exception(ex.Message);
            }       
        }

        /// <summary>
        /// The name is used as given with ".dwg" appended. If a file with that name already exists,
        /// the method throws instead of overwriting it.
        /// </summary>
        public void CreateNewDwgToFolder(string fileNameWithOutExtention)
        {
            try
            {
                if (String.IsNullOrEmpty(fileNameWithOutExtention))
                {
                    // This throw and the two below are caught at the end of the method and
                    // rethrown with the same message, so callers get exactly these texts.
                    throw new Exception("文件名称不能是空值！");
                }

                LocalTaskListFolder localTaskListFolder = new LocalTaskListFolder(this.m_DanJuFolderName);

                string danJuFolderPath = localTaskListFolder.GetDanJuFolderPath();

                localTaskListFolder.CreateNewDanJuFolder();

                string extention = ".dwg";
                string dwgFileWithExtensionPath = danJuFolderPath + "\\" + fileNameWithOutExtention + extention;

                if (Directory.Exists(danJuFolderPath))
                {
                    if (!File.Exists(dwgFileWithExtensionPath))
                    {
                        // A database with default contents is saved in the AC1027 DWG format and
                        // disposed by the using block.
                        using (Database newDB = new Database(true, false))
                        {
                            DwgVersion dwgVersion = DwgVersion.AC1027;
                            newDB.SaveAs(dwgFileWithExtensionPath, dwgVersion);
                        }
                    }
                    else 
                    {
                        throw new Exception("文件名重复！重复名称是：" + fileNameWithOutExtention);
                    }
                }
                else
                {
                    throw new Exception("文件夹路径不存在！");
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Requires a current row in dgvDwgDesignFiles with a "my_DesignFilePath" cell. The file
        /// name without its extension, for example "A1" from D:\t\A1.dwg, identifies both the split
        /// subfolder and the split grid rows. The steps run in order (file, its grid row, split
        /// folder, split rows) and stop at the first failure. Deleting the file comes first, so if
        /// it is locked the design row is not removed.
        /// </summary>
        public void RemoveDwgDesignInFolder(DataGridView dgvDwgDesignFiles, DataGridView dgvDwgSplitFiles)
        {
            try
            {
                DataGridViewRow dgvDesignFilesCurrentSelectRow = dgvDwgDesignFiles.CurrentRow;

                if (dgvDesignFilesCurrentSelectRow == null)
                {
                    throw new Exception("没有选中行，请重新选中行！");
                }
                
                string dwgDesignFilePath = dgvDesignFilesCurrentSelectRow.Cells["my_DesignFilePath"].Value.ToString();
                string dwgDesignFileNameWithoutExtention = Path.GetFileNameWithoutExtension(dwgDesignFilePath);

                RemoveDesignDwgFile(dwgDesignFilePath);
                RemoveDesignDwgFileDataRow(dgvDwgDesignFiles, dgvDesignFilesCurrentSelectRow);
                RemoveDwgDesignSplitFolder(dwgDesignFileNameWithoutExtention);
                RemoveDwgSplitDataGridViewRows(dgvDwgSplitFiles, dwgDesignFileNameWithoutExtention);                
            }
            catch (IOException)
            {
                // An IOException from any step is reported as the file being in use.
                throw new Exception("文件被占用，请注意先关闭文件！");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Sends the file to the Recycle Bin and shows only error dialogs. A file that is already
        /// missing is skipped, so its row is still removed.
        /// </summary>
        private void RemoveDesignDwgFile(string dwgFilePath)
        {
            if (File.Exists(dwgFilePath))
            {
                FileSystem.DeleteFile(dwgFilePath, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
            }
        }
        private void RemoveDesignDwgFileDataRow(DataGridView dgvDwgDesignFiles, DataGridViewRow dgvDesignFilesCurrentSelectRow)
        {
            dgvDwgDesignFiles.Rows.Remove(dgvDesignFilesCurrentSelectRow);
        }
        /// <summary>
        /// Split output lives in the split base folder under the design's name without extension,
        /// the same layout DwgDocumentSplit.CreateDocumentFolder writes. Deleting that folder
        /// therefore removes every split file made from this design.
        /// </summary>
        private void RemoveDwgDesignSplitFolder(string dwgDesignFileNameWithoutExtention)
        {
            LocalTaskListFolder localTaskListFolder = new LocalTaskListFolder(this.m_DanJuFolderName);
            string dwgSplitBaseFolder = localTaskListFolder.GetDwgSplitBaseFolderPath();

            string dwgDesignSplitFolder = dwgSplitBaseFolder + "\\" + dwgDesignFileNameWithoutExtention;
            if (Directory.Exists(dwgDesignSplitFolder))
            {
                FileSystem.DeleteDirectory(dwgDesignSplitFolder, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
            }
        }

        /// <summary>
        /// Compares the "my_DesignFileName" cell with the design name, ordinally and
        /// case-sensitively. After a removal the later rows move up one place, so i steps back to
        /// test the row that moved into slot i. For example, with rows [A1, A1, B2] and key A1, i=0
        /// removes the first A1, i goes back to 0, the second A1 is removed, and B2 is kept.
        /// </summary>
        private void RemoveDwgSplitDataGridViewRows(DataGridView dgvDwgSplitFiles, string dwgDesignFileNameWithoutExtention)
        {
            for (int i = 0; i < dgvDwgSplitFiles.Rows.Count; i++)
            {
                DataGridViewRow dataGridViewRow = dgvDwgSplitFiles.Rows[i];

                string dwgFileNameWithoutExtention = dataGridViewRow.Cells["my_DesignFileName"].Value.ToString();

                if (string.Equals(dwgDesignFileNameWithoutExtention, dwgFileNameWithoutExtention))
                {
                    dgvDwgSplitFiles.Rows.Remove(dataGridViewRow);
                    i--;
                }
            }
        }
    }
}
