namespace CalroVo.AnBiao.Utils
{
    /// <summary>
    /// 审查结果类型
    /// </summary>
    public enum ReviewResultType
    {
        /// <summary>
        /// 内容错误
        /// </summary>
        WrongContent,
        /// <summary>
        /// 段落格式错误
        /// </summary>
        WrongParaFormat,
        /// <summary>
        /// 段落缩进错误
        /// </summary>
        WrongParaIndent
    }
}
