namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.DataGridViewManager
{
    /// <summary>
    /// 矢量图设计文件清单DataGridView列名
    /// </summary>
    class DWGDesignFilesDataGridViewColumn
    {
        /// <summary>
        /// 《设计文件名》列名
        /// </summary>
        public const string DESIGN_FILE_NAME_ENGLISH = "my_DesignFileName";

        /// <summary>
        /// 设计文件名称
        /// </summary>
        public const string DESIGN_FILE_NAME_CHINESE = "文件名称";
        
        /// <summary>
        /// 《设计文件创建时间》列名
        /// </summary>
        public const string DESIGN_FILE_CREATE_TIME_ENGLISH = "my_DesignFileCreateTime";

        /// <summary>
        /// 设计文件创建时间
        /// </summary>
        public const string DESIGN_FILE_CREATE_TIME_CHINESE = "创建时间";
         
        /// <summary>
        /// 《设计文件最近修改时间》列名
        /// </summary>
        public const string DESIGN_FILE_UPDATE_TIME_ENGLISH = "my_DesignFileLastWriteTime";

        /// <summary>
        /// 设计文件更改时间
        /// </summary>
        public const string DESIGN_FILE_UPDATE_TIME_CHINESE = "更改时间";

        /// <summary>
        /// 《设计文件路径》列名
        /// </summary>
        public const string DESIGN_FILE_PATH_ENGLISH = "my_DesignFilePath";

        /// <summary>
        /// 设计文件路径
        /// </summary>
        public const string DESIGN_FILE_PATH_CHINESE = "文件路径";
    }
}
