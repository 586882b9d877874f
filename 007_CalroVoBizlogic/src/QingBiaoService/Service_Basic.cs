/*
 * Sends encrypted requests to a REST service and provides helpers for building request signatures.
 * Constructing a Service_Basic with arguments immediately starts a task that runs Do. The base Do
 * only checks network status and records a message in ExceptionInfo when that check fails.
 * Subclasses reach the service through GetUserArea, which builds the URL and hands off to
 * DoHttpPost; that method SM2-encrypts the JSON of its parameters and returns the response's data
 * as a dictionary. GetSign sorts the parameters by ordinal key order, appends AppSecret and turns
 * the SM3 hash of the result into lowercase hex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using CalroVo.ZTBIntelligentEvaluation.Common;
using AlvorioWinLib.Common.GMCryptoUti;
using Newtonsoft.Json;
using CalroVo.QB.Bizlogic;
using CalroVo.Bizlogic.QingBiaoCommon;
using CalroVo.Update.Bizlogic;
using CalroVo.Bizlogic.QingBiaoHelper;

namespace CalroVo.Bizlogic.QingBiaoService
{
    public class Service_Basic
    {
        protected WebClient _client;
        /// <summary>
        /// Read from WebSetInfoHelper for each instance during field initialization, which happens
        /// before either constructor body runs.
        /// </summary>
        protected string _restUrl = WebSetInfoHelper.GetUrl("<rest-url-key>");
        private string _validateData = "<validate-data>";
        protected string _exceptionInfo;
        protected string AppKey = "<app-key>";
        protected string AppSecret = "<app-secret>";
        protected string PlatFormCode = "<platform-code>";
        protected string ProductionCode = "<production-code>";
        /// <summary>
        /// 请求时间格式
        /// </summary>
        protected string DateTimeFormat = "yyyy-MM-dd HH:mm:ss";
        protected Task<bool> _task = null;
        /// <summary>
        /// Stored for subclasses; the base Do never reads it.
        /// </summary>
        protected Dictionary<string, object> _arguments = null;
        private string pubk = "<public-key>";
        private string prik = "<private-key>";

        public string ExceptionInfo
        {
            get { return _exceptionInfo; }
        }

        private Service_Basic()
        {
            _client = new WebClient();
            _client.Headers["<header-name>"] = "<header-value>";
            _client.Encoding = Encoding.UTF8;
        }

        public Task<bool> GetTask()
        {
            return _task;
        }

        /// <summary>
        /// The task is started here, so Do begins on a thread-pool thread as soon as the object
        /// exists, and GetTask returns a task that is already running.
        /// </summary>
        public Service_Basic(Dictionary<string, object> arguments)
        {
            _client = new WebClient();
            _client.Headers["<header-name>"] = "<header-value>";
            _client.Encoding = Encoding.UTF8;
            _arguments = arguments;
            _task = new Task<bool>(Do);
            _task.Start();
        }

        /// <summary>
        /// Returns true only when SystemHelperForUp reports the network as available; otherwise it
        /// sets _exceptionInfo so callers can read the reason through ExceptionInfo once the task
        /// completes.
        /// </summary>
        protected virtual bool Do()
        {
            if (SystemHelperForUp.NetWorkStatus())
            {
                return true;
            }
            else
            {
                _exceptionInfo = "<network-unavailable-message>";
                return false;
            }
        }

        protected Dictionary<string, object> GetUserArea(string interfaceName, string methodName, Dictionary<string, string> paras, Dictionary<string, string> LogParas = null)
        {
            // The URL is the base URL, then interfaceName, a separator, then methodName, with no
            // encoding of either name.
            string url = _restUrl + interfaceName + "<path-separator>" + methodName;
            return DoHttpPost(url, methodName, paras, LogParas);
        }

        protected Dictionary<string, object> DoHttpPost(string url, string methodName, Dictionary<string, string> paras, Dictionary<string, string> LogParas = null)
        {
            try
            {
                //参数序列化后用SM2加密
                string postData = JsonConvert.SerializeObject(paras);
                postData = SM2Utils.EncryptNew(postData, pubk);
                // The URL and the separate log parameters reach the log file only as 3DES
                // ciphertext keyed with pubk, and only when LogParas has at least one entry.
                if (LogParas != null && LogParas.Count > 0)
                {
                    string encrypted = new Trip3DESQB().EncryptString(url, pubk);
                    Log.Write2LogFiles("<url-log-prefix>" + encrypted);
                    string logJson = JSONHelper.JsonSerializer(LogParas);
                    encrypted = new Trip3DESQB().EncryptString(logJson, pubk);
                    Log.Write2LogFiles("<params-log-prefix>" + encrypted);
                }
                string response = _client.UploadString(url, "<http-method>", postData);
                _client.Dispose();
                _client = null;
                dynamic result = JsonConvert.DeserializeObject<object>(response);
                // The data field is parsed before the code is checked, so a response whose data
                // cannot be read as a dictionary ends in the catch block even when it carries the
                // error code.
                Dictionary<string, object> data = JsonConvert.DeserializeObject<Dictionary<string, object>>(result["<data-key>"].ToString());
                // On the error code, the caller receives a dictionary holding only the message
                // entry, not the data.
                if (result["<code-key>"].ToString() == "<error-code>")
                {
                    Log.Write2LogFiles(methodName + "<message-separator>" + Convert.ToString(result["<message-key>"]));
                    Dictionary<string, object> error = new Dictionary<string, object>();
                    error.Add("<message-key>", Convert.ToString(result["<message-key>"]));
                    return error;
                }
                return data;
            }
            catch (Exception ex)
            {
                // Any failure, whether from the network, encryption or parsing, is logged with the
                // URL and the stack trace. It yields an empty dictionary, so callers can recognize
                // a failed request by a Count of zero.
                Log.Write2LogFiles("<request-failed-prefix>" + url + "<error-separator>" + ex.Message + Environment.NewLine + ex.StackTrace);
                return new Dictionary<string, object>();
            }
        }

        protected string GetSign(Dictionary<string, string> paramsMap)
        {
            // For example {b:"2", a:"1"} becomes a, key-value separator, 1, link separator, b,
            // key-value separator, 2; then the secret separator and AppSecret are appended before
            // hashing.
            string source = convertTreeMap2String(paramsMap, "<link-separator>");
            source = source + "<secret-separator>" + AppSecret;
            byte[] hash = SM3Hash(Encoding.UTF8.GetBytes(source));
            StringBuilder builder = new StringBuilder();
            foreach (byte item in hash)
            {
                builder.Append(byteToHexString(item));
            }
            return builder.ToString();
        }

        public static string byteToHexString(byte ib)
        {
            char[] digits = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f' };
            char[] chars = new char[2];
            // In C#, a shift binds tighter than &. For 167 (0xA7), 167 >> 4 is 10, giving 'a', and
            // 167 & 15 is 7, giving '7', so the result is "a7".
            chars[0] = digits[ib >> 4 & 15];
            chars[1] = digits[ib & 15];
            return new string(chars);
        }

        public static string convertTreeMap2String(Dictionary<string, string> treemap, string linkStr)
        {
            string result = "";
            Dictionary<string, string> sorted = AsciiDictionary(treemap);
            foreach (KeyValuePair<string, string> item in sorted)
            {
                string key = item.Key;
                string value = item.Value;
                // Checking whether result is still empty keeps a link separator from preceding the
                // first pair; an empty dictionary returns "".
                if (result != "")
                {
                    result = result + linkStr + key + "<key-value-separator>" + value;
                }
                else
                {
                    result = result + key + "<key-value-separator>" + value;
                }
            }
            return result;
        }

        public static byte[] SM3Hash(byte[] srcData)
        {
            SM3Digest digest = new SM3Digest();
            digest.BlockUpdate(srcData, 0, srcData.Length);
            // SM3 produces a 32-byte digest, so GetSign returns 64 hex characters.
            byte[] hash = new byte[digest.GetDigestSize()];
            digest.DoFinal(hash, 0);
            return hash;
        }

        public static Dictionary<string, string> AsciiDictionary(Dictionary<string, string> sArray)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            string[] keys = sArray.Keys.ToArray();
            // Ordinal comparison sorts by character code, so "B" (66) comes before "a" (97),
            // unlike culture-aware sorting.
            Array.Sort(keys, string.CompareOrdinal);
            foreach (string key in keys)
            {
                string value = sArray[key];
                result.Add(key, value);
            }
            return result;
        }
    }
}
