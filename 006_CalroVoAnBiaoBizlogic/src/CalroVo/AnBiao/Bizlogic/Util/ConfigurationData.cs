namespace CalroVo.AnBiao.Bizlogic.Util
{
    /// <summary>
    /// 格式检查的配置数据
    /// </summary>
    public static class ConfigurationData
    {
        /// <summary>
        /// 标准中文字体
        /// </summary>
        public static string StandardCNFont { get; set; } = "宋体";

        /// <summary>
        /// 中英文/数字混排中的英文、数字片段
        /// </summary>
        public static string mixNumberRegex { get; set; } = "[A-Za-z0-9]+";
    }
}
