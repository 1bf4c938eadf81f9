namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem
{
    /// <summary>
    /// GalleryConfig
    /// </summary>
    public class GalleryConfig
    {
        /// <summary>
        /// 获取画廊配置文件夹
        /// </summary>
        /// <returns>画廊配置路径</returns>
        public static string GetGalleryConfigFolderPath()
        {
            //获取电力通系统路径
            string powerSystemFolderPath = PowerSystem.GetPowerSystemPath();
            //画廊配置文件夹
            string galleryConfigFolderPath = powerSystemFolderPath + @"\Gallery";
            //返回配置文件夹
            return galleryConfigFolderPath;
        }

        /// <summary>
        /// 获取实体预览图标的临时文件夹路径
        /// </summary>
        /// <returns>临时文件夹路径</returns>
        public static string GetEntityPreviewIconTempFolderPath()
        {
            //获取画廊配置文件夹路径
            string galleryConfigFolderPath = GalleryConfig.GetGalleryConfigFolderPath();
            //预览图标文件夹
            string icoTempFolderPath = galleryConfigFolderPath + @"\PreviewIcon";
            //返回文件夹路径
            return icoTempFolderPath;
        }

        /// <summary>
        /// 获取实体块文件的临时文件夹路径
        /// </summary>
        /// <returns>临时文件夹路径</returns>
        public static string GetEntityDwgFileTempFolderPath()
        {
            //获取画廊配置文件夹路径
            string galleryConfigFolderPath = GalleryConfig.GetGalleryConfigFolderPath();
            //块文件文件夹
            string icoTempFolderPath = galleryConfigFolderPath + @"\BlockFile";
            //返回文件夹路径
            return icoTempFolderPath;
        }

    }
}
