/*
 * Fetches the server's current timestamp. Construction starts the inherited task, whose Do
 * override posts an empty request to "GetLastPubTicks" under the configured base URL and keeps the
 * raw reply in TimeStamp. Do returns false on every path, so callers such as DoHttpPost and
 * BQPortStatus wait on GetTask() and then judge success by whether TimeStamp is non-empty.
 */
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Web;

using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;

namespace CalroVo.Update.Bizlogic
{
    /// <summary>
    /// 服务器时间戳
    /// </summary>
    public class Service_GetCurrentTimeStampForUp : Service_BaseForUp
    {
        /// <summary>
        /// Stays null until Do receives a non-empty reply; the attribute only hides the field from
        /// debugger variable views.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _timestamp;

        /// <summary>
        /// 构造函数
        /// </summary>
        public Service_GetCurrentTimeStampForUp(Dictionary<string, object> arguments)
            : base(arguments)
        {
        }

        /// <summary>
        /// 任务执行
        /// </summary>
        protected override bool Do()
        {
            //实例化
            try
            {
                // _restUrl comes from the base constructor's "updateurl" setting.
                string result = _client.UploadString(_restUrl + "/GetLastPubTicks", "POST");

                // The client is released after its one request.
                _client.Dispose();
                _client = null;

                if (!string.IsNullOrEmpty(result))
                {
                    TimeStamp = result;
                }
                else
                {
                    // An empty reply counts as failure and leaves TimeStamp null.
                    _exceptionInfo = "===获取服务器时间戳失败===";
                    return false;
                }

            }
            catch (Exception ee)
            {
                // The full exception text, stack included, is kept for ExceptionInfo.
                _exceptionInfo = ee.ToString();
                return false;
            }

            // Reached only after TimeStamp has been set; the false result still lets callers'
            // !Result checks pass.
            return false;
        }

        #region 自动属性
        /// <summary>
        /// 服务器时间戳
        /// </summary>
        public string TimeStamp
        {
            get
            {
                return _timestamp;
            }
            private set
            {
                _timestamp = value;
            }
        }
        #endregion
    }
}
