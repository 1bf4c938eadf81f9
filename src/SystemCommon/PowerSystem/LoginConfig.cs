/*
 * Resolves the Login folder under the PowerSystem root and the fixed files inside it, then reads
 * and rewrites the user name and password kept in Login.xml. Each of the three file-path getters
 * builds on GetLoginConfigFolderPath, which itself calls PowerSystem.GetPowerSystemPath, so all
 * these locations move together if the root changes. ReadLoginXml and WriteLoginXml both expect a
 * LoginConfiguration root element with UserName and PassWord children. Neither method creates the
 * file, so Login.xml must already exist for a write to have any effect.
 */
using System.IO;
using System.Xml;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem
{
    public class LoginConfig
    {
        /// <summary>
        /// 调用此属性 获得登陆参数文件夹的路径
        /// </summary>
        /// <returns>登陆参数文件夹的路径名</returns>
        public static string GetLoginConfigFolderPath()
        {
            string powerSystemFolderPath = PowerSystem.GetPowerSystemPath();
            // Plain concatenation with a backslash gives a Windows-style path, e.g. a root of
            // D:\App\PowerSystem becomes D:\App\PowerSystem\Login.
            string sLoginConfigFolderPath = powerSystemFolderPath + "\\Login";
            return sLoginConfigFolderPath;
        }

        /// <summary>
        /// 调用此属性 获得登陆界面背景图片的路径名
        /// </summary>
        /// <returns>登陆界面背景图片的路径名</returns>
        public static string GetLoginBackGroundImagePath()
        {
            string sLoginConfigFolderPath = LoginConfig.GetLoginConfigFolderPath();
            string backGroundImagePath = sLoginConfigFolderPath + "\\BackGroundImage.png";
            return backGroundImagePath;

        }

        /// <summary>
        /// 调用此属性 获得LoginForm窗体ICO图标的路径名
        /// </summary>
        /// <returns>LoginForm窗体ICO图标的路径名</returns>
        public static string GetLoginCadIcoPath()
        {
            string sLoginConfigFolderPath = LoginConfig.GetLoginConfigFolderPath();
            string cadIcoPath = sLoginConfigFolderPath + "\\Cad.ico";
            return cadIcoPath;
        }

        /// <summary>
        /// 得到登陆参数文件Login.xml的路径
        /// </summary>
        /// <returns>Login.xml路径</returns>
        public static string GetLoginXmlPath()
        {
            string sLoginConfigFolderPath = LoginConfig.GetLoginConfigFolderPath();
            string xmlPath = sLoginConfigFolderPath + "\\Login.xml";
            return xmlPath;
        }

        public static void ReadLoginXml(out string userName, out string passWord)
        {
            // Both outputs start empty, so callers get empty strings rather than unassigned values
            // when the file or a node is missing.
            userName = string.Empty;
            passWord = string.Empty;
            string xmlPath = GetLoginXmlPath();
            if (File.Exists(xmlPath))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlPath);
                if (xmlDoc != null)
                {
                    XmlNode xmlNode_UserName = xmlDoc.SelectSingleNode("LoginConfiguration/UserName");
                    XmlNode xmlNode_PassWord = xmlDoc.SelectSingleNode("LoginConfiguration/PassWord");
                    // Both nodes must be present; if only one exists neither output is filled, so
                    // a half-written file reads as no saved login.
                    if (xmlNode_UserName != null && xmlNode_PassWord != null)
                    {
                        userName = xmlNode_UserName.InnerText;
                        passWord = xmlNode_PassWord.InnerText;
                    }
                }
            }
        }

        public static void WriteLoginXml(string userName, string passWord)
        {
            string xmlPath = GetLoginXmlPath();
            // A missing Login.xml makes the write a silent no-op; nothing is created and no error
            // is raised.
            if (File.Exists(xmlPath))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlPath);
                if (xmlDoc != null)
                {
                    XmlNode xmlNode_UserName = xmlDoc.SelectSingleNode("LoginConfiguration/UserName");
                    XmlNode xmlNode_PassWord = xmlDoc.SelectSingleNode("LoginConfiguration/PassWord");
                    if (xmlNode_UserName != null && xmlNode_PassWord != null)
                    {
                        xmlNode_UserName.InnerText = userName;
                        xmlNode_PassWord.InnerText = passWord;
                    }
                    // Save runs even when a node was not found, rewriting the file without the new
                    // values.
                    xmlDoc.Save(xmlPath);
                }
            }
        }
    }
}
