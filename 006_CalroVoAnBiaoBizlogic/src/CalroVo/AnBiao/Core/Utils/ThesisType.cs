namespace CalroVo.AnBiao.Core.Utils
{
    /// <summary>
    /// 论文类型
    /// </summary>
    public static class ThesisType
    {
        /// <summary>
        /// 博士生论文
        /// </summary>
        public const string bsslw = "bsslw";
        /// <summary>
        /// 硕士生论文
        /// </summary>
        public const string dsslw = "dsslw";
    }
}
