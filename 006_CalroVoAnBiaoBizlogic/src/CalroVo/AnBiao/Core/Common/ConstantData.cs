namespace CalroVo.AnBiao.Core.Common
{
    /// <summary>
    /// 常量
    /// </summary>
    public static class ConstantData
    {
        /// <summary>
        /// 错误码：功能未实现
        /// </summary>
        public const string EC0100 = "EC0100";
    }
}
