/*
 * Builds the paths of the cover folder and the cover template DWG under the system folder. Neither
 * method checks that the path exists.
 */
using System.IO;
using System.Windows.Forms;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem
{
    /// <summary>
    /// DrawingCoverConfig
    /// </summary>
    public class DrawingCoverConfig
    {
        /// <summary>
        /// 图纸封面文件夹名称
        /// </summary>
        private const string myDrawingCoverFolderName = "DrawingCover";

        /// <summary>
        /// 图纸封面Dwg文件名称
        /// </summary>
        private const string myDrawingCoverDwgFileName = "图纸封面A4竖.dwg";

        /// <summary>
        /// 图纸封面文件夹路径
        /// </summary>
        /// <returns></returns>
        public static string GetDrawingCoverFolderPath()
        {
            //获取系统文件夹路径
            string powerSystemFolderPath = PowerSystem.GetPowerSystemPath();

            //图纸封面文件夹路径
            string drawingCoverFolderPath = Path.Combine(powerSystemFolderPath, myDrawingCoverFolderName);
            // Path.Combine joins the system folder and the fixed folder name with one separator.
            return drawingCoverFolderPath;
        }

        /// <summary>
        /// 获取图纸封面Dwg文档
        /// </summary>
        /// <returns></returns>
        public static string GetDrawingCoverDwgFilePath()
        {
            //获取图纸封面文件夹路径
            string drawingCoverFolderPath = GetDrawingCoverFolderPath();

            //图纸封面Dwg文件路径
            string drawingCoverDwgFilePath = Path.Combine(drawingCoverFolderPath, myDrawingCoverDwgFileName);

            // The result is the system folder plus DrawingCover plus the template file name.
            return drawingCoverDwgFilePath;
        }
    }
}
