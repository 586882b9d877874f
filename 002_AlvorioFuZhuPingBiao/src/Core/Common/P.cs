namespace Alvorio.FuZhu.PingBiao.Core.Common
{
    /// <summary>
    /// 常用参数名
    /// </summary>
    public class P
    {
        /// <summary>
        /// 标段扩展属性名（tbl_ExtValue.keyName）
        /// </summary>
        public class BiaoDuanExt
        {
            /// <summary>
            /// 措施项报价偏离比例
            /// </summary>
            public const string BphCuoShiBJRatio = "BphCuoShiBJRatio";
            /// <summary>
            /// 标段GUID
            /// </summary>
            public const string BiaoDuanGuid = "BiaoDuanGuid";
        }

        /// <summary>
        /// 评标清单参数
        /// </summary>
        public class PingBiao
        {
            /// <summary>
            /// 清单序号3：报价均值行
            /// </summary>
            public const string QDXuHao3 = "QDXuHao3";
            /// <summary>
            /// 清单序号3：合理限价行
            /// </summary>
            public const string QDXuHao3LiMit = "QDXuHao3LiMit";
        }
    }
}
