namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemGlobal.FlagManager
{
    /// <summary>
    /// 标记XData标头常量定义
    /// </summary>
    public class XDataInfomation
    {
        #region C_1:XData标头名
        /// <summary>
        /// XData标头名
        /// </summary>
        public const string XDATA_HEAD_NAME = "CylariaXData";
        #endregion
    }


    /// <summary>
    /// 标准图框标记常量定义
    /// </summary>
    public class DrawingFrameInfomation
    {
        #region C_1:图块参照所在图层名
        /// <summary>
        /// 图块参照所在图层名
        /// </summary>
        public const string BLOCK_REFERENCE_LAYER_NAME = "标准图框";
        #endregion


        #region C_2:图块参照XData标记名
        /// <summary>
        /// 图块参照Xdata标记名
        /// </summary>
        public const string BLOCK_REFERENCE_FLAG_NAME = "DrawingFrame";
        #endregion


        #region C_3:外图框所在图层名
        /// <summary>
        /// 外图框所在图层名
        /// </summary>
        public const string PLOT_POLYLINE_LAYER_NAME = "标准图框-外图框";
        #endregion


        #region C_4:外图框XData标记名
        /// <summary>
        /// 外图框XData标记名
        /// </summary>
        public const string PLOT_POLYLINE_FLAG_NAME = "TkOuterPolyline";
        #endregion

    }


    /// <summary>
    /// 图纸目录标记常量定义
    /// </summary>
    public class DrawingListInfomation
    {
        #region C_1:图块参照所在图层名
        /// <summary>
        /// 图块参照所在图层名
        /// </summary>
        public const string BLOCK_REFERENCE_LAYER_NAME = "图纸目录";
        #endregion


        #region C_2:图块参照XData标记名
        /// <summary>
        /// 图块参照Xdata标记名
        /// </summary>
        public const string BLOCK_REFERENCE_FLAG_NAME = "DrawingList";
        #endregion


        #region C_3:外图框所在图层名
        /// <summary>
        /// 外图框所在图层名
        /// </summary>
        public const string PLOT_POLYLINE_LAYER_NAME = "图纸目录-外图框";
        #endregion


        #region C_4:外图框XData标记名
        /// <summary>
        /// 外图框XData标记名
        /// </summary>
        public const string PLOT_POLYLINE_FLAG_NAME = "DrawingListOuterPolyline";
        #endregion

    }


    /// <summary>
    /// 图纸封面标记常量定义
    /// </summary>
    public class DrawingCoverInfomation
    {
        #region C_1:图块参照所在图层名
        /// <summary>
        /// 图块参照所在图层名
        /// </summary>
        public const string BLOCK_REFERENCE_LAYER_NAME = "图纸封面";
        #endregion


        #region C_2:图块参照XData标记名
        /// <summary>
        /// 图块参照Xdata标记名
        /// </summary>
        public const string BLOCK_REFERENCE_FLAG_NAME = "DrawingCover";
        #endregion


        #region C_3:外图框所在图层名
        /// <summary>
        /// 外图框所在图层名
        /// </summary>
        public const string PLOT_POLYLINE_LAYER_NAME = "图纸封面-外图框";
        #endregion


        #region C_4:外图框XData标记名
        /// <summary>
        /// 外图框XData标记名
        /// </summary>
        public const string PLOT_POLYLINE_FLAG_NAME = "DrawingCoverOuterPolyline";
        #endregion

    }


    /// <summary>
    /// 材料汇总表标记常量定义
    /// </summary>
    public class SummaryTableInfomation
    {
        #region C_1:图块参照所在图层名
        /// <summary>
        /// 图块参照所在图层名
        /// </summary>
        public const string BLOCK_REFERENCE_LAYER_NAME = "材料汇总表";
        #endregion


        #region C_2:图块参照XData标记名
        /// <summary>
        /// 图块参照Xdata标记名
        /// </summary>
        public const string BLOCK_REFERENCE_FLAG_NAME = "SummaryTable";
        #endregion


        #region C_3:外图框所在图层名
        /// <summary>
        /// 外图框所在图层名
        /// </summary>
        public const string PLOT_POLYLINE_LAYER_NAME = "标准图框-外图框";
        #endregion


        #region C_4:外图框XData标记名
        /// <summary>
        /// 外图框XData标记名
        /// </summary>
        public const string PLOT_POLYLINE_FLAG_NAME = "TkOuterPolyline";
        #endregion

    }
}
