using System.Collections.Generic;

namespace CalroVo.Bizlogic.QingBiaoEntity
{
    /// <summary>
    /// One platform linked to a special area; RowGuid keys the link, so one PlatformGuid can appear
    /// under several areas.
    /// </summary>
    public class PlatformInfo
    {
        /// <summary>
        /// 对应关系主键
        /// </summary>
        public string RowGuid { set; get; }
        /// <summary>
        /// 专区Guid
        /// </summary>
        public string SpecialAreaGuid { set; get; }
        /// <summary>
        /// 平台Guid
        /// </summary>
        public string PlatformGuid { set; get; }

        /// <summary>
        /// 平台名称
        /// </summary>
        public string PlatformName { set; get; }

        /// <summary>
        /// 行政区Code
        /// </summary>
        public string cadriveareacode { set; get; }
        /// <summary>
        /// 拼音首字母
        /// </summary>
        public string FirstSpell { set; get; }

        /// <summary>
        /// 所属子系统列表
        /// </summary>
        public List<PlatformSubsysInfo> sysList { set; get; }
        /// <summary>
        /// 省份名称
        /// </summary>
        public string ProvinceName { set; get; }
        /// <summary>
        /// 地市名称
        /// </summary>
        public string AreaName { set; get; }
        /// <summary>
        /// 区县名称
        /// </summary>
        public string CityName { set; get; }
    }
}
