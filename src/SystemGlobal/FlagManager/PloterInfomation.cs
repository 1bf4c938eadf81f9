/*
 * Holds the plotter configuration name passed to PrintSystemHelper.GetPlotDevice by the PDF
 * plotting helpers.
 */
namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.FlagManager
{
    class PloterInfomation
    {
        /// <summary>
        /// 内部固化虚拟打印机名称
        /// </summary>
        public const string PLOTER_DEVICE_NAME = "DWG to PDF POWER.pc5";    //内部固化虚拟打印机名称
    }
}
