using System.Collections.Generic;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Core.Common
{
    /// <summary>
    /// 检查线程共用的数据
    /// </summary>
    public static class BeginThread
    {
        /// <summary>
        /// 按检查类型共用的格式（调用方没有给出格式时使用）
        /// </summary>
        public static Dictionary<GlobalContext.CheckType, FormatInfo> checkFormatInfos = new Dictionary<GlobalContext.CheckType, FormatInfo>();
    }
}
