/*
 * Posts encrypted JSON requests to an update server and unpacks its replies. The public
 * constructor stores the arguments and at once starts a Task that runs the virtual Do, so
 * subclasses put their work in Do and callers wait on GetTask(). GetUserArea builds the URL from
 * the "updateurl" setting and passes it to DoHttpPost. DoHttpPost adds a secret and a timestamp,
 * encrypts the body with TripleDESForUp, and unwraps the reply's status, result and data parts.
 * The WebClient is disposed after one request, so each instance serves a single call.
 */
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Web;

using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Web.Security;

namespace CalroVo.Update.Bizlogic
{
    /// <summary>
    /// Service_Base
    /// </summary>
    public class Service_BaseForUp
    {
        //客户端
        protected WebClient _client;
        /// <summary>
        /// Base address for requests, read from the "updateurl" appSetting in both constructors; when
        /// it is missing, GetUserArea logs and returns an empty dictionary.
        /// </summary>
        protected string _restUrl;    //URI
        /// <summary>
        /// Sent as the "Secret" field of every DoHttpPost payload.
        /// </summary>
        private string _validateData;    //验证密钥
        /// <summary>
        /// Set by Do implementations when they fail, and read through ExceptionInfo after the task
        /// has finished.
        /// </summary>
        protected string _exceptionInfo;
        /// <summary>
        /// Holds the outcome of Do once the public constructor has started it.
        /// </summary>
        protected Task<bool> _task;
        protected Dictionary<string, object> _arguments;    //参数

