using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Runtime;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.Find;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.CompanyLogo;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.Gallery;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.Login;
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
        public void Initialize()
        {
        }

        public void Terminate()
        {
        }

        /// <summary>工作空间设置</summary>
        [CommandMethod("GZKJ")]
        public void WorkSpaceSet()
        {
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

        /// <summary>图纸目录</summary>
        [CommandMethod("TZML")]
        public void DrawingList()
        {
            using (DrawingListForm form = new DrawingListForm())
            {
                Application.ShowModalDialog(form);
            }
        }

        /// <summary>图库</summary>
        [CommandMethod("TK")]
        public void Gallery()
        {
            GalleryPaletteSet.AddPaletteSet();
        }

        /// <summary>公司图标：放到每个图框和材料汇总表的公司图标处</summary>
        [CommandMethod("GSTB")]
        public void AddCompanyLogo()
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            ObjectIdCollection drawingFrameBlockRefIds = FindBlockReferencesInDatabase.ByDatabase(db, "标准图框", "DrawingFrame");
            ObjectIdCollection summaryTableBlockRefIds = FindBlockReferencesInDatabase.ByDatabase(db, "材料汇总表", "SummaryTable");
            CompanyLogo companyLogo = new CompanyLogo(CompanyLogoConfig.GetCompanyLogoFolderPath(), CompanyLogoConfig.ReadActiveCompanyLogo());
            companyLogo.AddLogoToDatabase(db, drawingFrameBlockRefIds, summaryTableBlockRefIds);
        }
    }
}
