/*
 * Looks up a standard page-size name for a given PDF width and height in PDFPageReaderSize.xml,
 * stored in the same PDFPageSize folder used for plotting. Paths are joined with Path.Combine.
 * Matching rounds both sizes and compares them, as invariant-culture text, with the Width and
 * Height attributes of a PageReaderSize element.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem
{
    public class PDFReaderConfig
    {
        /// <summary>
        /// 返回配置文件所在文件夹的路径名
        /// </summary>
        /// <returns>返回配置文件所在文件夹的路径名</returns>
        public static string GetPDFConfigFolderPath()
        {
            string powerSystemFolderPath = PowerSystem.GetPowerSystemPath();
            string sPDFConfigFolderPath = Path.Combine(powerSystemFolderPath, "PDFPageSize");
            return sPDFConfigFolderPath;
        }

        public static string GetPDFPageSizeConfigFilePath()
        {
            string sPDFConfigFolderPath = GetPDFConfigFolderPath();
            return Path.Combine(sPDFConfigFolderPath, "PDFPageReaderSize.xml");
        }

        public static string ReadPDFPageSizeNameFromXmlFile(double pdfWidth, double pdfHeight, int eps = 2)
        {
            try
            {
                // This uses the same rounding as the plotter lookup; with eps 2, 210.004 becomes
                // 210 and is searched as Width='210'.
                double tuWidth = Math.Round(pdfWidth, eps);
                double tuHeight = Math.Round(pdfHeight, eps);

                string pdfConfigFilePath = PDFReaderConfig.GetPDFPageSizeConfigFilePath();
                if (File.Exists(pdfConfigFilePath))
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    // 从文件中加载xml数据
                    xmlDocument.Load(pdfConfigFilePath);

                    string pdfPageSizeStr = "/PDFPageReaderSize/PageReaderSize[@Width='" + tuWidth.ToString(CultureInfo.InvariantCulture) + "' and @Height='" + tuHeight.ToString(CultureInfo.InvariantCulture) + "']";
                    // 选取一个节点
                    
                    XmlNode xmlNode = xmlDocument.SelectSingleNode(pdfPageSizeStr);
                    if (xmlNode != null)
                    {
                        // The name comes from the StandardName attribute. If the matched element
                        // lacks that attribute, the indexer gives null, and the resulting
                        // exception is caught below, which returns an empty string.
                        return xmlNode.Attributes["StandardName"].Value;
                    }
                }
                return String.Empty;
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }
    }
}
