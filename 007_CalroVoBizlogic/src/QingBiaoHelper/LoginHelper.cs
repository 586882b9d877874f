/*
 * Checks a user against the login service. On failure it reports why through errMsg and logs the
 * result with loginId and dogNum.
 */
using System;
using System.Collections.Generic;
using CalroVo.Bizlogic.QingBiaoService;
using CalroVo.ZTBIntelligentEvaluation.Common;

namespace CalroVo.Bizlogic.QingBiaoHelper
{
    /// <summary>
    /// 登录帮助类
    /// </summary>
    public class LoginHelper
    {
        /// <summary>
        /// 登录校验：由用户中心校验该用户，失败时 errMsg 为失败原因
        /// </summary>
        public static bool Login(string userGuid, string loginId, string dogNum, ref string errMsg)
        {
            Service_LoginPro service = new Service_LoginPro(new Dictionary<string, object>()
            {
                { "UserName", loginId },
                { "Password", "登录校验" },
                { "username", loginId },
                { "userguid", userGuid }
            });
            // Blocks the caller until the task completes.
            if (service.GetTask().Result)
            {
                return true;
            }
            // Uses the service's own error message first, and falls back to ExceptionInfo when
            // there is no login entity or its message is empty.
            errMsg = service.loginEntity != null && !string.IsNullOrEmpty(service.loginEntity.ErrorMsg) ? service.loginEntity.ErrorMsg : service.ExceptionInfo;
            Log.Write2LogFiles("登录校验失败：" + loginId + "，证书" + dogNum + "，" + errMsg);
            return false;
        }
    }
}
