/*
 * Reads a named entry from an XML settings file into a LinerParameter. It looks for an element
 * named linerName directly under a LinerParameter root and copies its ConstantWidth child into the
 * result. A missing file, a missing entry or an unparsable number leaves the width at 0.0.
 */
using System.IO;
using System.Xml;


namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LinerParameter
{
    public class LinerParameterSetting
    {

        public static LinerParameter ReadLineTypeXml(string xmlPath, string linerName)
        {
            LinerParameter lp = new LinerParameter();

            if (File.Exists(xmlPath) == true)
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, the loader does not fetch external DTDs or entities referenced
                // by the file.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(xmlPath);

                if (xmlDoc != null)
                {
                    // linerName is pasted into the XPath, so it must be a valid element name;
                    // "Thin" selects LinerParameter/Thin.
                    XmlNode node = xmlDoc.SelectSingleNode(@"LinerParameter/" + linerName);
                    if (node != null)
                    {
                        XmlNodeList nodeList = node.ChildNodes;
                        foreach (XmlNode child in nodeList)
                        {
                            switch (child.Name)
                            {
                                case "ConstantWidth":
                                    double constantWidth = 0.0;
                                    // Parsing uses the current culture's number format.
                                    double.TryParse(child.InnerText, out constantWidth);
                                    lp.ConstantWidth = constantWidth;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            return lp;
        }





    }
}
