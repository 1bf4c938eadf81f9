/*
 * Builds the logo folder path under the system folder and reads the active logo name from an XML
 * file in that folder. ReadActiveCompanyLogo returns string.Empty when the file or its node is
 * missing.
 */
using System.Xml;

using System.IO;
using System.Windows.Forms;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem
{
    /// <summary>
    /// CompanyLogoConfig
    /// </summary>
    public class CompanyLogoConfig
    {
        /// <summary>
        /// 公司Logo文件夹名称
        /// </summary>
        private const string myCompanyLogoFolderName = "CompanyLogo";

        /// <summary>
        /// 当前激活的公司Logo的配置文件
        /// </summary>
        private const string myActiveCompanyLogoXmlFilePath = "ActiveCompanyLogo.xml";
        
        /// <summary>
        /// 公司Logo文件夹路径
        /// </summary>
        /// <returns></returns>
        public static string GetCompanyLogoFolderPath()
        {
            //获取系统文件夹路径
            string powerSystemFolderPath = PowerSystem.GetPowerSystemPath();

            //公司Logo文件夹路径
            string companyLogoFolderPath = Path.Combine(powerSystemFolderPath, CompanyLogoConfig.myCompanyLogoFolderName);

            // Path.Combine adds the separator, so the result is the system folder plus
            // CompanyLogo.
            return companyLogoFolderPath;
        }

        /// <summary>
        /// 配置文件路径
        /// </summary>
        /// <returns></returns>
        public static string GetActiveCompanyLogoConfigPath()
        {
            //获取公司Logo文件夹路径
            string companyLogoFolderPath = CompanyLogoConfig.GetCompanyLogoFolderPath();

            //公司Logo配置文件路径
            string activeCompanyLogoXmlFilePath = Path.Combine(companyLogoFolderPath, CompanyLogoConfig.myActiveCompanyLogoXmlFilePath);

            // The configuration file is expected directly inside the logo folder; this method does
            // not check that it exists.
            return activeCompanyLogoXmlFilePath;
        }

        /// <summary>
        /// 读取激活的公司Logo名称
        /// </summary>
        /// <returns>返回公司Logo名称</returns>
        public static string ReadActiveCompanyLogo()
        {
            //返回的公司Logo名称
            string activeCompanyLogoName = string.Empty;

            //获取当前激活的配置文件
            string activeCompanyLogoConfigPath = CompanyLogoConfig.GetActiveCompanyLogoConfigPath();

            //如果配置文件已经存在则读取当前激活的公司Logo
            if (File.Exists(activeCompanyLogoConfigPath))
            {
                //读取配置文件
                XmlDocument xDoc = new XmlDocument();
                // A null XmlResolver stops the load from fetching external resources such as DTDs.
                xDoc.XmlResolver = null;
                // Load is not wrapped here, so malformed XML throws to the caller.
                xDoc.Load(activeCompanyLogoConfigPath);
                if (xDoc != null)
                {
                    //获取根节点
                    XmlNode xmlNodeRoot = xDoc.SelectSingleNode("ActiveCompanyLogo/ActiveCompanyLogo");
                    // The path selects the ActiveCompanyLogo element under the root element of the
                    // same name; if it is absent, the empty default is returned.
                    if (xmlNodeRoot != null)
                    {
                        // InnerText joins all text inside the node, so child markup there would be
                        // flattened into the name.
                        activeCompanyLogoName = xmlNodeRoot.InnerText;
                    }
                }
            }

            // Returns string.Empty when the file is missing or the node is not found.
            return activeCompanyLogoName;
        }
    }
}
