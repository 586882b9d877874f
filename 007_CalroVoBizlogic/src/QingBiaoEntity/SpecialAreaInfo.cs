namespace CalroVo.Bizlogic.QingBiaoEntity
{
    /// <summary>
    /// 专区信息
    /// </summary>
    public class SpecialAreaInfo
    {
        /// <summary>
        /// 是否在用
        /// </summary>
        public string IsUse { set; get; }
        /// <summary>
        /// 地市名称
        /// </summary>
        public string AreaName { set; get; }
        /// <summary>
        /// 省份名称
        /// </summary>
        public string ProvinceName { set; get; }
        /// <summary>
        /// 省行政区码
        /// </summary>
        public string Province { set; get; }
        /// <summary>
        /// 专区Guid
        /// </summary>
        public string RowGuid { set; get; }
        /// <summary>
        /// 网站LOGO
        /// </summary>
        public string LogoUrl { set; get; }
        /// <summary>
        /// 市行政区编码
        /// </summary>
        public string City { set; get; }
        /// <summary>
        /// 区县名称
        /// </summary>
        public string CityName { set; get; }
        /// <summary>
        /// Stored as a plain string alongside AreaName and CityName; nothing here ties it to
        /// either.
        /// </summary>
        public string XiaQuName { set; get; }
        /// <summary>
        /// 区域Code
        /// </summary>
        public string AreaCode { set; get; }
    }
}
