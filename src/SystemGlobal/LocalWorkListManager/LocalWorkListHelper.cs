/*
 * Builds item folder names for LocalWorkList by joining the given parts with underscores, in
 * argument order.
 */
namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.LocalWorkListManager
{
    /// <summary>
    /// 本地工作表帮助类
    /// </summary>
    public class LocalWorkListHelper
    {
        /// <summary>
        /// 构建任务文件夹名称
        /// </summary>
        public static string CreateTaskFolderName(string danJuBianHao, string xiangMuBianHao, string xiangMuMingCheng)
        {
            // Parts are joined as given, so an empty part still leaves its separator: ("D1", "",
            // "N3") gives "D1__N3".
            string folderName = danJuBianHao + @"_" + xiangMuBianHao + @"_" + xiangMuMingCheng;
            return folderName;
        }

        /// <summary>
        /// 构建任务文件夹名称
        /// </summary>
        public static string CreateTaskFolderName(string danJuBianHao, string xiangMuBianHao, string xiangMuZhangHao, string xiangMuMingCheng)
        {
            string folderName = danJuBianHao + @"_" + xiangMuBianHao + @"_" + xiangMuZhangHao + @"_" + xiangMuMingCheng;
            return folderName;
        }
    }
}
