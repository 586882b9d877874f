/*
 * Defines column-name constants for row import and a one-member enum for the list category. Each
 * constant's value is exactly its own identifier text, so code using a constant and code using the
 * literal name reach the same string.
 */
namespace Alvorio.ImportMem
{
    /// <summary>
    /// 行配置：值是配置文件中的字段名，配置未另给值处取常量自身的名字
    /// </summary>
    public static class RowConfig
    {
        /// <summary>
        /// 列名
        /// </summary>
        public static class ColName
        {
            /// <summary>
            /// Every value below must stay equal to its constant's name. Changing one side alone
            /// breaks the match that the class summary relies on.
            /// </summary>
            public const string 不含税中标价 = "不含税中标价";
            public const string 专业 = "专业";
            public const string 中标价 = "中标价";
            public const string 主材费 = "主材费";
            public const string 人材机汇总_人材机类别 = "人材机汇总_人材机类别";
            public const string 人材机汇总_编码 = "人材机汇总_编码";
            public const string 名称 = "名称";
            public const string 含税合价 = "含税合价";
            public const string 增值税税额 = "增值税税额";
            public const string 安装费 = "安装费";
            public const string 是否为战略新兴产业项目 = "是否为战略新兴产业项目";
            public const string 附件费 = "附件费";
        }
    }

    /// <summary>
    /// 清单类别
    /// </summary>
    public enum EnumQingDanType
    {
        /// <summary>
        /// This is the only member, so its value is 0 and it is also the default of any field of
        /// this enum type.
        /// </summary>
        安装工程费
    }
}
