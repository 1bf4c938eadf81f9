/*
 * Stores and retrieves the workspace folder path kept in WorkSpaceSet.xml, inside the WorkSpaceSet
 * folder under the PowerSystem root. Both paths are built with Path.Combine from the two
 * constants. Reading and writing both target the WorkSpaceFolderPath child of a WorkSpaceSet root
 * element. Neither creates the file, so a prepared WorkSpaceSet.xml must be present before a saved
 * path can persist.
 */
using System.IO;
using System.Xml;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem;


namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem
{
    public class WorkSpaceSetConfig
    {
        /// <summary>
        /// Folder and file names relative to the PowerSystem root; changing either moves where both
        /// the read and the write look.
        /// </summary>
        private const string myWorkSpaceSetFolderName = "WorkSpaceSet";
        private const string myWorkSpaceSetXmlFileName = "WorkSpaceSet.xml";
        /// <summary>
        /// 调用此属性 获得工作空间设置文件夹的路径
        /// </summary>
        /// <returns>工作空间设置文件夹的路径</returns>
        public static string GetWorkSpaceSetFolderPath()
        {
            string powerSystemFolderPath = PowerSystem.GetPowerSystemPath();
            string workSpaceSetFolderPath = Path.Combine(powerSystemFolderPath, myWorkSpaceSetFolderName);
            return workSpaceSetFolderPath;
        }

        /// <summary>
        /// 调用此属性 获得工作空间设置配置文件的路径
        /// </summary>
        /// <returns>工作空间设置配置文件的路径</returns>
        public static string GetWorkSpaceSetConfigFilePath()
        {
            string workSpaceSetFolderPath = GetWorkSpaceSetFolderPath();
            string workSpaceSetXmlFilePath = Path.Combine(workSpaceSetFolderPath, myWorkSpaceSetXmlFileName);
            return workSpaceSetXmlFilePath;
        }

        public static string ReadWorkSpaceFolderPathXml()
        {
            // An empty string is returned when the file or element is missing, so callers must
            // treat empty as no configured workspace.
            string workSpaceFolderPath = string.Empty;
            string xmlPath = GetWorkSpaceSetConfigFilePath();
            if (File.Exists(xmlPath))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlPath);
                if (xmlDoc != null)
                {
                    XmlNode xmlNode_WorkSpaceFolderPath = xmlDoc.SelectSingleNode("WorkSpaceSet/WorkSpaceFolderPath");
                    if (xmlNode_WorkSpaceFolderPath != null)
                    {
                        workSpaceFolderPath = xmlNode_WorkSpaceFolderPath.InnerText;
                    }
                }
            }
            return workSpaceFolderPath;
        }

        public static void WriteWorkSpaceFolderPathXml(string workSpaceFolderPath)
        {
            string xmlPath = GetWorkSpaceSetConfigFilePath();
            // Without an existing file nothing is written and no error is raised, so the value is
            // dropped.
            if (File.Exists(xmlPath))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlPath);
                if (xmlDoc != null)
                {
                    XmlNode xmlNode_WorkSpaceFolderPath = xmlDoc.SelectSingleNode("WorkSpaceSet/WorkSpaceFolderPath");
                    if (xmlNode_WorkSpaceFolderPath != null)
                    {
                        xmlNode_WorkSpaceFolderPath.InnerText = workSpaceFolderPath;
                    }
                    // Save runs even when the element was not found, leaving the file without the
                    // new path.
                    xmlDoc.Save(xmlPath);
                }
            }
        }
    }
}
