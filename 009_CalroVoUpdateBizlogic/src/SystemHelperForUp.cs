/*
 * Decides whether the network is reachable. NetWorkStatus pings three public hosts in turn and
 * reports success on the first reply. If none answer, or a ping throws, it falls back to
 * BQPortStatus. BQPortStatus asks the update server for its timestamp through
 * Service_GetCurrentTimeStampForUp and treats a non-empty answer as connectivity.
 * Service_BaseForUp.Do relies on this check.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Web.Security;

using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using System.Runtime.InteropServices;

namespace CalroVo.Update.Bizlogic
{
    public class SystemHelperForUp
    {
        [DllImport("winInet.dll")]
        public static extern bool InternetGetConnectedState(ref int dwFlag, int dwReserved);

        #region 网络状态
        /// <summary>
        /// 获取网络状态
        /// </summary>
        /// <returns>"网络畅通返回true，否则返回false"</returns>
        public static bool NetWorkStatus()
        {
            try
            {
                Ping ping = new Ping();//创建Ping对象      
                List<string> ltServer = new List<string>() { "www.baidu.com", "www.163.com", "www.sina.com" };
                // Hosts are tried in list order. An exception from any Send, such as a failed name
                // lookup, goes straight to the fallback without trying the remaining hosts.
                foreach (string b in ltServer)
                {
                    PingReply pr = ping.Send(b);//向指定IP或者域名的主机发送一个ICMP的echo请求
                    if (pr.Status == IPStatus.Success) return true;
                }

                // All three pings came back with a non-success status, such as a timeout.
                return BQPortStatus();
            }
            catch (Exception dd)
            {
                return BQPortStatus();
            }
        }


        public static bool BQPortStatus()
        {
            try
            {
                string s = "";
                Service_GetCurrentTimeStampForUp stt = new Service_GetCurrentTimeStampForUp(new Dictionary<string, object> { }); ;
                // Blocks until the timestamp request completes. That Do returns false on every
                // path, so this branch is taken and the answer depends on TimeStamp alone.
                if (!stt.GetTask().Result)
                {
                    s = stt.TimeStamp;
                }

                if (!string.IsNullOrEmpty(s))
                {
                    return true;
                }
            }
            catch (Exception er)
            {
                // Any exception is reported as no connectivity.
                return false;
            }

            return false;
        }
        #endregion
    }
}
