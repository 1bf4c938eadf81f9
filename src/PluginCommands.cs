using ZwSoft.ZwCAD.Runtime;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.BatchEntityMaterialBanding;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.EditSummaryTable;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.EntityMaterialBanding;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.Login;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.SummaryMaterialTable;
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
            EntityMaterialBandingContextMenu.Attach();
            BatchEntityMaterialBandingContextMenu.Attach();
            EditSummaryTableContextMenu.Attach();
        }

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
    }
}
