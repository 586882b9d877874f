/*
 * Drives a scan-code login against the mpserverurl service. GetQRImage requests a QR code and
 * renders it for a WPF Image, and picTime_Tick is then called repeatedly to learn whether that
 * code has been scanned. GetQRImage must run first, because it stores the CA request and the
 * qrcodeid that picTime_Tick and GetUserInfobyauthcode read. When a scan is reported and
 * GlobalQingBiao.gUser holds no usable user, the scan's authcode is exchanged for user details.
 * Those details are written into gUser before LoginHelper.Login is called, and each outcome comes
 * back as a ServiceInfo with isOk and msg.
 */
using Newtonsoft.Json;
using CalroVo.QB.Bizlogic;
using CalroVo.Bizlogic.QingBiaoCommon;
using CalroVo.Bizlogic.QingBiaoHelper;
using CalroVo.Bizlogic.QingBiaoModel;
using System;
using System.Collections.Generic;
using System.Windows;
using QR = ThoughtWorks.QRCode.Codec;
using CA = AlvorioCaDotNet.TBFile;
using System.Windows.Media.Imaging;
using CalroVo.ZTBIntelligentEvaluation.Common;
using System.Threading;

namespace CalroVo.Bizlogic.LoginService
{
    public class ScanCodeLogin
    {
        #region 成员属性
        private string STR_MP_SERVERURL;
        /// <summary>
        /// The qrcodeid of the most recently generated code; picTime_Tick sends it to ask about
        /// that code's status.
        /// </summary>
        private string strQRInfoCode;

        /// <summary>
        /// Set by GetQRImage and reused afterwards: its head supplies platformcode and token to
        /// later calls, and its qrinfo is replaced once a scan is reported.
        /// </summary>
        CA.TBFileCAContext request;
        LoginManage loginmanage;

        /// <summary>
        /// 类型, 系统统一登录逻辑改写版
        /// </summary>
        public enum ProLoginType
        {
            Pwd = 1,
            Sms,
            CA,
            Bzt,
            QR
        }

        #endregion

        #region 构造方法

        public ScanCodeLogin()
            : base()
        {
            STR_MP_SERVERURL = WebSetInfoHelper.GetUrl("mpserverurl");
            loginmanage = new LoginManage();
        }
        /// <summary>
        /// 生成BitmapImage输出给前台Image显示
        /// </summary>
        /// <returns></returns>
        private BitmapImage ConvertBitmapToBitmapImage(System.Drawing.Bitmap bitmap)
        {
            // The stream is disposed when this method returns. OnLoad caching makes EndInit decode
            // all pixels while the stream is still open, and Freeze lets the image be used from
            // threads other than the one that created it.
            using (var ms = new System.IO.MemoryStream())
            {
                bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                // Rewinds after Save so the decoder reads the PNG from its first byte.
                ms.Position = 0;

                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = ms;
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                bitmapImage.Freeze();
                return bitmapImage;
            };
        }

        #endregion

        /// <summary>
        /// 获取QR图片
        /// </summary>
        /// <returns></returns>
        public BitmapImage GetQRImage()
        {
            request = loginmanage.GetCAContextRequest();
            BitmapImage image = null;
            // At most two requests are made. For example, if both fail, the loop sleeps after
            // attempt 1, sleeps again after attempt 2, then exits with image still null.
            int i = 0;
            int all = 2;

            // Called once before the loop, so both attempts post the same request.
            request.RefreshToken();

            do
            {
                i++;
                Log.Write2LogFiles("获取登录二维码的服务地址-->" + STR_MP_SERVERURL + "/invoke/cbgscodeservice");
                CA.RtnMsg rm;

                string strResult = ComFunctionQingBiaoTool.PostMsg(string.Format("{0}/invoke/cbgscodeservice", this.STR_MP_SERVERURL),
                   System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(request)));
                // An empty reply becomes an error message and counts as a failed attempt; any
                // non-empty reply is wrapped as content to be deserialized.
                if (string.IsNullOrEmpty(strResult))
                {
                    rm = CA.RtnMsg.Error("", "登录失败!请检查网络!");
                }
                else
                {
                    rm = new CA.RtnMsg("true", strResult);
                }
                if (rm.IsGood)
                {
                    CA.TBFileCAQRResponse response = JsonConvert.DeserializeObject<CA.TBFileCAQRResponse>(rm.RtnContent);

                    // Stored for picTime_Tick, which polls the status of this exact code.
                    strQRInfoCode = response.custom.qrcodeid;

                    string strQrContent;
                    // When the server sends no content, the encoded text is a fixed scheme string
                    // with the qrcodeid embedded as JSON.
                    if (response.custom.content == null)
                    {
                        strQrContent = "zwcn://service=pingan.zwdt.zwfw/os.mobile/OpenApi/zwdtWebservice/cbgsinvoke&parameters={\"qrcodeid\":\"" + strQRInfoCode + "\"}";
                    }
                    else
                    {
                        strQrContent = response.custom.content.ToString();
                    }
                    image = ConvertBitmapToBitmapImage(loginmanage.ConvertImage(strQrContent));
                    // The first successful reply ends the retries.
                    break;
                }
                else
                {
                    // Waits one second before the next attempt, including after the final one.
                    Thread.Sleep(1000);
                }
            } while (i < all);
            return image;
        }

