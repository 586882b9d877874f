/*
 * Wraps the service call that asks whether the free QingBiao allowance has been granted. It passes
 * the four identifiers as named parameters and turns the task result into a bool.
 */
using System;
using System.Collections.Generic;
using CalroVo.ZTBIntelligentEvaluation.Common;

namespace CalroVo.Bizlogic.QingBiaoService
{
    /// <summary>
    /// 业务服务调用桥
    /// </summary>
    public class BridgeInvokeHel
    {
        /// <summary>
        /// 查询清标赠送（免费）状态，已赠送返回true
        /// </summary>
        public bool GetQBGivingStatus(string loginName, string platformID, string customerID, string appID)
        {
            Service_GetQBGivingStatus service = new Service_GetQBGivingStatus(new Dictionary<string, object>()
            {
                { "LoginName", loginName },
                { "PlatformID", platformID },
                { "CustomerID", customerID },
                { "AppID", appID }
            });
            // Every false result is logged with the service's ExceptionInfo and returned as not
            // granted, so a failed call and a plain no look the same to callers.
            if (service.GetTask().Result)
            {
                return true;
            }
            Log.Write2LogFiles("查询清标赠送状态失败：" + service.ExceptionInfo);
            return false;
        }
    }
}
