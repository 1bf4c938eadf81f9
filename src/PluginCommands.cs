/*
 * Registers the plug-in with the ZWCAD host and maps each typed command to the code that runs it.
 * Initialize attaches three context menus when the host loads the plug-in, and Terminate detaches
 * the same three when it unloads it. Most commands open a modal form inside a using block, so the
 * form is disposed as soon as the dialog closes. The other commands hand off to a static ToAutoCad
 * entry, add a palette set, or place company logos directly in the active drawing's database.
 */
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Runtime;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.Find;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.BatchEntityMaterialBanding;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.CompanyLogo;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.EditSummaryTable;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.EntityMaterialBanding;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.Gallery;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.Login;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.SummaryMaterialTable;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.TaskListFileForm;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.WorkSpaceSet;
using Application = ZwSoft.ZwCAD.ApplicationServices.Application;

namespace ZWCAD.Cylaria.PowerPlugin.Global
{
    /// <summary>
    /// The plug-in's start: the host calls Initialize when it loads the plug-in and Terminate when it
    /// unloads it, and runs one command method per job.
    /// </summary>
    public class PluginCommands : IExtensionApplication
    {
        /// <summary>
        /// Each Attach here has a matching Detach in Terminate, so a menu added to this list must
        /// be added there too.
        /// </summary>
        public void Initialize()
        {
            EntityMaterialBandingContextMenu.Attach();
            BatchEntityMaterialBandingContextMenu.Attach();
            EditSummaryTableContextMenu.Attach();
        }

        /// <summary>
        /// Detaches the same three menus, in the same order they were attached.
        /// </summary>
        public void Terminate()
        {
            EntityMaterialBandingContextMenu.Detach();
            BatchEntityMaterialBandingContextMenu.Detach();
            EditSummaryTableContextMenu.Detach();
        }

        /// <summary>工作空间设置</summary>
        [CommandMethod("GZKJ")]
        public void WorkSpaceSet()
        {
            // ShowModalDialog blocks until the form closes, and the using block then disposes it,
            // so each run of the command gets a new form.
            using (WorkSpaceSetForm form = new WorkSpaceSetForm())
            {
                Application.ShowModalDialog(form);
            }
        }

        /// <summary>登录</summary>
        [CommandMethod("DL")]
        public void Login()
        {
            using (LoginForm form = new LoginForm())
            {
                Application.ShowModalDialog(form);
            }
        }

        /// <summary>绑定物料(一个实体)</summary>
        [CommandMethod("BDWL", CommandFlags.UsePickSet)]
        public void EntityMaterialBanding()
        {
            // UsePickSet lets the command see objects the user selected before typing it;
            // ToAutoCad does all the work.
            EntityMaterialBandingCommandExecute.ToAutoCad();
        }

        /// <summary>批量绑定物料</summary>
        [CommandMethod("PLBDWL", CommandFlags.UsePickSet)]
        public void BatchEntityMaterialBanding()
        {
            BatchEntityMaterialBandingCommandExecute.ToAutoCad();
        }

        /// <summary>材料清册</summary>
        [CommandMethod("CLQC")]
        public void SummaryMaterialTable()
        {
            using (SummaryMaterialTableForm form = new SummaryMaterialTableForm())
            {
                Application.ShowModalDialog(form);
            }
        }

        /// <summary>编辑材料清册</summary>
        [CommandMethod("BJCLQC", CommandFlags.UsePickSet)]
        public void EditSummaryTable()
        {
            // Like BDWL, this runs with the pick set, so a summary table selected beforehand is
            // available to ToAutoCad.
            EditSummaryTableCommandExecute.ToAutoCad();
        }

        /// <summary>图纸目录</summary>
        [CommandMethod("TZML")]
        public void DrawingList()
        {
            using (DrawingListForm form = new DrawingListForm())
            {
                Application.ShowModalDialog(form);
            }
        }

        /// <summary>任务文件：设计图，分割DWG，打印PDF，下载DXF（关闭和打开图纸，故在会话中运行）</summary>
        [CommandMethod("RWWJ", CommandFlags.Session)]
        public void TaskFiles()
        {
            using (TaskFileForm form = new TaskFileForm())
            {
                Application.ShowModalDialog(form);
            }
        }

        /// <summary>图库</summary>
        [CommandMethod("TK")]
        public void Gallery()
        {
            // No modal dialog here: the command adds a palette set and returns at once, and the
            // palette stays open afterwards.
            GalleryPaletteSet.AddPaletteSet();
        }

        /// <summary>公司图标：放到每个图框和材料汇总表的公司图标处</summary>
        [CommandMethod("GSTB")]
        public void AddCompanyLogo()
        {
            // Needs an open drawing, because the logos are written into the active document's
            // database.
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            // Each block search takes two names; the drawing-frame references and the
            // summary-table references are kept in separate collections.
            ObjectIdCollection drawingFrameBlockRefIds = FindBlockReferencesInDatabase.ByDatabase(db, "标准图框", "DrawingFrame");
            ObjectIdCollection summaryTableBlockRefIds = FindBlockReferencesInDatabase.ByDatabase(db, "材料汇总表", "SummaryTable");
            // The logo folder and the active logo both come from CompanyLogoConfig, so the logo
            // placed follows the current setting.
            CompanyLogo companyLogo = new CompanyLogo(CompanyLogoConfig.GetCompanyLogoFolderPath(), CompanyLogoConfig.ReadActiveCompanyLogo());
            // A single call places the logo in both the frames and the summary tables.
            companyLogo.AddLogoToDatabase(db, drawingFrameBlockRefIds, summaryTableBlockRefIds);
        }

        /// <summary>图纸比较：下载历史版本，比较图纸，转换PDF，上传比较结果（关闭和打开图纸，故在会话中运行）</summary>
        [CommandMethod("TZBJ", CommandFlags.Session)]
        public void DrawingCompare()
        {
            // The dialog is modal, so the command does not finish until the user closes the
            // compare form.
            using (DwgCompareForm form = new DwgCompareForm())
            {
                Application.ShowModalDialog(form);
            }
        }
    }
}
