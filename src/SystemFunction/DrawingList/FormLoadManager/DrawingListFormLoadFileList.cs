/*
 * Lists the .dwg files in a task folder into the design-file grid. A constructor fixes the task
 * folder name, either built by CreateTaskFolderName from three or four identifiers or passed in
 * directly. ToDataGridViewDesignFiles resolves that name to a path through LocalTaskListFolder and
 * adds one row per drawing other than the given document.
 */
using System;
using CKB.DotNet.ZwCAD.CSharpLib.CadEditor;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using CKB.DotNet.ZwCAD.CSharpLib.CadEntity;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager;
using System.Windows.Forms;
using System.IO;
using ZwSoft.ZwCAD.ApplicationServices;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList.FormLoadManager
{
    class DrawingListFormLoadFileList
    {
        private string m_DanJuBianHao = string.Empty;
        private string m_XiangMuBianHao = string.Empty;
        private string m_XiangMuMingCheng = string.Empty;
        private string m_XiangMuZhangHao = string.Empty;
        private string m_DanJuFolderName = string.Empty;
        /// <summary>
        /// The three-part form builds the name without m_XiangMuZhangHao, which stays empty.
        /// </summary>
        public DrawingListFormLoadFileList(string myDanJuBianHao,string myXiangMuBianHao,string myXiangMuMingCheng)
        {
            m_DanJuBianHao = myDanJuBianHao;
            m_XiangMuBianHao = myXiangMuBianHao;
            m_XiangMuMingCheng = myXiangMuMingCheng;

            m_DanJuFolderName = LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao, myXiangMuMingCheng);
        }
        public DrawingListFormLoadFileList(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuZhangHao, string myXiangMuMingCheng)
        {
            m_DanJuBianHao = myDanJuBianHao;
            m_XiangMuBianHao = myXiangMuBianHao;
            m_XiangMuZhangHao = myXiangMuZhangHao;
            m_XiangMuMingCheng = myXiangMuMingCheng;

            m_DanJuFolderName = LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao, myXiangMuZhangHao, myXiangMuMingCheng);
        }
        /// <summary>
        /// Only the folder name is set, and listing depends on nothing else, so this is enough for
        /// ToDataGridViewDesignFiles.
        /// </summary>
        public DrawingListFormLoadFileList(string myDanJuFolderName)
        {

            m_DanJuFolderName = myDanJuFolderName;

        }
        public void ToDataGridViewDesignFiles(DataGridView dgvDesignFiles,Document doc)
        {
            try
            {

                LocalTaskListFolder ltlf = new LocalTaskListFolder(this.m_DanJuFolderName);
                string tempDanJuFolderPath = ltlf.GetDanJuFolderPath();
                // The grid is cleared even when the folder does not exist, leaving it empty in
                // that case.
                dgvDesignFiles.Rows.Clear();
                if (Directory.Exists(tempDanJuFolderPath))
                {
                    // Existence is checked just above, so CreateDirectory here only returns the
                    // existing folder as a DirectoryInfo.
                    DirectoryInfo folder = Directory.CreateDirectory(tempDanJuFolderPath);
                    foreach (FileInfo fileInfo in folder.GetFiles())
                    {
                        if (string.Equals(fileInfo.Extension.ToLower(),".dwg"))
                        {
                            // Both paths are lowered, as in the other listing, so the open
                            // drawing is left out whatever its letter case.
                            if (!string.Equals(fileInfo.FullName.ToLower(), doc.Name.ToLower()))
                            {
                                DataGridViewRow dgvDataRow = new DataGridViewRow();
                                int rowIndex = dgvDesignFiles.Rows.Add(dgvDataRow);
                                // These four cells match those filled by
                                // StatrtLoadFileList(Document, DataGridView), so both sources give
                                // the grid the same layout; the path cell is the column
                                // LoadDesignFilesToDrawingListData reads.
                                dgvDesignFiles.Rows[rowIndex].Cells["my_DesignFileName"].Value = fileInfo.Name;
                                dgvDesignFiles.Rows[rowIndex].Cells["my_DesignFileCreateTime"].Value = fileInfo.CreationTime.ToString();
                                dgvDesignFiles.Rows[rowIndex].Cells["my_DesignFileLastWriteTime"].Value = fileInfo.LastWriteTime.ToString();
                                dgvDesignFiles.Rows[rowIndex].Cells["my_DesignFilePath"].Value = fileInfo.FullName;
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Only the message is kept in the rethrown Exception; StatrtLoadFileList then
                // wraps it again with its own text.
                throw new Exception(ex.Message);
            }
        }
    }
}
