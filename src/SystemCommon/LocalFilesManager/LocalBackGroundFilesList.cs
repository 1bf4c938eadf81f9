/*
 * Picks one of three file path lists out of a dictionary keyed by batch name. Each public method
 * passes a fixed key, "TheWholeDwg", "TheSplitDwg" or "TheSplitPdf", to a shared private lookup. A
 * present key returns the list stored in the dictionary itself, so a caller's changes show up
 * there. A missing key returns a new empty list that is not added to the dictionary.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalFilesManager;



namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemCommon.LocalFilesManager
{
    public  class LocalBackGroundFilesList
    {
        /// <summary>
        /// 底图分割界面获取图纸列表字典，根据分割批次key值
        /// </summary>
        /// <param name="filePathDictionary"></param>
        /// <param name="fileKeyName"></param>
        /// <returns></returns>
        private static List<string> GetFileListFromDictionary(Dictionary<string, List<string>> filePathDictionary, string fileKeyName)
        {
          
            string fileListKey = fileKeyName;
            // A null dictionary makes TryGetValue throw NullReferenceException; the keys passed in
            // are constants, so a null key does not occur.
            List<string> dwgPathList = new List<string>();
            List<string> foundPathList;
            // When the key is missing, callers get the empty list created above.
            if (filePathDictionary.TryGetValue(fileListKey, out foundPathList))
            {
                dwgPathList = foundPathList;
            }

            return dwgPathList;
        }

        /// <summary>
        /// 获取“DwgDesign”的文件路径列表
        /// </summary>
        /// <param name="filePathDictionary"></param>
        /// <returns></returns>
        public static List<string> GetFileListFromDictionaryOfDwgDesign(Dictionary<string, List<string>> filePathDictionary)
        {
            // Example: a dictionary holding only "TheSplitDwg" returns an empty list here.
            return GetFileListFromDictionary(filePathDictionary, "TheWholeDwg");
        }

        /// <summary>
        /// 获取“DwgSplit”的文件路径列表
        /// </summary>
        /// <param name="filePathDictionary"></param>
        /// <returns></returns>
        public static List<string> GetFileListFromDictionaryOfDwgSplit(Dictionary<string, List<string>> filePathDictionary)
        {
            return GetFileListFromDictionary(filePathDictionary, "TheSplitDwg");
        }

        /// <summary>
        /// 获取“PdfSplit”的文件路径列表
        /// </summary>
        /// <param name="filePathDictionary"></param>
        /// <returns></returns>
        public static List<string> GetFileListFromDictionaryOfPdfSplit(Dictionary<string, List<string>> filePathDictionary)
        {
            // Same lookup with the PDF batch key; a missing key again yields a fresh empty list.
            return GetFileListFromDictionary(filePathDictionary, "TheSplitPdf");
        }

    }
}
