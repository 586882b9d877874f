/*
 * Static helpers for calling remote services: UTF-8 Base64 encoding, a Unix-epoch timestamp in
 * milliseconds, and a JSON POST that returns the response body as text. PostMsg catches every
 * exception, logs it and returns an empty string, so an empty result can mean either a failure or
 * an empty body.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using CalroVo.ZTBIntelligentEvaluation.Common;

namespace CalroVo.Bizlogic.QingBiaoCommon
{
    /// <summary>
    /// 清标公共方法
    /// </summary>
    public class ComFunctionQingBiaoTool
    {
        /// <summary>
        /// Base64编码（UTF-8）
        /// </summary>
        public static string EncodeBase64(string source)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(source));
        }

        /// <summary>
        /// 当前UTC时间戳（毫秒）
        /// </summary>
        public static long GetUTCTime()
        {
            // Gives milliseconds since 1970-01-01 UTC, e.g. 1.5 seconds after the epoch gives
            // 1500. Using UTC for both now and the epoch keeps the local time zone out of the
            // result.
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds);
        }

        /// <summary>
        /// POST数据（JSON），返回应答文本；出错返回空串
        /// </summary>
        public static string PostMsg(string url, byte[] data)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "application/json;charset=UTF-8";
                // ContentLength must equal the number of bytes written below. A null data throws
                // here, is caught, and the method returns "".
                request.ContentLength = data.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    // The body is read as UTF-8 whatever charset the response declares.
                    return reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                Log.Write2LogFiles("请求[" + url + "]出错：" + ex.Message + Environment.NewLine + ex.StackTrace);
                return "";
            }
        }
    }
}
