namespace CalroVo.Bizlogic.QingBiaoModel
{
    /// <summary>
    /// 清标项目参数（属性名即启动参数名）
    /// </summary>
    public class QingBiao_Pro
    {
        /// <summary>
        /// 地区编码
        /// </summary>
        public string CityCode { get; set; }
        /// <summary>
        /// 单位名称
        /// </summary>
        public string DWName { get; set; }
        /// <summary>
        /// 暗标免费检查标识
        /// </summary>
        public string FreeABHash { get; set; }
        /// <summary>
        /// 项目类型
        /// </summary>
        public string ProjectType { get; set; }
        /// <summary>
        /// XSD地区编码
        /// </summary>
        public string XsdAreaCode { get; set; }
        /// <summary>
        /// 暗标检查是否免费（由计费决定）
        /// </summary>
        public bool IsABFree { get; set; }
        /// <summary>
        /// 是否高级清标
        /// </summary>
        public bool IsAdvanced { get; set; }
        /// <summary>
        /// 是否允许暗标检查
        /// </summary>
        public bool IsAllowAnBiao { get; set; }
        /// <summary>
        /// 未加密投标文件只检查技术标文档
        /// </summary>
        public bool IsUnencryptedTBOnlyCheckJSBDoc { get; set; }
        /// <summary>
        /// 投标文件路径（文件或解开的文件夹，暗标文档从中查找）
        /// </summary>
        public string TBFilePath { get; set; }
        /// <summary>
        /// 暗标格式模板（FormatInfoNew 的 JSON）
        /// </summary>
        public string AnBiaoFormat { get; set; }
    }
}
