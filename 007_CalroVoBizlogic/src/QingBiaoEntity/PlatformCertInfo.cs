namespace CalroVo.Bizlogic.QingBiaoEntity
{
    /// <summary>
    /// 平台下所支持的证书
    /// </summary>
    public class PlatformCertInfo
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string RowGuid { set; get; }
        /// <summary>
        /// 平台Guid
        /// </summary>
        public string PlatformGuid { set; get; }
        /// <summary>
        /// 证书Guid
        /// </summary>
        public string CertGuid { set; get; }
        /// <summary>
        /// 证书名称
        /// </summary>
        public string CertName { set; get; }
        /// <summary>
        /// 证书申办网址
        /// </summary>
        public string caapplyurl { set; get; }
        /// <summary>
        /// 证书图片
        /// </summary>
        public string certpicurl { set; get; }
    }
}
