/*
 * Fills the form's grids when it opens. One StatrtLoadFileList overload lists the .dwg files in
 * the given drawing's own folder. The other derives a task folder name from the active drawing's
 * name, splits it into four parts and lets DrawingListFormLoadFileList list that task folder.
 * StartLoadDocumentDrawingListData sets header defaults on the form, then loads any drawing list
 * already in the active drawing, which may replace those defaults.
 */
using System;
using CKB.DotNet.ZwCAD.CSharpLib.CadEditor;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using CKB.DotNet.ZwCAD.CSharpLib.CadEntity;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalTaskListManager;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DatabaseBlockReference;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.Find;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.TaskListFileForm;
using System.Windows.Forms;
using System.IO;
using ZwSoft.ZwCAD.ApplicationServices;
using Application = ZwSoft.ZwCAD.ApplicationServices.Application;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList.FormLoadManager
{
    class DrawingListFormLoad
    {
        public static void StatrtLoadFileList(Document doc, DataGridView dgvDesignFile)
        {

            string curDocumentFilePath = doc.Name;
            string curDocumentFolesrPath = Path.GetDirectoryName(curDocumentFilePath);
            string myDocumentFolesrPath = curDocumentFolesrPath;
            // The grid is cleared before the folder check, so the early return below leaves it
            // empty.
            dgvDesignFile.Rows.Clear();
            // A drawing never saved has no folder, and so no other files to list.
            if (string.IsNullOrEmpty(myDocumentFolesrPath))
            {
                return;
            }
            // The folder path is non-empty here; CreateDirectory returns a DirectoryInfo for it
            // and creates it only if it does not exist.
            DirectoryInfo folder = Directory.CreateDirectory(myDocumentFolesrPath);
            foreach (FileInfo fileInfo in folder.GetFiles())
            {
                // Extensions are lowered before comparing, so ".DWG" matches too.
                if (string.Equals(fileInfo.Extension.ToLower(), ".dwg"))
                {
                    // Skips the drawing whose list is being built.
                    if (!string.Equals(fileInfo.FullName.ToLower(), doc.Name.ToLower()))
                    {
                        DataGridViewRow dgvDataRow = new DataGridViewRow();
                        int rowIndex = dgvDesignFile.Rows.Add(dgvDataRow);
                        dgvDesignFile.Rows[rowIndex].Cells["my_DesignFileName"].Value = fileInfo.Name;
                        // Times are stored as text in the current culture's format, not as
                        // DateTime values.
                        dgvDesignFile.Rows[rowIndex].Cells["my_DesignFileCreateTime"].Value = fileInfo.CreationTime.ToString();
                        dgvDesignFile.Rows[rowIndex].Cells["my_DesignFileLastWriteTime"].Value = fileInfo.LastWriteTime.ToString();
                        dgvDesignFile.Rows[rowIndex].Cells["my_DesignFilePath"].Value = fileInfo.FullName;
                    }
                }
            }
        }
        public static void StatrtLoadFileList(DataGridView dgvDesignFile)
        {
            try
            {

                Document curDocument = Application.DocumentManager.MdiActiveDocument;

                // The four parts come out through out parameters in the order that
                // DrawingListFormLoadFileList's four-argument constructor takes them.
                string curDocumentFileName = LocalTaskListHelper.GetTaskListFolderName(curDocument.Name);
                string danJuBianHao = string.Empty;
                string xiangMuBianHao = string.Empty;
                string xiangMuZhangHao = string.Empty;
                string xiangMuMingCheng = string.Empty;
                LocalTaskListHelper.SplitTaskListFolderName(curDocumentFileName, out danJuBianHao, out xiangMuBianHao, out xiangMuZhangHao, out xiangMuMingCheng);
                DrawingListFormLoadFileList designLoadFile = new DrawingListFormLoadFileList(danJuBianHao, xiangMuBianHao, xiangMuZhangHao, xiangMuMingCheng);
                designLoadFile.ToDataGridViewDesignFiles(dgvDesignFile, curDocument);
            }
            catch (Exception ex)
            {
                // This wraps ex.ToString(), so the shown message includes the inner exception's
                // type and stack trace.
                throw new Exception("加载文件出错!\n" + ex.ToString());
            }
        }


        public static void StartLoadDocumentDrawingListData(DataGridView dgvDrawingList, DrawingListForm myDrawingListForm)
        {

            try
            {
                Document myDoc = Application.DocumentManager.MdiActiveDocument;

                string curDocumentFileName = LocalTaskListHelper.GetTaskListFolderName(myDoc.Name);
                string danJuBianHao = string.Empty;
                string xiangMuBianHao = string.Empty;
                string xiangMuZhangHao = string.Empty;
                string xiangMuMingCheng = string.Empty;
                LocalTaskListHelper.SplitTaskListFolderName(curDocumentFileName, out danJuBianHao, out xiangMuBianHao, out xiangMuZhangHao, out xiangMuMingCheng);

                string ShangChuanRiQiTime = DateTime.Now.ToString("yyyy-MM-dd");
                // The "yyyy-MM-dd" pattern uses '-' as a literal, so the split always gives three
                // parts: year, month and day.
                string[] dateSplit = ShangChuanRiQiTime.Split('-');
                string ShangChuanRiQi_Nian = dateSplit[0];
                string ShangChuanRiQi_Yue = dateSplit[1];
                string ShangChuanRiQi_Ri = dateSplit[2];

                // The project name from the folder name is only a default. If the drawing already
                // holds a matching block, the next call replaces TuZhiMuLu with that block's tag
                // value, even an empty one, while the date parts are replaced only by non-empty
                // tags.
                myDrawingListForm.TuZhiMuLu = xiangMuMingCheng;
                myDrawingListForm.Nian = ShangChuanRiQi_Nian;
                myDrawingListForm.Yue = ShangChuanRiQi_Yue;
                myDrawingListForm.Ri = ShangChuanRiQi_Ri;
                //标题栏及图纸行数据
                DrawingListFormLoadDrawingListData.LoadDrawingListDataFromCurrentDocument(myDoc, dgvDrawingList, myDrawingListForm);

            }
            catch (Exception ex)
            {
                throw new Exception("加载当前文档图纸目录数据出错!\n" + ex.ToString());
            }
        }
    }
}
