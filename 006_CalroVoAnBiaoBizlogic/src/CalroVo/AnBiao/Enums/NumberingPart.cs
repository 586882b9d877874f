namespace CalroVo.AnBiao.Enums
{
    /// <summary>
    /// 标题首行缩进的判断依据：是否计入编号标签
    /// </summary>
    public enum NumberingPart
    {
        /// <summary>
        /// 计入编号标签
        /// </summary>
        IncludeLabel,
        /// <summary>
        /// 忽略编号标签
        /// </summary>
        IgnoreLabel
    }

    /// <summary>
    /// 格式设置的部位
    /// </summary>
    public enum Buwei
    {
        字符,
        段落
    }
}
