namespace CalroVo.AnBiao.Bizlogic.CheckPoint.help
{
    /// <summary>
    /// 审查提示的级别
    /// </summary>
    public enum ValidateLevel
    {
        /// <summary>
        /// 一般提示
        /// </summary>
        White,
        /// <summary>
        /// 警告
        /// </summary>
        Yellow,
        /// <summary>
        /// 错误
        /// </summary>
        Red
    }
}
