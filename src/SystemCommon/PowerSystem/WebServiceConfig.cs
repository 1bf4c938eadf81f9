/*
 * Resolves WebServiceXml.xml in the WebServiceXml folder under the PowerSystem root and reads
 * service URLs from it by element name. GetURLByName looks for a direct child of the WebService
 * root element, so a name such as SomeService selects WebService/SomeService and returns its text.
 * The dynamic invoker uses that result to decide whether a call is made at all.
 */
using System.IO;
using System.Xml;
namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem
{
    public class WebServiceConfig
    {
        /// <summary>
        /// 调用此属性 获得WebService服务器URL配置文件夹的路径
        /// </summary>
        /// <returns>WebService配置文件夹的路径</returns>
        public static string GetWebServiceConfigFolderPath()
        {
            string powerSystemFolderPath = PowerSystem.GetPowerSystemPath();
            string sWebServiceConfigFolderPath = powerSystemFolderPath + "\\WebServiceXml";
            return sWebServiceConfigFolderPath;
        }

        /// <summary>
        /// 调用此属性 获得WebService服务器URL配置文件的路径
        /// </summary>
        /// <returns>WebService服务器URL配置文件的路径</returns>
        public static string GetWebServiceConfigFilePath()
        {
            string sWebServiceConfigFolderPath = GetWebServiceConfigFolderPath();
            string sWebServiceConfigFilePath = sWebServiceConfigFolderPath + "\\WebServiceXml.xml";
            return sWebServiceConfigFilePath; ;        
        }

        /// <summary>
        /// 通过节点名获得 webservice对应节点的Url地址
        /// </summary>
        /// <param name="webServiceConfigureNodeName">指定的节点名</param>
        /// <returns>节点名对应的Url地址</returns>
        public static string GetURLByName(string webServiceConfigureNodeName)
        {
            // The URL stays empty when the file is missing, the name is null or empty, or no
            // element matches; the invoker then skips the call and returns null.
            string url = string.Empty;
            string webServiceConfigPath = GetWebServiceConfigFilePath();
            if (File.Exists(webServiceConfigPath))
            {
                if (!string.IsNullOrEmpty(webServiceConfigureNodeName))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(webServiceConfigPath);
                    if (xmlDoc != null)
                    {
                        // Only direct children of the WebService root are matched; with several
                        // same-named children, SelectSingleNode returns the first.
                        string strSelectNode = "WebService" + "/" + webServiceConfigureNodeName;
                        XmlNode xmlNode = xmlDoc.SelectSingleNode(strSelectNode);
                        if (xmlNode != null)
                        {
                            url = xmlNode.InnerText;
                        }
                    }
                }
            }
            return url;
        }
    }
}
