namespace CalroVo.AnBiao.Core.Model
{
    /// <summary>
    /// 错误点的类型
    /// </summary>
    public static class ErrorType
    {
        /// <summary>
        /// 错误
        /// </summary>
        public const string ERRO = "错误";
    }
}
