/*
 * Builds the paths of the drawing-list folder and its template DWG under the system folder.
 * Nothing here checks that either path exists.
 */
using System.IO;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem
{
    /// <summary>
    /// DrawingListConfig
    /// </summary>
    public class DrawingListConfig
    {
        /// <summary>
        /// 图纸目录文件夹名称
        /// </summary>
        private const string myDrawingListFolderName = "DrawingList";

        /// <summary>
        /// 图纸目录Dwg文件名称
        /// </summary>
        private const string myDrawingListFileName = "图纸目录A4竖.dwg";

        /// <summary>
        /// 图纸目录文件夹路径
        /// </summary>
        /// <returns>图纸目录文件夹路径</returns>
        public static string GetDrawingListFolderPath()
        {
            //获取系统文件夹路径
            string powerSystemFolderPath = PowerSystem.GetPowerSystemPath();

            //图纸目录文件夹路径
            string drawingListFolderPath = Path.Combine(powerSystemFolderPath, myDrawingListFolderName);

            // Path.Combine joins the system folder and the fixed folder name with one separator.
            return drawingListFolderPath;
        }

        /// <summary>
        /// 图纸目录Dwg文件路径
        /// </summary>
        /// <returns>图纸目录Dwg文件路径</returns>
        public static string GetDrawingListConfigFilePath()
        {
            //获取图纸目录文件夹路径
            string drawingListFolderPath = GetDrawingListFolderPath();

            //图纸目录Dwg文件路径
            string drawingListConfigFilePath = Path.Combine(drawingListFolderPath, myDrawingListFileName);

            // The result is the system folder plus DrawingList plus the template file name,
            // despite the method's ConfigFilePath name.
            return drawingListConfigFilePath;
        }
    }
}
