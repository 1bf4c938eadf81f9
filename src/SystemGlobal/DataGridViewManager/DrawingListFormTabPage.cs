namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DataGridViewManager
{
    /// <summary>
    /// 卷册目录TabPage
    /// </summary>
    class DrawingListFormTabPage
    {
        /// <summary>
        /// 《设计文件》TabPage名称
        /// </summary>
        public const string DESIGN_FILE_TAB_PAGE_NAME = "tabPage_FileList";

        /// <summary>
        /// 《卷册目录》TabPage名称
        /// </summary>
        public const string DRAWING_LIST_TAB_PAGE_NAME = "tabPage_DrawingList";
    }
}
