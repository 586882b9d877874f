namespace Alvorio.FuZhu.PingBiao.Core.Json
{
    /// <summary>
    /// 前端传入的JSON参数名
    /// </summary>
    public class Needjs_Web_Param
    {
        /// <summary>
        /// 措施项报价偏离比例
        /// </summary>
        public const string BphCuoShiBJRatio = "BphCuoShiBJRatio";
    }
}
