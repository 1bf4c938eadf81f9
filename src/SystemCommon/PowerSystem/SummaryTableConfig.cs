/*
 * Gives the path of the SummaryTable folder under the PowerSystem root, joined with Path.Combine.
 * Nothing here checks that the folder exists.
 */
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;
using System.IO;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem
{
    public class SummaryTableConfig
    {
        /// <summary>
        /// Folder name relative to the PowerSystem root.
        /// </summary>
        private const string mySummaryTableFolderName="SummaryTable";

        /// <summary>
        /// 调用此属性 获得会签栏配置文件夹的路径
        /// </summary>
        /// <returns>会签栏配置文件夹的路径</returns>
        public static string GetSummaryTableFolderPath()
        {
            string powerSystemFolderPath = PowerSystem.GetPowerSystemPath();
            string sDrawingFrameFolderPath = Path.Combine(powerSystemFolderPath, mySummaryTableFolderName);
            return sDrawingFrameFolderPath;
        }
    }
}
