/*
 * Supplies twelve string keys, and each value equals its own identifier.
 */
namespace Alvorio.ImportMem
{
    /// <summary>
    /// 基础字段名与登记类型：值是配置文件中的字段名，配置未另给值处取常量自身的名字
    /// </summary>
    public static class cFundamental
    {
        /// <summary>
        /// Values keep the exact casing shown, and C# string equality is case-sensitive. For
        /// example, "REG_Pricing" would not match REG_PRICING.
        /// </summary>
        public const string DATALB_CSXM_SZF = "DATALB_CSXM_SZF";
        public const string DATALEVEL_PART = "DATALEVEL_PART";
        public const string DIC_DataLevel = "DIC_DataLevel";
        public const string DIC_DwgcFdf = "DIC_DwgcFdf";
        public const string DIC_Je = "DIC_Je";
        public const string DIC_ProMc = "DIC_ProMc";
        public const string DIC_RegType = "DIC_RegType";
        public const string DIC_TZBQDSZSl = "DIC_TZBQDSZSl";
        public const string REG_Bid = "REG_Bid";
        public const string REG_Created = "REG_Created";
        public const string REG_PRICING = "REG_PRICING";
        public const string REG_REPORT = "REG_REPORT";
    }
}
