/*
 * Runs one request to a remote user service and records the outcome in a LoginEntity. The
 * "Password" argument selects the operation: each recognised value builds its own parameter set,
 * and any other value returns true without sending anything. The parameters are signed and passed
 * to GetUserArea. Status-style operations turn a "status" field in the response into the boolean
 * result. The remaining operations copy the returned user profile into loginEntity, and any
 * failure sets IfLoginSuccess to false with a message in ErrorMsg.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalroVo.Bizlogic.QingBiaoModel;
using CalroVo.ZTBIntelligentEvaluation.Common;
using CalroVo.Bizlogic.QingBiaoCommon;
using CalroVo.QB.Bizlogic;
using CalroVo.Bizlogic.QingBiaoEntity;

namespace CalroVo.Bizlogic.QingBiaoService
{
    public class Service_LoginPro : Service_Basic
    {
        /// <summary>
        /// Outcome of the last Do call: user identity, avatar, VIP date, success flag and error
        /// message. Only this class can replace the instance, so callers read it after Do returns.
        /// </summary>
        public LoginEntity loginEntity
        {
            get;
            private set;
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="arguments"></param>
        public Service_LoginPro(Dictionary<string, object> arguments)
            : base(arguments)
        {
            // Created up front so loginEntity is never null, even when Do returns early without
            // touching it.
            loginEntity = new LoginEntity();
        }

        /// <summary>
        /// vip产品列表
        /// </summary>
        public List<VipProductInfo> AllVipProduct { get; set; }

        /// <summary>
        /// Returns true for a success, a skipped request or a "true" status, and false for a server
        /// fault or any exception. A request is sent only for the operation names listed in the
        /// switch.
        /// </summary>
        protected override bool Do()
        {
            // The base step runs before the arguments are inspected.
            base.Do();

            // Without a "Password" entry there is nothing to dispatch, so the call counts as done
            // and loginEntity keeps its defaults.
            if (!_arguments.ContainsKey("Password"))
            {
                return true;
            }

            // Convert.ToString turns a null argument value into an empty string. A missing
            // "UserName" or "Password" key throws KeyNotFoundException here, before the try block.
            string userName = Convert.ToString(_arguments["UserName"]);

            string password = Convert.ToString(_arguments["Password"]);

            // Optional. It is used only in the generic error message shown when an exception is
            // not one of the recognised network messages.
            string ProtocalRowguid = _arguments.ContainsKey("ProtocalRowguid") ? Convert.ToString(_arguments["ProtocalRowguid"]) : "";

            if (true)
            {
                // This literal is given the prefix before dispatch, so the switch sees the
                // prefixed string rather than the bare value.
                if (password.Equals("13800000000"))
                {
                    password = "PASSWORD_PREFIX" + password;
                }
            }

            // 同时传给服务端
            Dictionary<string, string> dicSync = new Dictionary<string, string>();
            // Stays empty for operations that don't fill it. It is passed to GetUserArea alongside
            // the full parameter set.
            Dictionary<string, string> dicSimple = new Dictionary<string, string>();
            try
            {
                // The password value is used as an operation name, not as a credential. Every case
                // reads its own argument keys, and a missing key throws and ends in the catch
                // block.
                switch (password)
                {
                    // Password login and login check both send identity fields (username,
                    // userguid) with the common appkey, time and platformcode.
                    case "密码登录":
                    case "登录校验":
                        dicSync = new Dictionary<string, string>()
                        {
                            {"appkey",AppKey},
                            {"time",DateTime.Now.ToString(DateTimeFormat)},
                            {"platformcode",PlatFormCode},
                            {"username",Convert.ToString(_arguments["username"])},
                            {"userguid",Convert.ToString(_arguments["userguid"])}
                        };
                        dicSimple = new Dictionary<string, string>()
                        {
                            {"username",Convert.ToString(_arguments["username"])},
                        };
                        break;
                    case "RestCAAuth":
                    // Querying authorisation after login also sends the production code and the
                    // machine's Mac value from GlobalQingBiao.gInfo.
                    case "登录成功查询授权信息":
                        dicSync = new Dictionary<string, string>()
                        {
                            {"appkey",AppKey},
                            {"time",DateTime.Now.ToString(DateTimeFormat)},
                            {"platformcode",PlatFormCode},
                            {"username",Convert.ToString(_arguments["username"])},
                            {"productioncode",ProductionCode},
                            {"mac",GlobalQingBiao.gInfo.Mac}
                        };
                        dicSimple = new Dictionary<string, string>()
                        {
                            {"username",Convert.ToString(_arguments["username"])},
                        };
                        break;
                    // The Apple-version membership query sends an empty productcode and an account
                    // instead of a username. It leaves dicSimple empty.
                    case "苹果版会员查询":
                        dicSync = new Dictionary<string, string>()
                        {
                            {"appkey",AppKey},
                            {"time",DateTime.Now.ToString(DateTimeFormat)},
                            {"platformcode",PlatFormCode},
                            {"productcode","" },
                            {"account",Convert.ToString(_arguments["account"])},
                            {"userguid",Convert.ToString(_arguments["userguid"])}
                        };
                        break;
                    // Binding a phone and logging in sends the phone details together with the
                    // production code and Mac.
                    case "绑定手机号并登录":
                        dicSync = new Dictionary<string, string>()
                        {
                            {"appkey",AppKey},
                            {"time",DateTime.Now.ToString(DateTimeFormat)},
                            {"platformcode",PlatFormCode},
                            {"phone",Convert.ToString(_arguments["phone"])},
                            {"userguid",Convert.ToString(_arguments["userguid"])},
                            {"mobilenumber",Convert.ToString(_arguments["mobilenumber"])},
                            {"areacode",Convert.ToString(_arguments["areacode"])},
                            {"productioncode",ProductionCode},
                            {"mac",GlobalQingBiao.gInfo.Mac}
                        };
                        break;
                    case "13800000000":
                    // Binding a phone alone adds verifycode and codeguid in place of
                    // productioncode and mac.
                    case "绑定手机号":
                        dicSync = new Dictionary<string, string>()
                        {
                            {"appkey",AppKey},
                            {"time",DateTime.Now.ToString(DateTimeFormat)},
                            {"platformcode",PlatFormCode},
                            {"phone",Convert.ToString(_arguments["phone"])},
                            {"userguid",Convert.ToString(_arguments["userguid"])},
                            {"mobilenumber",Convert.ToString(_arguments["mobilenumber"])},
                            {"areacode",Convert.ToString(_arguments["areacode"])},
                            {"verifycode",Convert.ToString(_arguments["verifycode"])},
                            {"codeguid",Convert.ToString(_arguments["codeguid"])}
                        };
                        break;
                    case "AnyCAAuth":
                        // signdata is the current time in DateTimeFormat, and dicSimple is built
                        // separately. Because DateTime.Now is read again, the two signdata values
                        // can differ if the clock ticks between the reads.
                        dicSync = new Dictionary<string, string>()
                        {
                            {"appkey",AppKey},
                            {"time",DateTime.Now.ToString(DateTimeFormat)},
                            {"platformcode",PlatFormCode},
                            {"signdata",DateTime.Now.ToString(DateTimeFormat)},
                            {"cacode",Convert.ToString(_arguments["cacode"])}
                        };
                        dicSimple = new Dictionary<string, string>()
                        {
                            {"signdata",DateTime.Now.ToString(DateTimeFormat)},
                            {"cacode",Convert.ToString(_arguments["cacode"])}
                        };
                        break;
                    // Unknown operation names send nothing and report success.
                    default:
                        return true;
                }
                // 签名
                dicSync.Add("sign", GetSign(dicSync));

                // The sign entry is added before this call, so GetSign computes it over every
                // other entry in dicSync.
                Dictionary<string, object> results = GetUserArea(userName, password, dicSync, dicSimple);
                // A response counts as successful only when it is non-empty and carries no
                // "faultString" key.
                if (results.Count > 0 && !results.ContainsKey("faultString"))
                {
                    // For these three checks the "results" entry is a JSON object, and the method
                    // returns whether its "status" text equals "true". For example,
                    // {"status":"false"} gives false.
                    if (password == "苹果版会员查询" || password == "登录成功查询授权信息" || password == "登录校验")
                    {
                        Dictionary<string, object> statusResult =
                            JSONHelper.DeserializeObject<Dictionary<string, object>>(results["results"].ToString());
                        // A missing "status" key throws, and the catch block turns that into a
                        // false result.
                        return statusResult["status"].ToString() == "true";
                    }
                    else if (password.Equals("RestCAAuth"))
                    {
                        Dictionary<string, object> ads =
                            JSONHelper.DeserializeObject<Dictionary<string, object>>(results["results"].ToString());
                        if (ads["status"].ToString() == "success")
                        {
                            return false;
                        }
                        else if(ads["status"].ToString()=="fail")
                        {
                            return false;
                        }
                        return true;
                    }
                    else if (password.Equals("AnyCAAuth"))
                    {
                        Dictionary<string, object> im =
                            JSONHelper.DeserializeObject<Dictionary<string, object>>(results["results"].ToString());
                        CSInfo csInfo =
                            JSONHelper.DeserializeObject<List<CSInfo>>(im["csInfoList"].ToString()).FirstOrDefault();
                        return true;
                    }

                    // The remaining operations (the password-login and phone-binding cases) expect
                    // "user_info" and "user_vip" JSON in the response. llr1 is deserialized, but
                    // only llr feeds loginEntity.
                    LoginResultBasic llr = JSONHelper.DeserializeObject<LoginResultBasic>(results["user_info"].ToString());
                    List<LoginResultAsset> llr1 = JSONHelper.DeserializeObject<List<LoginResultAsset>>(results["user_vip"].ToString());

                    // The avatar URL is used as-is when it starts with "http". Otherwise it is
                    // treated as relative and _restUrl is prepended, so "/a.png" becomes _restUrl
                    // + "/a.png".
                    loginEntity.UserGuid = llr.userguid;
                    loginEntity.UserName = llr.username;
                    loginEntity.UserInfoPhone = llr.phone;
                    //头像
                    loginEntity.HeadPicUrl = llr.headpicurl.StartsWith("http") ? llr.headpicurl : _restUrl + llr.headpicurl;
                    loginEntity.IfLoginSuccess = true;
                    // The VIP date shown to the user comes from the
                    // qbcoinbuy1get1freerightexpiredate field.
                    loginEntity.UserInfoVipDate = llr.qbcoinbuy1get1freerightexpiredate;

                    return true;
                }
                else
                {
                    // The server's faultString becomes the user-facing error, and it is also
                    // written to the log files.
                    loginEntity.IfLoginSuccess = false;
                    loginEntity.ErrorMsg = results["faultString"].ToString();
                    Log.Write2LogFiles((password + "错误: " + dicSync.ToString()));
                    Log.Write2LogFiles(results["faultString"].ToString());
                    return false;
                }
            }
            catch (Exception e)
            {
                // The log line is prefixed with the operation name, and the parameter part is
                // added only when a set was built before the exception.
                string msg = password + "错误: ";
                if (dicSync != null && dicSync.Count > 0)
                    msg += dicSync.ToString();
                Log.Write2LogFiles(msg);
                Log.Write2LogFiles("错误信息: " + e.Message + System.Environment.NewLine + e.StackTrace);
                loginEntity.IfLoginSuccess = false;
                // When the exception text contains either network-error phrase, the phrase is
                // removed and the remaining detail becomes the error message.
                if (e.Message.Contains("远程服务器返回错误:") || e.Message.Contains("操作超时。"))
                {
                    loginEntity.ErrorMsg = e.Message.Replace("远程服务器返回错误:", "").Replace("操作超时。", "");
                }
                else
                {
                    // Any other exception gets a generic retry message that includes
                    // ProtocalRowguid, which is empty when that argument is absent.
                    loginEntity.ErrorMsg = "响应异常: " + ProtocalRowguid + "，请稍后重试";
                }
                return false;
            }
        }

#region 类定义

        /// <summary>
        /// Plain field container for an area's privacy and user protocol names, contents and
        /// identifiers.
        /// </summary>
        public class ProtocolInfo
        {
            public string AreaName;
            public string privacyprotocalname;
            public string privacyprotocalguid;
            public string privacyprotocalcontent;
            public string userprotocalname;
            public string userprotocalcontent;
            public string rowguid;
            public string areacode;
            public string xiaqucode;
            public string xiaquname;
        }

        /// <summary>
        /// Target for deserializing the "user_info" JSON. Property names are lower-case to match
        /// the response keys.
        /// </summary>
        public class LoginResultBasic
        {
            public string userguid { get; set; }
            public string username { get; set; }
            public string petname { get; set; }
            public string phone { get; set; }
            public string danweiname { get; set; }
            public string danweiguid { get; set; }
            public string headpicurl { get; set; }
            public string areacode { get; set; }

            public string password { get; set; }

            public string IsVIP { get; set; }

            public string tbfwvipno { get; set; }

            public string ExpireDate { get; set; }

            public string qbcoinbuy1get1freerightexpiredate { get; set; }

            public bool IfAllAreasVIP { get; set; }

            public List<LoginVipArea> UserVipAreaList { get; set; }

            public string JctVIP { get; set; }

            public string JctExpireDate { get; set; }

            public string Company { get; set; }
            public string IsConfirmCompany { get; set; }
        }

        /// <summary>
        /// One asset group from the "user_vip" JSON array. It holds its type and subitems.
        /// </summary>
        public class LoginResultAsset
        {
            public string assettype { get; set; }
            public LoginResultSubitem[] subitemlist { get; set; }
        }
        /// <summary>
        /// Subitem of an asset, with a use flag, expiry date, board number and a nested list of
        /// SKUs.
        /// </summary>
        public class LoginResultSubitem
        {
            public string subitem { get; set; }
            public string isuse { get; set; }
            public string expiredate { get; set; }
            public string mainbordnumber { get; set; }
            public LoginSubitemSku[] skulist { get; set; }
        }

        /// <summary>
        /// SKU of a subitem, carrying its own list of expiry entries.
        /// </summary>
        public class LoginSubitemSku
        {
            public string sku { get; set; }
            public LoginSubitemExpire[] expiredlist { get; set; }
        }

        /// <summary>
        /// Expiry entry of a SKU, recording the machine information it applies to.
        /// </summary>
        public class LoginSubitemExpire
        {
            public string subitem { get; set; }
            public string isuse { get; set; }
            public string expiredate { get; set; }
            public string machineinfo { get; set; }
        }

        /// <summary>
        /// Status-plus-payload response shape, with a code/text status and an untyped custom body.
        /// </summary>
        private class BQResult
        {
            public BQStatus status
            {
                get;
                set;
            }
            public object custom
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Status part of BQResult, made of a code and its text.
        /// </summary>
        private class BQStatus
        {
            public string code
            {
                get;
                set;
            }
            public string text
            {
                get;
                set;
            }
        }
        #endregion
    }
}