        /// <summary>
        /// 函数名：picTime_Tick
        /// 功能描述：【登录页】：二维码登录 定时获取客户的扫描状态
        /// 参数：无
        /// 返回值：扫码登录结果
        /// </summary>
        public ServiceInfo picTime_Tick()
        {
            ServiceInfo info = new ServiceInfo();
            info.isOk = false;
            CA.TBFileCAQuery query = new CA.TBFileCAQuery();
            // Reuses the head of the request built in GetQRImage with a fresh UTC timestamp; the
            // body carries only the current qrcodeid.
            query.head = request.head;
            query.head.timestamp = ComFunctionQingBiaoTool.GetUTCTime();
            query.body = new CA.CustomBean()
            {
                qrcodeid = strQRInfoCode
            };

            string strResult = ComFunctionQingBiaoTool.PostMsg(string.Format("{0}/invoke/cbgsqueryservice", STR_MP_SERVERURL),
               System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(query)));

            CA.RtnMsg rm;
            if (string.IsNullOrEmpty(strResult))
            {
                rm = CA.RtnMsg.Error("", "登录失败!请检查网络!");
                info.isOk = false;
            }
            else
            {
                rm = new CA.RtnMsg("true", strResult);
            }
            // A network failure returns isOk false with no msg. So does a reply without custom, or
            // one whose status is anything other than scanned, so isOk alone cannot tell "not
            // scanned yet" from "no answer".
            if (rm.IsGood)
            {
                CA.TBFileCAQRResponse response = JsonConvert.DeserializeObject<CA.TBFileCAQRResponse>(rm.RtnContent);
                if (response.custom != null)
                {
                    string qrstatus = response.custom.qrstatus;
                    switch (qrstatus)
                    {
                        case "scanned":
                            // The returned qrinfo replaces the stored one, so certobject and ext
                            // below come from this reply.
                            request.body.qrinfo = response.custom.qrinfo;
                            CA.CertObject certobject = request.body.qrinfo.certobject;
                            Dictionary<string, string> ext = request.body.qrinfo.ext;
                            // The authcode lookup and login run only when gUser has no name or
                            // carries one specific fixed name. Otherwise the existing user is kept
                            // and the scan is reported as a success straight away.
                            if (string.IsNullOrEmpty(GlobalQingBiao.gUser.UserName) || GlobalQingBiao.gUser.UserName == "安徽测试内网人员")
                            {
                                GlobalQingBiao.gUser.CertDogNum = certobject.dognum;
                                string authcode = ext["authcode"];
                                string retJsonUser = GetUserInfobyauthcode(authcode);
                                // GetUserInfobyauthcode yields "True" when the server sent
                                // nothing, so any reply containing that text is treated as a
                                // failed lookup.
                                if (!string.IsNullOrEmpty(retJsonUser) && retJsonUser.Contains("True"))
                                {
                                    info.isOk = false;
                                    info.msg = "扫码获得用户信息失败";
                                    return info;
                                }
                                else
                                {
                                    Dictionary<string, dynamic> dictUser = JSONHelper.DeserializeObject<Dictionary<string, dynamic>>(retJsonUser);
                                    Dictionary<string, dynamic> dictUserBody = JSONHelper.DeserializeObject<Dictionary<string, dynamic>>(Convert.ToString(dictUser["body"]));
                                    // A body result of "0" means the lookup failed; its
                                    // ResultError text is passed on in msg.
                                    if (Convert.ToString(dictUserBody["result"]) == "0")
                                    {
                                        info.isOk = false;
                                        info.msg = "扫码获得用户信息失败:" + Convert.ToString(dictUserBody["ResultError"]);
                                        return info;
                                    }
                                    else
                                    {
                                        Dictionary<string, dynamic> dictUserCustom = JSONHelper.DeserializeObject<Dictionary<string, dynamic>>(Convert.ToString(dictUser["custom"]));

                                        // Phone, UserGuid and login type are written into gUser
                                        // before Login runs, and Login receives them from there.
                                        GlobalQingBiao.gUser.LoginID = Convert.ToString(dictUserCustom["Phone"]);
                                        GlobalQingBiao.gUser.UserGuid = Convert.ToString(dictUserCustom["UserGuid"]);
                                        GlobalQingBiao.gUser.LoginType = "ZWFW_SAC_UserCenter";

                                        if (!string.IsNullOrEmpty(GlobalQingBiao.gUser.UserGuid))
                                        {
                                            try
                                            {
                                                string strResultError = "";
                                                // A false return stops the flow only when
                                                // strResultError was filled in; a false return with
                                                // no message continues toward success.
                                                if (LoginHelper.Login(GlobalQingBiao.gUser.UserGuid, GlobalQingBiao.gUser.LoginID, GlobalQingBiao.gUser.CertDogNum, ref strResultError) == false)
                                                {
                                                    if (!string.IsNullOrEmpty(strResultError))
                                                    {
                                                        info.isOk = false;
                                                        info.msg = "扫码获得用户信息失败:" + strResultError;
                                                        return info;
                                                    }
                                                }
                                                // The name from the lookup is used only when gUser
                                                // still has none, so an existing name is not
                                                // overwritten.
                                                if (string.IsNullOrEmpty(GlobalQingBiao.gUser.UserName))
                                                {
                                                    GlobalQingBiao.gUser.UserName = Convert.ToString(dictUserCustom["UserName"]);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                Log.Write2LogFiles("扫码获得用户信息登录错误:" + ex.Message + Environment.NewLine + ex.StackTrace);
                                                info.isOk = false;
                                                info.msg = "连接出错，请联系管理员";
                                                return info;
                                            }
                                        }
                                    }
                                }
                            }

                            // Reached both after a completed lookup and when the lookup was
                            // skipped because a user was already present.
                            info.isOk = true;
                            return info;
                        default:
                            break;
                    }
                }

            }
            else
            {
                return info;
            }
            return info;
        }