        /// <summary>
        /// 异常信息
        /// </summary>
        public string ExceptionInfo 
        {
            get { return _exceptionInfo; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        private Service_BaseForUp()
        {
            _restUrl = ConfigurationManager.AppSettings["updateurl"] ?? "";    //URI
            _validateData = "<SECRET>";    //验证密钥
            // This constructor starts no task, so GetTask returns null for an instance made here.
            _task = null;
            _arguments = null;

            //数据交互模式
            System.Net.ServicePointManager.ServerCertificateValidationCallback =
                  new System.Net.Security.RemoteCertificateValidationCallback((a, ee, o, s) => s == System.Net.Security.SslPolicyErrors.None);

            // The callback set just above is process-wide on ServicePointManager and accepts a
            // server certificate only when it has no policy errors; every construction assigns it
            // again.
            this._client = new WebClient();
            this._client.Headers["Content-Type"] = "application/x-www-form-urlencoded";
            // UTF-8 governs how UploadString encodes the request body and decodes the reply.
            this._client.Encoding = Encoding.UTF8;
        }

        public Task<bool> GetTask()
        {
            // Callers block on .Result to get Do's outcome.
            return _task;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="arguments">参数</param>
        public Service_BaseForUp(Dictionary<string, object> arguments)
        {
            _restUrl = ConfigurationManager.AppSettings["updateurl"] ?? ""; //调用地址
            _validateData = "<SECRET>";    //验证密钥
            _task = null;
            _arguments = null;

            //数据交互模式
            System.Net.ServicePointManager.ServerCertificateValidationCallback =
                  new System.Net.Security.RemoteCertificateValidationCallback((a, ee, o, s) => s == System.Net.Security.SslPolicyErrors.None);

            this._client = new WebClient();
            this._client.Headers["Content-Type"] = "application/x-www-form-urlencoded";
            this._client.Encoding = Encoding.UTF8;

            // The arguments are stored before the task starts so that Do can read them.
            _arguments = arguments;
            // Start runs Do on the thread pool. Because Do is virtual, a subclass override can
            // begin before the subclass constructor body finishes, so overrides must not depend on
            // that body.
            _task = new Task<bool>(() =>
            {
                return Do();
            });
            _task.Start();
        }

        #region 通用方法
        /// <summary>
        /// 任务执行
        /// </summary>
        protected virtual bool Do()
        {
            //实例化
            if (SystemHelperForUp.NetWorkStatus())
            {
                return true;
            }
            else
            {
                // Reached when NetWorkStatus gets neither a ping reply nor a server timestamp.
                _exceptionInfo = "无法连接网络，请检查网络";
                return false;
            }
        }

        /// <summary>
        /// 地区验证服务
        /// </summary>
        /// <param name="interfaceName">接口名称</param>
        /// <param name="methodName">方法名</param>
        /// <param name="paras">参数Json格式</param>
        /// <returns>Dictionary类型参数集合</returns>
        protected Dictionary<string, object> GetUserArea(string interfaceName, string methodName, Dictionary<string, string> paras)
        {
            // With an empty URL no request is made. The caller gets an empty dictionary, the same
            // as for any failure, so emptiness is the only failure signal.
            if (string.IsNullOrEmpty(_restUrl))
            {
                Log2.InsertLog(methodName + ",通信地址未正确配置，请联系端服务提供商");
                return new Dictionary<string, object>();
            }
            else
            {
                // No slash is inserted between the base and interfaceName. For example, updateurl
                // "X/", interfaceName "User" and methodName "Area" give "X/User/Area".
                string url = _restUrl + interfaceName + "/" + methodName;

                return DoHttpPost(url, methodName, paras);
            }
        }

        /// <summary>
        /// http post
        /// </summary>
        /// <param name="url">URL地址</param>
        /// <param name="methodName">方法名</param>
        /// <param name="paras">参数，Json格式</param>
        /// <returns></returns>
        protected Dictionary<string, object> DoHttpPost(string url, string methodName, Dictionary<string, string> paras)
        {
            try
            {
                //固定参数
                Dictionary<string, object> dicForKou = new Dictionary<string, object>();
                dicForKou.Add("Secret", _validateData);

                //添加时间戳参数
                string s = "";
                Service_GetCurrentTimeStampForUp stt = new Service_GetCurrentTimeStampForUp(new Dictionary<string, object> { });
                // A new timestamp service makes its own server call, and this thread blocks on it.
                // Its Do returns false even on success, so the server value is used when the
                // result is false and TimeStamp is non-empty; otherwise local time is used.
                if (!stt.GetTask().Result && !string.IsNullOrEmpty(stt.TimeStamp))
                {
                    s = stt.TimeStamp;
                }
                else
                {
                    // The local fallback is milliseconds since the Unix epoch in UTC.
                    // Convert.ToInt64 rounds, so 1234.6 becomes "1235".
                    double timestamp = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
                    s = Convert.ToInt64(timestamp).ToString();
                }

                // This writes into the caller's dictionary. If a ClientTimeStamp key already
                // exists, or paras is null, the call throws and the catch returns an empty result.
                paras.Add("ClientTimeStamp", s);

                // The payload serializes as {"Secret":…, "Data":{…, "ClientTimeStamp":…}}.
                dicForKou.Add("Data", paras);

                //序列化json
                string param = JsonConvert.SerializeObject(dicForKou);

                // The JSON text is UTF-8 encoded and encrypted with the key from GetSK192, and the
                // returned string is posted as the body.
                param = TripleDESForUp.DES3Encrypt(System.Text.Encoding.UTF8.GetBytes(param), TripleDESForUp.GetSK192());

                //参数
                var result = _client.UploadString(url, "POST", param);

                // Because the client is nulled here, a second call on this instance throws a null
                // reference, which the catch logs and turns into an empty dictionary.
                _client.Dispose();
                _client = null;

                dynamic jsonObj = JsonConvert.DeserializeObject<dynamic>(result);

                // The reply must carry status, result and data members, and each is parsed again
                // as a dictionary. A missing member or a missing "code" key throws into the catch.
                Dictionary<string, object> dicRet = JsonConvert.DeserializeObject<Dictionary<string, object>>(jsonObj.status.ToString());
                // A code of "0" marks failure: the server's msg is logged and an empty dictionary
                // is returned.
                if (dicRet["code"].ToString() == "0")
                {
                    Log2.InsertLog(methodName + ",请求主机错误详情：" + Convert.ToString(dicRet["msg"]));
                    return new Dictionary<string, object>();
                }

                Dictionary<string, object> dicRet2 = JsonConvert.DeserializeObject<Dictionary<string, object>>(jsonObj.result.ToString());
                // The result part gets the same check; data is returned only when neither code is
                // "0".
                if (dicRet2["code"].ToString() == "0")
                {
                    Log2.InsertLog(methodName + ",请求主机错误详情：" + Convert.ToString(dicRet2["msg"]));
                    return new Dictionary<string, object>();
                }

                return JsonConvert.DeserializeObject<Dictionary<string, object>>(jsonObj.data.ToString());

            }
            catch (Exception e)
            {
                // Every exception, whether from the network, encryption or parsing, ends here and
                // is logged with the URL, message and stack trace.
                Log2.InsertLog("\r\n请求URL:" + url + "\r\n请求返回错误详情：" + e.Message + Environment.NewLine + e.StackTrace);
                return new Dictionary<string, object>();
            }
        }
        #endregion
    }
}
