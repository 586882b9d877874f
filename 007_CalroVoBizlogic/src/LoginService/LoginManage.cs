/*
 * Builds what a scan-code login needs: a CA context request made from fixed parameters plus the
 * configured server URL, a QR bitmap made from a content string, and a JSON user payload with a
 * licence window. GetCAContextRequest calls CAParamInstance, which extends CAParamInstanceInit
 * with a ticket flag. It then fills in a description, an ext entry and a time-stamped signature
 * object. D_UserInfo relies on NowTime, which prefers a timestamp from a remote service and falls
 * back to the local clock when that fails.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using QR = ThoughtWorks.QRCode.Codec;
using CA = AlvorioCaDotNet.TBFile;
using System.Windows;
using Newtonsoft.Json;
using CalroVo.Bizlogic.QingBiaoModel;
using CalroVo.Bizlogic.QingBiaoCommon;
using CalroVo.Bizlogic.QingBiaoHelper;
using CalroVo.Bizlogic.QingBiaoEntity;

namespace CalroVo.Bizlogic.LoginService
{
    public class LoginManage
    {

        #region 变量
        private string STR_MP_SERVERURL;
        #endregion

        public LoginManage()
            : base()
        {
            STR_MP_SERVERURL = "";
        }

        /// <summary>
        /// 获取本地CA验证所需参数
        /// </summary>
        /// <returns></returns>
        public CA.TBFileCAContext GetCAContextRequest()
        {
            Dictionary<string, string> objParam = CAParamInstance();
            CA.TBFileCAContext request = CA.TBFileCAContext.getInstance(objParam);

            //业务代码处理
            request.body.qrinfo.des = "登录政务中心";
            request.body.qrinfo.ext.Add("loginipname", "ZDL_APP_EXE");
            CA.SignBean signbean = new CA.SignBean();
            // org holds the current UTC time, turned into its string form and then Base64-encoded.
            signbean.org = ComFunctionQingBiaoTool.EncodeBase64(ComFunctionQingBiaoTool.GetUTCTime().ToString());
            request.body.qrinfo.signatureobjects.Add(signbean);
            return request;
        }

        public Dictionary<string, string> CAParamInstanceInit()
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            // Only the server URL comes from configuration; every other entry is fixed.
            param["mpserverurl"] = WebSetInfoHelper.GetUrl("mpserverurl");
            param["pluginproperties"] = "";
            param["pluginVersion"] = "1.0";
            param["systemCode"] = "QINGBIAO";
            param["bizTypeCode"] = "1.0";
            return param;
        }
        /// <summary>
        /// 获取本地CA验证所需参数
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> CAParamInstance()
        {
            Dictionary<string, string> param = CAParamInstanceInit();
            // Adds the ticket flag on top of the shared base parameters from CAParamInstanceInit.
            param["ticket"] = "true";
            return param;
        }

        /// <summary>
        /// QR码生成
        /// </summary>
        public Bitmap ConvertImage(string strContent)
        {
            try
            {
                Bitmap qrcode = null;
                QR.QRCodeEncoder qrCodeEncoder = new QR.QRCodeEncoder();
                qrCodeEncoder.QRCodeEncodeMode = QR.QRCodeEncoder.ENCODE_MODE.BYTE;
                // Each QR module is drawn as 5 by 5 pixels, with level M error correction.
                qrCodeEncoder.QRCodeScale = 5;
                qrCodeEncoder.QRCodeVersion = 0;
                qrCodeEncoder.QRCodeErrorCorrect = QR.QRCodeEncoder.ERROR_CORRECTION.M;
                qrcode = qrCodeEncoder.Encode(strContent);
                return qrcode;
            }
            catch (Exception ex)
            {
                // Failures are logged and null is returned, so callers receive a null bitmap
                // instead of an exception.
                CalroVo.ZTBIntelligentEvaluation.Common.Log.Write2LogFiles("抓QR码生成失败:" + ex.Message.ToString());
                return null;
            }
        }

        public string D_UserInfo(TBTool_User u)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("UserGuid", u.UserGuid);
            dic.Add("Phone", u.Phone);
            dic.Add("Password", u.Password);
            DateTime nowTime = NowTime();
            // The licence window runs from midnight of the NowTime date to midnight 31 days later.
            // For example, the 1st of a 30-day month ends on the 2nd of the next month. Both dates
            // are formatted with the current culture's ToString.
            dic.Add("LicenseStart", nowTime.Date.ToString());
            dic.Add("LicenseEnd", nowTime.Date.AddDays(31).ToString());
            string str = JsonConvert.SerializeObject(dic);
            return str;
        }

        public DateTime NowTime()
        {
            DateTime Now = DateTime.Now;

            try
            {
                string TimeStampResult = "";
                CalroVo.Update.Bizlogic.Service_GetCurrentTimeStampForUp service = new CalroVo.Update.Bizlogic.Service_GetCurrentTimeStampForUp(
                    new Dictionary<string, dynamic>() { });
                // The service time is used only when GetTask's result is false and a non-empty
                // timestamp came back; otherwise the local time read above stays.
                var t = service.GetTask();
                if (!t.Result) { TimeStampResult = service.TimeStamp; }
                if (!string.IsNullOrEmpty(TimeStampResult))
                {
                    DateTime dateStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                    // Appending four zeros multiplies the timestamp, read as milliseconds, by
                    // 10,000 to give 100-nanosecond ticks. For example, "1500" becomes 15,000,000
                    // ticks, which is 1.5 seconds after the local-time epoch.
                    long lTime = long.Parse(TimeStampResult + "0000");
                    TimeSpan toNow = new TimeSpan(lTime); //加上时间差
                    Now = dateStart.Add(toNow);
                }
            }
            catch
            {
                // Any failure, including a timestamp that will not parse, falls back to the local
                // clock.
                Now = DateTime.Now;
            }
            return Now;
        }

    }
}
