/*
 * Locates the PowerSystem configuration root that each config class in this namespace builds its
 * paths on.
 */
using System.IO;
using System.Reflection;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem
{
    public class PowerSystem
    {

        /// <summary>
        /// 返回PowerSystem文件夹的路径，如d:\\ cad批量出图应用程序\\PowerSystem
        /// </summary>
        /// <returns>返回PowerSystem文件夹的路径,一般返回 ***\\ cad批量出图应用程序\\PowerSystem 没有结尾符 "\"</returns>
        public static string GetPowerSystemPath()
        {
            string location = Assembly.GetExecutingAssembly().Location.ToString();//得到程序集位置 
            string mLocation = Path.GetDirectoryName(location); //返回目录信息,去掉末尾是程序集文件名 
            DirectoryInfo di = new DirectoryInfo(mLocation);
            // Climbs two levels up from the folder holding the running assembly, so
            // X\A\B\plugin.dll yields X\PowerSystem. A folder with fewer than two ancestors leaves
            // Parent null, and the call throws.
            string powerSystem = di.Parent.Parent.FullName + @"\PowerSystem";
            return powerSystem;
        }

    }
}
