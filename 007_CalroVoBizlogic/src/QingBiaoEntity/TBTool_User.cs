/*
 * Holds a logged-in user's identity, login-terminal details and VIP entitlements as plain settable
 * properties, and keeps customer-service operator details in a separate class that is referenced
 * both singly and as a list. No member checks or derives another, so a caller that fills one
 * field, such as a VIP flag, must also set related fields, such as its expiry date.
 */
using System;
using System.Collections.Generic;

namespace CalroVo.Bizlogic.QingBiaoEntity
{
    public class TBTool_User
    {
        public string LoginID { get; set; }

        public string Password { get; set; }

        public string UserName { get; set; }

        public string CompanyName { get; set; }

        /// <summary>
        /// 单位guid
        /// </summary>
        public string DanWeiGuid { get; set; }

        /// <summary>
        /// 用户guid
        /// </summary>
        public string UserGuid { get; set; }

        public string VipCode { get; set; }

        public string HeadPicUrl { get; set; }

        public string Phone { get; set; }
        /// <summary>
        /// 登录终端IP
        /// </summary>
        public string IP { get; set; }
        /// <summary>
        /// IP归属地
        /// </summary>
        public string IPAreaName { get; set; }
        /// <summary>
        /// 终端操作系统版本号
        /// </summary>
        public string OSVersion { get; set; }
        /// <summary>
        /// 登录账号隶属的客户端所有使用的软件工具版本号
        /// </summary>
        public string SoftwareVersion { get; set; }
        /// <summary>
        /// 登录终端网卡mac地址
        /// </summary>
        public string Mac { get; set; }

        /// <summary>
        /// 登录方式
        /// </summary>
        public string LoginType { get; set; }

        /// <summary>
        /// IsLogin is a separate flag, and nothing here sets it from Ticket or LoginID.
        /// </summary>
        public bool IsLogin { get; set; }

        public string IDCard { get; set; }

        public string Gender { get; set; }

        public string CertDogNum { get; set; }

        public string CertDanweiName { get; set; }

        #region Vip相关属性
        public bool IsVip { get; set; }
        /// <summary>
        /// If these are never assigned, IsVip is false and ExpireDate is DateTime.MinValue. The two
        /// are never checked against each other, so a true IsVip with a past ExpireDate can exist.
        /// </summary>
        public DateTime ExpireDate { get; set; }


        public string CAOrUserLog { get; set; }

        public bool JctVip { get; set; }
        public DateTime JctExpireDate { get; set; }

        public bool BxtVip { get; set; }
        public DateTime BxtExpireDate { get; set; }

        /// <summary>
        /// When unassigned, LytVip is null and LytRemainCount is 0, so readers must handle a null
        /// array.
        /// </summary>
        public string[] LytVip { get; set; }
        public int LytRemainCount { get; set; }

        /// <summary>
        /// CSInfo and CSList are set independently, and nothing here makes the single entry one of
        /// the list's items.
        /// </summary>
        public CSInfo CSInfo { get; set; }

        public List<CSInfo> CSList { get; set; }

        /// <summary>
        /// 最后一次登录时间：年月日 时分
        /// </summary>
        public string LastLoginTime { get; set; }

        /// <summary>
        /// 企业名称
        /// </summary>        
        public string EnterpriseName { get; set; }

        public string BQCompanyName { get; set; }

        /// <summary>
        /// 企业是否确认
        /// </summary>
        public bool BQCompanyConfirm { get; set; }

        /// <summary>
        /// 是否全区VIP
        /// </summary>
        public bool IfAllAreasVIP { get; set; }

        /// <summary>
        /// 用户VIP特区列表
        /// </summary>
        public List<LoginVipArea> UserVipAreaList { get; set; }

        /// <summary>
        /// 客户端对应的收藏
        /// </summary>
        public List<Dictionary<string, string>> Collection { get; set; }

        public string Ticket { get; set; }

        /// <summary>
        /// 用户缓存时间
        /// </summary>
        public DateTime UserCacheTime { get; set; } 

        #endregion
    }

    /// <summary>
    /// Contact and duty details for one customer-service operator. The work begin and end times are
    /// strings, so the caller must parse them before comparing them with a clock time.
    /// </summary>
    public class CSInfo
    {
        public string OperatorType { get; set; }
        public string OperatorGuid { get; set; }
        public string OperatorName { get; set; }
        public string OperatorPhone { get; set; }
        public string OperatorJobNo { get; set; }
        public string WorkBeginHM { get; set; }
        public string WorkEndHM { get; set; }
        /// <summary>
        /// 图片的Base64编码。带base64头。data:image/jpeg;base64,。带base64头的图片完整字符串可以作为图片的src路径。
        /// </summary>
        public string WxQRCodePic { get; set; }

        /// <summary>
        /// This URL and WxQRCodePic are stored side by side with no link between them, and either
        /// one may be null.
        /// </summary>
        public string WxQrCodeUrl { get; set; }
    }
}
