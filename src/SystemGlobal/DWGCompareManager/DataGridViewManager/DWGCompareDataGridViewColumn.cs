/*
 * Holds the names of the eight comparison grid columns as pairs of string constants: each ENGLISH
 * value is a column Name used as the key in cell lookups, and the matching CHINESE value is its
 * header text. The grid builder, the comparison run and the double-click handler all index cells
 * through these constants, so changing an ENGLISH value keeps them in step.
 */
using System.Windows.Forms;

using CKB.DotNet.ZwCAD.CSharpLib.MessageForm;

namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DWGCompareManager.DataGridViewManager
{
    /// <summary>
    /// Being public const, the values are copied into any assembly compiled against them, and such
    /// assemblies must be rebuilt after a value changes.
    /// </summary>
    public class DWGCompareDataGridViewColumn
    {
        /// <summary>
        /// 当前待比较的DWG
        /// </summary>
        public const string DWG_CURRENT_NEEDED_COMPARE_FILE_NAME_ENGLISH = "DWGCurrentNeededCompareFileName";
        /// <summary>
        /// Cell lookups in this grid use the ENGLISH values, so changing a CHINESE text alters only
        /// the header shown.
        /// </summary>
        public const string DWG_CURRENT_NEEDED_COMPARE_FILE_NAME_CHINESE = "当前待比较的DWG";
        /// <summary>
        /// 历史待比较的DWG
        /// </summary>
        public const string DWG_HISTORY_NEEDED_COMPARE_FILE_NAME_ENGLISH = "DWGHistoryNeededCompareFileName";
        public const string DWG_HISTORY_NEEDED_COMPARE_FILE_NAME_CHINESE = "历史待比较的DWG";
        /// <summary>
        /// 当前比较结果DWG
        /// </summary>
        public const string DWG_CURRENT_RESULT_COMPARE_FILE_NAME_ENGLISH = "DWGCurrentResultCompareFileName";
        public const string DWG_CURRENT_RESULT_COMPARE_FILE_NAME_CHINESE = "当前比较结果DWG";
        /// <summary>
        /// 历史比较结果DWG
        /// </summary>
        public const string DWG_HISTORY_RESULT_COMPARE_FILE_NAME_ENGLISH = "DWGHistoryResultCompareFileName";
        public const string DWG_HISTORY_RESULT_COMPARE_FILE_NAME_CHINESE = "历史比较结果DWG";
        /// <summary>
        /// 当前待比较的DWG路径
        /// </summary>
        public const string DWG_CURRENT_NEEDED_COMPARE_FILE_PATH_ENGLISH = "DWGCurrentNeededCompareFilePath";
        public const string DWG_CURRENT_NEEDED_COMPARE_FILE_PATH_CHINESE = "当前待比较的DWG路径";
        /// <summary>
        /// 历史待比较的DWG路径
        /// </summary>
        public const string DWG_HISTORY_NEEDED_COMPARE_FILE_PATH_ENGLISH = "DWGHistoryNeededCompareFilePath";
        public const string DWG_HISTORY_NEEDED_COMPARE_FILE_PATH_CHINESE = "历史待比较的DWG路径";
        /// <summary>
        /// 当前比较结果DWG路径
        /// </summary>
        public const string DWG_CURRENT_RESULT_COMPARE_FILE_PATH_ENGLISH = "DWGCurrentResultCompareFilePath";
        public const string DWG_CURRENT_RESULT_COMPARE_FILE_PATH_CHINESE = "当前比较结果DWG路径";
        /// <summary>
        /// 历史比较结果DWG路径
        /// </summary>
        public const string DWG_HISTORY_RESULT_COMPARE_FILE_PATH_ENGLISH = "DWGHistoryResultCompareFilePath";
        public const string DWG_HISTORY_RESULT_COMPARE_FILE_PATH_CHINESE = "历史比较结果DWG路径";
    }
}
