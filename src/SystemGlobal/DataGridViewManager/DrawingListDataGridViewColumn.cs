namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DataGridViewManager
{
    /// <summary>
    /// 卷册目录DataGridView列名常量字符串
    /// </summary>
    class DrawingListDataGridViewColumn
    {
        /// <summary>
        /// 《图号》列名
        /// </summary>
        public const string TU_HAO_ENGLISH = "my_drawinglist_tuhao";

        /// <summary>
        /// 图号
        /// </summary>
        public const string TU_HAO_CHINESE = "图号";
        
        /// <summary>
        /// 《图名》列名
        /// </summary>
        public const string TU_MING_ENGLISH = "my_drawinglist_tuming";

        /// <summary>
        /// 图名
        /// </summary>
        public const string TU_MING_CHINESE = "图名";
        
        /// <summary>
        /// 《张数》列名
        /// </summary>
        public const string ZHANG_SHU_ENGLISH = "my_drawinglist_zhangshu";

        /// <summary>
        /// 张数
        /// </summary>
        public const string ZHANG_SHU_CHINESE = "张数";
         
        /// <summary>
        /// 《版本号》列名
        /// </summary>
        public const string BAN_BEN_HAO_ENGLISH = "my_drawinglist_banbenhao";

        /// <summary>
        /// 版本号
        /// </summary>
        public const string BAN_BEN_HAO_CHINESE = "版本号";        
    }
}
