/*
 * Base class for calls to a remote JSON service whose address comes from the "qingbiaourl"
 * setting. The public constructor stores the arguments and at once starts a task running the
 * virtual Do. Callers read that task's result through GetTask. The base Do only checks network
 * status, and stores a message in ExceptionInfo when the check fails. Derived classes send
 * requests through GetUserArea, which builds the URL and hands off to DoHttpPost. DoHttpPost wraps
 * the parameters with a token and timestamp, encrypts the JSON, posts it and returns the reply's
 * infoData, or an empty dictionary on any failure.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Net;
using CalroVo.Bizlogic.QingBiaoHelper;
using CalroVo.ZTBIntelligentEvaluation.Common;
using Newtonsoft.Json;
using CalroVo.Bizlogic.QingBiaoCommon;
using CalroVo.Update.Bizlogic;

namespace CalroVo.Bizlogic.QingBiaoService
{
    public class Service_BaseNew
    {
        /// <summary>
        /// Serves one request only, because DoHttpPost disposes the client and sets this field to
        /// null afterwards.
        /// </summary>
        protected WebClient _client;
        protected string _restUrl;
        private string _validateData;
        protected String _exceptionInfo;
        public string ExceptionInfo
        {
            get { return _exceptionInfo; }
        }
        protected Task<bool> _task;
        /// <summary>
        /// Creates no task, so GetTask on such an instance returns null.
        /// </summary>
        private Service_BaseNew()
        {
            _restUrl = WebSetInfoHelper.GetUrl("qingbiaourl");
            _validateData = "YOUR_TOKEN_ID";

            _task = null;
            _arguments = null;
            _client = new WebClient();
            _client.Headers["Content-Type"] = "application/json";
            _client.Encoding = Encoding.UTF8;
        }


        public Task<bool> GetTask()
        {
            return _task;
        }
        protected Dictionary<String, Object> _arguments;
        public Service_BaseNew(Dictionary<String, Object> arguments)
        {
            _restUrl = WebSetInfoHelper.GetUrl("qingbiaourl");
            _validateData = "YOUR_TOKEN_ID";
            _task = null;
            _arguments = null;
            _client = new WebClient();
            _client.Headers["Content-Type"] = "application/json";
            _client.Encoding = Encoding.UTF8;
            _arguments = arguments;
            // Work begins during construction; GetTask().Result blocks until Do has finished.
            _task = new Task<bool>(Do);
            _task.Start();
        }


        protected virtual bool Do()
        {
            if (SystemHelperForUp.NetWorkStatus())
            {
                return true;
            }
            else
            {
                _exceptionInfo = "投标人客户端服务没有启动，如何已经启动，请查看防火墙设置";
                return false;
            }
        }

        protected Dictionary<string, object> GetUserArea(string interfaceName, string methodName, Dictionary<string, string> paras)
        {
            // Plain concatenation, so base "B/" with names "I" and "M" gives "B/I/M"; _restUrl
            // must therefore end with a slash.
            string url = _restUrl + interfaceName + "/" + methodName;
            return DoHttpPost(url, methodName, paras);
        }

        protected Dictionary<string, object> DoHttpPost(string url, string methodName, Dictionary<string, string> paras)
        {
            try
            {
                Dictionary<string, object> param1 = new Dictionary<string, object>();
                param1.Add("tokenid", _validateData);
                string timeStr = "";
                Service_GetCurrentTimeStampForUp task = new Service_GetCurrentTimeStampForUp(new Dictionary<string, object>());
                // The timestamp task's TimeStamp is used only when that task returns false and the
                // value is non-empty; in every other case the local clock is used.
                if (!task.GetTask().Result && !string.IsNullOrEmpty(task.TimeStamp))
                {
                    timeStr = task.TimeStamp;
                }
                else
                {
                    // Gives milliseconds since the Unix epoch, so 1.5 seconds after it becomes
                    // "1500".
                    double js = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
                    timeStr = Convert.ToInt64(js).ToString();
                }
                // Changes the caller's dictionary; if it already holds "timeStamp", Add throws and
                // the catch returns an empty result.
                paras.Add("timeStamp", timeStr);
                param1.Add("parameterMap", paras);
                string param = JsonConvert.SerializeObject(param1);
                // The whole JSON envelope is Triple DES encrypted with the key from GetSK192, and
                // the encrypted string is what gets posted.
                param = TripleDESForUp.DES3Encrypt(Encoding.UTF8.GetBytes(param), TripleDESForUp.GetSK192());
                string rs = _client.UploadString(url, "post", param);
                _client.Dispose();
                _client = null;
                var rs1 = JsonConvert.DeserializeObject<dynamic>(rs);
                // The reply must contain status, businessStatus and infoData; if one is missing,
                // an exception is thrown and handled by the catch.
                Dictionary<string, object> d1 = JsonConvert.DeserializeObject<Dictionary<string, object>>(rs1.status.ToString());
                // Transport status is checked before business status. Either failure logs its info
                // and returns an empty dictionary, so callers cannot tell a failure from an empty
                // infoData.
                if (d1["success"].ToString() == "false")
                {
                    Log.Write2LogFiles(methodName + "返回处理失败" + Convert.ToString(d1["info"]));
                    return new Dictionary<string, object>();
                }
                Dictionary<string, object> d2 = JsonConvert.DeserializeObject<Dictionary<string, object>>(rs1.businessStatus.ToString());
                if (d2["success"].ToString() == "false")
                {
                    Log.Write2LogFiles(methodName + "业务处理失败" + Convert.ToString(d2["info"]));
                    return new Dictionary<string, object>();
                }
                Dictionary<string, object> d = JsonConvert.DeserializeObject<Dictionary<string, object>>(rs1.infoData.ToString());
                return d;
            }
            catch (Exception ex)
            {
                Log.Write2LogFiles("调用url:[" + url + "] 出现异常," + ex.Message + Environment.NewLine + ex.StackTrace);
                return new Dictionary<string, object>();
            }
        }

    }

}
