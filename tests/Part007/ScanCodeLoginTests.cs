/*
 * Drives login and service calls against LoopbackServer, which answers fixed JSON for each request
 * path and records every (path, body) pair in Received. Each test points WebSetInfoHelper.Urls at
 * the server and resets the shared globals, which is why the class is in the Part007 collection.
 */
using System.Collections.Generic;
using System.Reflection;
using CalroVo.Bizlogic.LoginService;
using CalroVo.Bizlogic.QingBiaoEntity;
using CalroVo.Bizlogic.QingBiaoHelper;
using CalroVo.Bizlogic.QingBiaoModel;
using CalroVo.Bizlogic.QingBiaoService;
using Xunit;

namespace Tests.Part007
{
    [Collection("Part007")]
    public class ScanCodeLoginTests
    {
        /// <summary>
        /// 扫码登录：查询扫码状态 -> 用授权码取用户 -> 登录校验（服务地址为占位符，校验不通过）
        /// </summary>
        [Fact]
        public void PicTimeTick_Scanned_FetchesUserThenLoginCheckRefuses()
        {
            // The first answer reports a scanned QR code with a dog number and an auth code. The
            // second returns the user fields that the login flow fetches with that code.
            Dictionary<string, string> answers = new Dictionary<string, string>
            {
                { "/invoke/cbgsqueryservice", "{\"custom\":{\"qrstatus\":\"scanned\",\"qrinfo\":{\"certobject\":{\"dognum\":\"DOG1\"},\"ext\":{\"authcode\":\"AUTH1\"}}}}" },
                { "/invoke/getInfoforCB", "{\"body\":{\"result\":\"1\"},\"custom\":{\"Phone\":\"13900000001\",\"UserGuid\":\"U-1\",\"UserName\":\"张三\"}}" }
            };
            using (LoopbackServer server = new LoopbackServer(answers))
            {
                WebSetInfoHelper.Urls["mpserverurl"] = server.Url;
                GlobalQingBiao.gUser = new TBTool_User();
                ScanCodeLogin login = new ScanCodeLogin();
                // GetQRImage（WPF BitmapImage）在 Mono 下无法运行：按它的做法放入请求和二维码编号
                typeof(ScanCodeLogin).GetField("request", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(login, new LoginManage().GetCAContextRequest());
                typeof(ScanCodeLogin).GetField("strQRInfoCode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(login, "QR-1");

                // One tick queries the QR status with the code id and platform code. Because the
                // answer says scanned, it then fetches the user with the auth code and tries the
                // login check.
                ServiceInfo info = login.picTime_Tick();

                Assert.Equal("/invoke/cbgsqueryservice", server.Received[0].Key);
                Assert.Contains("\"qrcodeid\":\"QR-1\"", server.Received[0].Value);
                Assert.Contains("\"platformcode\":\"QINGBIAO\"", server.Received[0].Value);
                Assert.Equal("/invoke/getInfoforCB", server.Received[1].Key);
                Assert.Contains("AUTH1", server.Received[1].Value);
                // CertDogNum comes from the first answer, UserGuid from the second, and LoginType
                // is set by the flow itself.
                Assert.Equal("DOG1", GlobalQingBiao.gUser.CertDogNum);
                Assert.Equal("U-1", GlobalQingBiao.gUser.UserGuid);
                Assert.Equal("ZWFW_SAC_UserCenter", GlobalQingBiao.gUser.LoginType);
                // 登录校验（Service_LoginPro）的请求头名是占位符，建不起来：登录失败，用户名不填
                Assert.False(info.isOk);
                Assert.Equal("连接出错，请联系管理员", info.msg);
                Assert.Null(GlobalQingBiao.gUser.UserName);
                // Only two requests arrive, so the failed login check never reached the server.
                Assert.Equal(2, server.Received.Count);
            }
        }

        /// <summary>
        /// 赠送状态查询：加密密钥为占位符，请求发不出去，结果为否
        /// </summary>
        [Fact]
        public void GetQBGivingStatus_PlaceholderKey_NothingSentAndFalse()
        {
            using (LoopbackServer server = new LoopbackServer(new Dictionary<string, string>()))
            {
                WebSetInfoHelper.Urls["qingbiaourl"] = server.Url;
                Service_GetQBGivingStatus service = new Service_GetQBGivingStatus(new Dictionary<string, object>
                {
                    { "LoginName", "U-1" }, { "PlatformID", "370683" }, { "CustomerID", "HASH" }, { "AppID", "QBGivingPlanCheck" }
                });
                // The server has no answers, and nothing reaches it. Both the service task and the
                // BridgeInvokeHel wrapper return false, and the service records the failure in
                // ExceptionInfo.
                Assert.False(service.GetTask().Result);
                Assert.Equal("第三方接口调用失败", service.ExceptionInfo);
                Assert.False(new BridgeInvokeHel().GetQBGivingStatus("U-1", "370683", "HASH", "QBGivingPlanCheck"));
                Assert.Empty(server.Received);
            }
        }

        /// <summary>
        /// 授权时长：从今天零点起31天
        /// </summary>
        [Fact]
        public void DUserInfo_LicenceRuns31Days()
        {
            string json = new LoginManage().D_UserInfo(new TBTool_User { UserGuid = "U-1", Phone = "139", Password = "p" });
            Dictionary<string, string> dic = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
            // The difference must be exactly 31.0 days, so start and end must have the same time
            // of day.
            Assert.Equal(31, (System.DateTime.Parse(dic["LicenseEnd"]) - System.DateTime.Parse(dic["LicenseStart"])).TotalDays);
        }
    }
}
