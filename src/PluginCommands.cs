using ZwSoft.ZwCAD.Runtime;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.DwgCompare;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.BatchEntityMaterialBanding;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.DrawingList;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.EntityMaterialBanding;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.Login;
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
        public void Initialize()
        {
            EntityMaterialBandingContextMenu.Attach();
            BatchEntityMaterialBandingContextMenu.Attach();
        }

        public void Terminate()
        {
            EntityMaterialBandingContextMenu.Detach();
            BatchEntityMaterialBandingContextMenu.Detach();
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

        /// <summary>图纸比较：下载历史版本，比较图纸，转换PDF，上传比较结果（关闭和打开图纸，故在会话中运行）</summary>
        [CommandMethod("TZBJ", CommandFlags.Session)]
        public void DrawingCompare()
        {
            using (DwgCompareForm form = new DwgCompareForm())
            {
                Application.ShowModalDialog(form);
            }
        }
    }
}
