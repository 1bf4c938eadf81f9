/*
 * Builds the path of the Test folder under the PowerSystem root with Path.Combine; the folder is
 * neither checked nor created.
 */
using System.IO;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem
{
    public class TestConfig
    {
        private const string TEST_FOLDER_NAME="Test";

        /// <summary>
        /// 调用此属性 获得测试配置文件夹的路径
        /// </summary>
        /// <returns>测试配置文件夹的路径</returns>
        public static string GetTestConfigFolderPath()
        {
            string powerSystemFolderPath = PowerSystem.GetPowerSystemPath();
            return Path.Combine(powerSystemFolderPath, TEST_FOLDER_NAME);
        }
    }
}
