/*
 * Maps a PDF page size to a canonical media name by looking it up in PDFPageSize.xml, inside the
 * PDFPageSize folder of the PowerSystem root. The width and height are rounded, formatted with the
 * invariant culture and matched exactly against the Width and Height attributes of a PageSize
 * element. The text of that element's media-name child is returned.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.PowerSystem
{
    public class PDFPloterConfig
    {
        /// <summary>
        /// 返回配置文件所在文件夹的路径名
        /// </summary>
        /// <returns>返回配置文件所在文件夹的路径名</returns>
        public static string GetPDFConfigFolderPath()
        {
            string powerSystemFolderPath = PowerSystem.GetPowerSystemPath();
            string sPDFConfigFolderPath = powerSystemFolderPath + "\\PDFPageSize";
            return sPDFConfigFolderPath;
        }

        public static string GetPDFPloterPageSizeConfigFilePath()
        {
            string sPDFConfigFolderPath = GetPDFConfigFolderPath();
            return sPDFConfigFolderPath + @"\PDFPageSize.xml";
        }

        public static string ReadCanonicalMediaNameFromXmlFile(double pdfWidth, double pdfHeight, int eps = 2)
        {
            try
            {
                // Rounding to eps decimals lets near-equal sizes match, e.g. 841.0004 with eps 2
                // becomes 841 and is formatted as "841", so the XML must store 841 rather than
                // 841.00.
                double tuWidth = System.Math.Round(pdfWidth, eps);
                double tuHeight = System.Math.Round(pdfHeight, eps);

                string pdfConfigFilePath = PDFPloterConfig.GetPDFPloterPageSizeConfigFilePath();
                if (File.Exists(pdfConfigFilePath))
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    // 从文件中加载xml数据
                    xmlDocument.Load(pdfConfigFilePath);

                    // Invariant formatting keeps a dot as the decimal separator whatever the
                    // machine culture, so 209.97 stays 209.97 instead of 209,97.
                    string pdfPageSizeStr = "/PDFPageSize/PageSize[@Width='" + tuWidth.ToString(CultureInfo.InvariantCulture) + "' and @Height='" + tuHeight.ToString(CultureInfo.InvariantCulture) + "']";
                    // 选取一个节点
                    XmlNode xmlNode = xmlDocument.SelectSingleNode(pdfPageSizeStr);
                    if (xmlNode != null)
                    {
                        XmlNode xmlNodeAutoCadCanonicalMediaName = xmlNode.SelectSingleNode("AutoCadCanonicalMediaName");
                        if (xmlNodeAutoCadCanonicalMediaName != null)
                        {
                            return xmlNodeAutoCadCanonicalMediaName.InnerText;
                        }
                    }
                }
                // An empty string covers every non-match: no file, no matching PageSize or no
                // media-name child. The catch below gives the same result for load or XPath
                // errors, so callers cannot tell these cases apart.
                return string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
