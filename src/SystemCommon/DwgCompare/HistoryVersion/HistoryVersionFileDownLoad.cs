/*
 * Replaces a task's local history-design files with the whole-drawing files of a history version,
 * showing a marquee progress dialog while the work runs. StartDownLoadBackGroundWithProgressForm
 * hooks formDownLoad_DoWork to a ProgressForm, shows the form modally through the CAD application
 * and then acts on the dialog result. The work handler clears the task's history-design and
 * comparison-result folders, recreates the history-design folder and saves the files fetched for
 * the history number through HistoryVersionData. Both steps rely on the task folder name, which is
 * built in the constructor or passed in.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CKB.CSharpLib.ProgressHandler;
using CKB.DotNet.ZwCAD.CSharpLib.MessageForm;
using ZwSoft.ZwCAD.ApplicationServices;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalFilesManager;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.CompareResultSmartMatchManager;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare.HistoryVersion
{
    public class HistoryVersionFileDownLoad
    {
        string m_DanJuBianHao = string.Empty;
        string m_XiangMuBianHao = string.Empty;
        string m_XiangMuMingCheng = string.Empty;
        string m_XiangMuZhangHao = string.Empty;
        string m_DanJuFolderName = string.Empty;
        /// <summary>
        /// Number whose files are downloaded. It is kept apart from m_DanJuBianHao, which only
        /// takes part in building the folder name.
        /// </summary>
        string m_DanJuBianHaoHistory = string.Empty;

        public HistoryVersionFileDownLoad(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuMingCheng, string myDanJuBianHaoHistory)
        {
            this.m_DanJuBianHao = myDanJuBianHao;
            this.m_XiangMuBianHao = myXiangMuBianHao;
            this.m_XiangMuMingCheng = myXiangMuMingCheng;
            this.m_DanJuBianHaoHistory = myDanJuBianHaoHistory;
            // The folder name is derived once here, so every later folder operation points at the
            // same task folder.
            this.m_DanJuFolderName = LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao, myXiangMuMingCheng);
        }

        public HistoryVersionFileDownLoad(string myDanJuBianHao, string myXiangMuBianHao, string myXiangMuZhangHao, string myXiangMuMingCheng, string myDanJuBianHaoHistory)
        {
            this.m_DanJuBianHao = myDanJuBianHao;
            this.m_XiangMuBianHao = myXiangMuBianHao;
            this.m_XiangMuZhangHao = myXiangMuZhangHao;
            this.m_XiangMuMingCheng = myXiangMuMingCheng;
            this.m_DanJuBianHaoHistory = myDanJuBianHaoHistory;
            this.m_DanJuFolderName = LocalTaskListHelper.CreateTaskFolderName(myDanJuBianHao, myXiangMuBianHao, myXiangMuZhangHao, myXiangMuMingCheng);
        }

        /// <summary>
        /// For callers that already hold the task folder name; the document-number and project
        /// fields stay empty.
        /// </summary>
        public HistoryVersionFileDownLoad(string myDanJuFolderName, string myDanJuBianHaoHistory)
        {
            this.m_DanJuBianHaoHistory = myDanJuBianHaoHistory;
            this.m_DanJuFolderName = myDanJuFolderName;
        }

        public void StartDownLoadBackGroundWithProgressForm(DataGridView dgvDwgCompare)
        {
            using (ProgressForm formDownLoad = new ProgressForm())
            {
                formDownLoad.DoWork += new ProgressForm.DoWorkEventHandler(formDownLoad_DoWork);
                // Marquee style is used because the work handler never reports a progress count.
                formDownLoad.ProgressBar.Style = ProgressBarStyle.Marquee;

                DialogResult dialogResult = ZwSoft.ZwCAD.ApplicationServices.Application.ShowModalDialog(IntPtr.Zero, formDownLoad, false);

                // On Cancel or Abort the partly filled history-design folder is deleted, so no
                // half-downloaded set remains. The comparison-result folders the work handler
                // already cleared are not restored.
                if (dialogResult == DialogResult.Cancel)
                {
                    LocalFilesDelete localFilesDeleteManager = new LocalFilesDelete(this.m_DanJuFolderName);
                    localFilesDeleteManager.DeleteHistoryDesignBaseFolder();
                    InformationForm.Show("下载取消！");
                }
                else if(dialogResult == DialogResult.Abort)
                {
                    LocalFilesDelete localFilesDeleteManager = new LocalFilesDelete(this.m_DanJuFolderName);
                    localFilesDeleteManager.DeleteHistoryDesignBaseFolder();
                    // Result.Error is read only in this branch, and its text is shown to the user
                    // under the error heading.
                    ErrorForm.Show("下载出错！" + "\n" + formDownLoad.Result.Error.ToString());
                }
                else if (dialogResult == DialogResult.OK)
                {
                    // Smart matching against the grid runs only on OK, over the files now in the
                    // task folder. Any other dialog result does nothing.
                    SmartMatchWithDownLoad smart = new SmartMatchWithDownLoad(this.m_DanJuFolderName);
                    smart.StartMatch(dgvDwgCompare);

                    InformationForm.Show("下载完成！");
                }
            }
        }

        /// <summary>
        /// The five folders are deleted before the history-design folder is recreated, so the
        /// folder holds only this download and no comparison results from an earlier set are left
        /// beside it. Only whole drawing files are fetched, not split files. The handler reports no
        /// progress and has no catch, so any exception leaves it for ProgressForm to handle.
        /// </summary>
        private void formDownLoad_DoWork(ProgressForm sender, DoWorkEventArgs e)
        {
            LocalFilesDelete localFilesDeleteManager = new LocalFilesDelete(this.m_DanJuFolderName);
            localFilesDeleteManager.DeleteHistoryDesignBaseFolder();
            localFilesDeleteManager.DeleteCurrentDwgComparerResultBaseFolder();
            localFilesDeleteManager.DeleteHistoryDwgComparerResultBaseFolder();
            localFilesDeleteManager.DeleteCurrentPdfCompareResultBaseFolder();
            localFilesDeleteManager.DeleteHistoryPdfCompareResultBaseFolder();

            LocalTaskListFolder localTaskListFolder = new LocalTaskListFolder(this.m_DanJuFolderName);
            localTaskListFolder.CreateHistoryDesignBaseFolderPath();
            string historyVersionFolderPath = localTaskListFolder.GetHistoryDesignBaseFolderPath();

            HistoryVersionData.SaveTheWholeDwgFilesInLocalFolder(this.m_DanJuBianHaoHistory, historyVersionFolderPath);
        }
    }
}
