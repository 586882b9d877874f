namespace CalroVo.Bizlogic.QingBiaoEntity
{
    /// <summary>
    /// 平台下级子系统
    /// </summary>
    public class PlatformSubsysInfo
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
        /// 子系统Guid
        /// </summary>
        public string SysGuid { set; get; }
        /// <summary>
        /// 子系统名称
        /// </summary>
        public string SysName { set; get; }
        /// <summary>
        /// 子系统Url
        /// </summary>
        public string SysUrl { set; get; }
        /// <summary>
        /// 子系统类型
        /// </summary>
        public string SysType { set; get; }
    }
}
