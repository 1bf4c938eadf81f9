namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem
{
    /// <summary>
    /// IconsConfig
    /// </summary>
    public class IconsConfig
    {
        /// <summary>
        /// 获取图标配置文件夹
        /// </summary>
        /// <returns></returns>
        public static string GetIconsConfigFolderPath()
        {
            //获取电力通系统路径
            string powerSystemFolderPath = PowerSystem.GetPowerSystemPath();
            //图标文件夹
            string iconsConfigFolderPath = powerSystemFolderPath + @"\Icons";
            //返回图标文件夹
            return iconsConfigFolderPath;
        }

        /// <summary>
        /// 获取树节点图标文件路径
        /// </summary>
        /// <returns></returns>
        public static string GetTreeViewNodeIconFilePath()
        {
            //获取图标文件夹路径
            string iconsConfigFolderPath = IconsConfig.GetIconsConfigFolderPath();
            //树节点图标文件
            string treeViewNodeIconFilePath = iconsConfigFolderPath + @"\TreeViewNode.ico";
            //返回图标文件路径
            return treeViewNodeIconFilePath;
        }
    }
}
