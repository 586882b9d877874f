namespace CalroVo.AnBiao.Core.Model
{
    /// <summary>
    /// 暗标文档格式项（任务与配置中心的检查项）
    /// </summary>
    public enum AnbiaoDocFormatEnum
    {
        /// <summary>
        /// 第一页版心上边距
        /// </summary>
        FIRST_DOC_HEADER_MARGIN_TOP,
        /// <summary>
        /// 第一页版心上边距（配置中心要求）
        /// </summary>
        FIRST_DOC_HEADER_MARGIN_TOP_ASSERT,
        /// <summary>
        /// 非第一页版心上边距
        /// </summary>
        NOT_FIRST_DOC_HEADER_MARGIN_TOP,
        /// <summary>
        /// 非第一页版心上边距（配置中心要求）
        /// </summary>
        NOT_FIRST_DOC_HEADER_MARGIN_TOP_ASSERT,
        /// <summary>
        /// 二次接续第一页版心上边距
        /// </summary>
        SECOND_CONTINUE_FIRST_DOC_HEADER_MARGIN_TOP,
        /// <summary>
        /// 二次接续第一页版心上边距（配置中心要求）
        /// </summary>
        SECOND_CONTINUE_FIRST_DOC_HEADER_MARGIN_ASSERT,
        /// <summary>
        /// 申请名称检查
        /// </summary>
        APPLICATION_NAME_CHECK,
        /// <summary>
        /// 允许的字数
        /// </summary>
        NUM_ALLOWED_FOR_WORD_CHECK,
        /// <summary>
        /// 要求的文档类型
        /// </summary>
        REQ_DOC_TYPE_ASSERT
    }
}
