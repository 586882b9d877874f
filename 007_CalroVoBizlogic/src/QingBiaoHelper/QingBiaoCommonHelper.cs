// Stand-in for the QingBiao billing service, which can't be had here: charging always answers unpaid,
// the AnBiao check is never free, and RecordQBUseInfo only logs.
using System;
using CalroVo.Bizlogic.QingBiaoModel;
using CalroVo.ZTBIntelligentEvaluation.Common;

namespace CalroVo.Bizlogic.QingBiaoHelper
{
    /// <summary>
    /// 清标公共帮助类：免费检查、扣费、使用记录
    /// </summary>
    /// <remarks>
    /// 计费服务的替身（stand-in for the QingBiao billing service, which can't be had here）：
    /// 扣费一律回答余额不足，暗标检查一律不免费，使用记录只写日志。
    /// </remarks>
    public class QingBiaoCommonHelper
    {
        /// <summary>
        /// 暗标检查是否免费
        /// </summary>
        public static bool IsCheckABFree(string tbFilePath, string areaCode)
        {
            return false;
        }

        /// <summary>
        /// 清标扣费，扣费成功返回true
        /// </summary>
        public static bool CostQBMoeney(string areaCode, string costType)
        {
            Log.Write2LogFiles("清标扣费：地区" + areaCode + "，类型" + costType + "，余额不足");
            return false;
        }

        /// <summary>
        /// 扣费类型：高级清标 / 普通清标
        /// </summary>
        public static string GetCostType()
        {
            return GlobalQingBiao.gPro.IsAdvanced ? "高级清标" : "清标";
        }

        /// <summary>
        /// 记录清标使用信息
        /// </summary>
        public static void RecordQBUseInfo(string areaCode, string projectType)
        {
            Log.Write2LogFiles("清标使用记录：用户" + GlobalQingBiao.gUser.UserGuid + "，地区" + areaCode + "，项目类型" + projectType + "，时间" + DateTime.Now.ToString());
        }
    }
}
