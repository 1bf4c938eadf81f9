namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem
{
    /// <summary>
    /// LineTypeConfig
    /// </summary>
    public class LineTypeConfig
    {
        /// <summary>
        /// 获取线型配置文件夹
        /// </summary>
        /// <returns></returns>
        public static string GetLineTypeConfigFolderPath()
        {
            //获取电力通系统路径
            string powerSystemFolderPath = PowerSystem.GetPowerSystemPath();
            //线型配置文件夹
            string lineTypeConfigFolderPath = powerSystemFolderPath + @"\LineType";
            //返回配置文件夹
            return lineTypeConfigFolderPath;
        }

        /// <summary>
        /// 获取线型参数配置文件
        /// </summary>
        /// <returns></returns>
        public static string GetLinerParameterConfigFilePath()
        {
            //获取线型配置文件夹路径
            string lineTypeConfigFolderPath = LineTypeConfig.GetLineTypeConfigFolderPath();
            //线型参数配置文件
            string lineParameterConfigFilePath = lineTypeConfigFolderPath + @"\LinerParameter.xml";
            //返回参数配置文件
            return lineParameterConfigFilePath;
        }

        /// <summary>
        /// 获取线型配置文件
        /// </summary>
        /// <returns></returns>
        public static string GetLinerConfigFilePath()
        {
            //获取线型配置文件夹路径
            string lineTypeConfigFolderPath = LineTypeConfig.GetLineTypeConfigFolderPath();
            //线型文件
            string lineParameterConfigFilePath = lineTypeConfigFolderPath + @"\Power.lin";
            //返回线型文件
            return lineParameterConfigFilePath;
        }

    }
}
