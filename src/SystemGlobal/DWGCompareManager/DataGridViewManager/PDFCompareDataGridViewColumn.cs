/*
 * Holds six pairs of string constants for a PDF comparison grid, each pair giving an ENGLISH
 * column key and a CHINESE header text in the same pattern as the DWG column constants.
 */
using System.Windows.Forms;

using CKB.DotNet.ZwCAD.CSharpLib.MessageForm;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.DataGridViewManager
{
    /// <summary>
    /// As public const values they are embedded into callers at compile time, so changing one
    /// requires rebuilding those callers.
    /// </summary>
    public class PDFCompareDataGridViewColumn
    {
        /// <summary>
        /// 数据源文件夹
        /// </summary>
        public const string PDF_SRC_FOLDER_NAME_ENGLISH = "PDFSourceFileNameWithoutExtention";
        public const string PDF_SRC_FOLDER_NAME_CHINESE = "数据源";
        /// <summary>
        /// 当前比较结果PDF
        /// </summary>
        public const string PDF_CURRENT_RESULT_COMPARE_FILE_NAME_ENGLISH = "PDFCurrentResultCompareFileName";
        public const string PDF_CURRENT_RESULT_COMPARE_FILE_NAME_CHINESE = "当前比较结果PDF";
        /// <summary>
        /// 历史比较结果PDF
        /// </summary>
        public const string PDF_HISTORY_RESULT_COMPARE_FILE_NAME_ENGLISH = "PDFHistoryResultCompareFileName";
        public const string PDF_HISTORY_RESULT_COMPARE_FILE_NAME_CHINESE = "历史比较结果PDF";
        /// <summary>
        /// 当前比较结果PDF路径
        /// </summary>
        public const string PDF_CURRENT_RESULT_COMPARE_FILE_PATH_ENGLISH = "PDFCurrentResultCompareFilePath";
        public const string PDF_CURRENT_RESULT_COMPARE_FILE_PATH_CHINESE = "当前比较结果PDF路径";
        /// <summary>
        /// 历史比较结果PDF路径
        /// </summary>
        public const string PDF_HISTORY_RESULT_COMPARE_FILE_PATH_ENGLISH = "PDFHistoryResultCompareFilePath";
        public const string PDF_HISTORY_RESULT_COMPARE_FILE_PATH_CHINESE = "历史比较结果PDF路径";
        /// <summary>
        /// 比较类型
        /// </summary>
        public const string COMPARE_TYPE_ENGLISH = "CompareType";
        /// <summary>
        /// The COMPARE_TYPE pair is the only one here with no matching constant in
        /// DWGCompareDataGridViewColumn.
        /// </summary>
        public const string COMPARE_TYPE_CHINESE = "比较类型";
    }
}
