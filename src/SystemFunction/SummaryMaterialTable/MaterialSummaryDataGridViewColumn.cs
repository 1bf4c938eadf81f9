/*
 * Defines paired names for each summary grid column. Each _ENGLISH value is the column Name used
 * as a lookup key, and each _CHINESE value is the header shown to the user.
 */
namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.SummaryMaterialTable
{
    class MaterialSummaryDataGridViewColumn
    {
        #region 物料基本信息

        /// <summary>
        /// The basic-information keys match the drawing table column names read in MaterialDwgGet,
        /// such as my_m_code and my_m_name.
        /// </summary>
        public const string M_CODE_ENGLISH = "my_m_code";

        public const string M_CODE_CHINESE = "物料代码";

        public const string M_NAME_ENGLISH = "my_m_name";

        public const string M_NAME_CHINESE = "物料名称";

        public const string M_DESC_ENGLISH = "my_m_desc";

        public const string M_DESC_CHINESE = "物料描述";

        public const string M_UNIT_NAME_ENGLISH = "my_m_unit_name";

        public const string M_UNIT_NAME_CHINESE = "单位";
        #endregion

        #region//计数相关
        /// <summary>
        /// 计算数量
        /// </summary>
        public const string M_COUNT_ENGLISH = "my_count";

        /// <summary>
        /// The count column's key is my_count, without the my_m_ prefix that the material field
        /// keys share.
        /// </summary>
        public const string M_COUNT_CHINESE = "计算数量";

        public const string M_REMARK_ENGLISH = "my_m_remark";

        public const string M_REMARK_CHINESE = "备注";
        /// <summary>
        /// 调整数量
        /// </summary>

        public const string M_MODIFIED_COUNT_ENGLISH = "my_modified_count";

        public const string M_MODIFIED_COUNT_CHINESE = "调整数量";

        #endregion

        #region//代码相关
        /// <summary>
        /// 物料类型
        /// </summary>
        public const string M_CATEGORY_ENGLISH = "my_m_category";

        /// <summary>
        /// The category and id keys, my_m_category and my_m_id, are the pair that identifies a
        /// material in the duplicate check.
        /// </summary>
        public const string M_CATEGORY_CHINESE = "物料类型";
        /// <summary>
        /// 物料Id
        /// </summary>
        public const string M_ID_ENGLISH = "my_m_id";

        /// <summary>
        /// The duplicate check writes my_m_id and my_m_category as literals, so renaming these
        /// constants also requires changing those literals.
        /// </summary>
        public const string M_ID_CHINESE = "物料ID";
        /// <summary>
        /// 物料扩展代码
        /// </summary>
        public const string M_EXTEND_CODE_ENGLISH = "my_m_extend_code";

        public const string M_EXTEND_CODE_CHINESE = "物料扩展代码";

        public const string M_EXTEND_DESC_ENGLISH = "my_m_extend_desc";

        public const string M_EXTEND_DESC_CHINESE = "物料扩展描述";
        /// <summary>
        /// 物料记录的行GUID
        /// </summary>
        public const string M_ROW_GUID_ENGLISH = "my_m_row_guid";

        public const string M_ROW_GUID_CHINESE = "行GUID";
        /// <summary>
        /// 主料、辅料标志
        /// </summary>
        public const string M_ASSISTANT_FLAG_ENGLISH = "my_m_assitant_flag";

        public const string M_ASSISTANT_FLAG_CHINESE = "辅助物料的标志";
        /// <summary>
        /// 实际物料的代码
        /// </summary>
        public const string M_REAL_CODE_ENGLISH = "my_m_real_code";

        public const string M_REAL_CODE_CHINESE = "物料实际代码";


        #endregion


    }
}
