namespace CalroVo.AnBiao.Core.Method
{
    /// <summary>
    /// 格式值的单位
    /// </summary>
    public static class FormatUnit
    {
        /// <summary>
        /// 磅
        /// </summary>
        public const string PT = "磅";
        /// <summary>
        /// 字符
        /// </summary>
        public const string CH = "字符";
    }
}