        /// <summary>
        /// Posts the authcode, with the platformcode and token of the stored request, to
        /// getInfoforCB. Head and body are each serialized to a JSON string and placed as string
        /// values in the outer object, so the service receives them double-encoded.
        /// </summary>
        private string GetUserInfobyauthcode(string authcode)
        {
            Dictionary<string, string> dicHead = new Dictionary<string, string>();
            dicHead.Add("platformcode", this.request.head.platformcode);
            dicHead.Add("timestamp", Convert.ToString(ComFunctionQingBiaoTool.GetUTCTime()));
            dicHead.Add("token", this.request.head.token);
            Dictionary<string, string> dicBody = new Dictionary<string, string>();
            dicBody.Add("platformcode", this.request.head.platformcode);
            dicBody.Add("authcode", authcode);
            Dictionary<string, string> arr_json = new Dictionary<string, string>();
            arr_json.Add("head", JsonConvert.SerializeObject(dicHead));
            arr_json.Add("body", JsonConvert.SerializeObject(dicBody));

            string strResult = ComFunctionQingBiaoTool.PostMsg(string.Format("{0}/invoke/getInfoforCB", STR_MP_SERVERURL),
               System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(arr_json)));

            // "True" marks an empty reply; picTime_Tick checks for this text to detect the
            // failure.
            if (string.IsNullOrEmpty(strResult))
            {
                strResult = "True";
            }
            return strResult;
        }

    }
}
