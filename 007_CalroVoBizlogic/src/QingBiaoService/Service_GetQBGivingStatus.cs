/*
 * Asks a remote web service, through the base class's GetUserArea, for a status tied to a login,
 * platform, customer and app, and returns true only when the reply's returnCode is "1". Do copies
 * four entries from the constructor's arguments into string parameters and sends them with a
 * service key. An empty reply or any exception gives false and stores a message in _exceptionInfo.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using CalroVo.ZTBIntelligentEvaluation.Common;

namespace CalroVo.Bizlogic.QingBiaoService
{
    public class Service_GetQBGivingStatus : Service_BaseNew
    {
        public Service_GetQBGivingStatus(Dictionary<string, object> arguments)
            : base(arguments)
        { }

        protected override bool Do()
        {
            try
            {
                // All four keys must be present in _arguments; a missing key, or a null
                // PlatformID, CustomerID or AppID, throws and is caught below.
                Dictionary<string, string> paramDictionary = new Dictionary<string, string>()
                {
                    { "LoginName", Convert.ToString(_arguments["LoginName"]) },
                    { "PlatformID", _arguments["PlatformID"].ToString() },
                    { "CustomerID", _arguments["CustomerID"].ToString() },
                    { "AppID", _arguments["AppID"].ToString() }
                };
                Dictionary<string, object> resultDictionary = GetUserArea("/Alvorio/WebService/QingBiaoService.asmx/C518623CC60AF8D27B1D7E39D4A5D956", "SERVICE_KEY_PLACEHOLDER", paramDictionary);
                if (resultDictionary.Count > 0)
                {
                    // A reply without returnCode throws into the catch; any other code returns
                    // false and leaves _exceptionInfo unset.
                    return resultDictionary["returnCode"].ToString() == "1" ? true : false;
                }
                else
                {
                    _exceptionInfo = "第三方接口调用失败";
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Callers get the full exception text, while the log gets the message and stack
                // trace.
                _exceptionInfo = ex.ToString();
                Log.Write2LogFiles("Service_GetUserArea业务服务处理异常:" + ex.Message + Environment.NewLine + ex.StackTrace);
                return false;
            }
        }
    }
}
