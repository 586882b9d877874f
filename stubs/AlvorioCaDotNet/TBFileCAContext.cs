// Stand-in for AlvorioCaDotNet.TBFile (the CA QR sign-in SDK, not in this source): the request and
// response objects that the QR sign-in posts to the sign-in server as JSON. The SDK's token comes
// from the CA service, which can't be had here: RefreshToken leaves the token empty, so the
// server refuses the sign-in.
using System;
using System.Collections.Generic;

namespace AlvorioCaDotNet.TBFile
{
    /// <summary>
    /// CA扫码登录请求
    /// </summary>
    public class TBFileCAContext
    {
        public HeadBean head = new HeadBean();
        public BodyBean body = new BodyBean();

        /// <summary>
        /// 按参数（systemCode ...）生成请求
        /// </summary>
        public static TBFileCAContext getInstance(Dictionary<string, string> param)
        {
            TBFileCAContext context = new TBFileCAContext();
            string code;
            param.TryGetValue("systemCode", out code);
            context.head.platformcode = code;
            return context;
        }

        /// <summary>
        /// 刷新令牌：令牌由CA服务发放，此处无法取得，令牌为空
        /// </summary>
        public void RefreshToken()
        {
            head.token = "";
            head.timestamp = Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds);
        }
    }

    /// <summary>
    /// 请求头
    /// </summary>
    public class HeadBean
    {
        public string platformcode;
        public string token;
        public long timestamp;
    }

    /// <summary>
    /// 请求体
    /// </summary>
    public class BodyBean
    {
        public QRInfo qrinfo = new QRInfo();
    }

    /// <summary>
    /// 二维码信息
    /// </summary>
    public class QRInfo
    {
        public string des;
        public Dictionary<string, string> ext = new Dictionary<string, string>();
        public List<SignBean> signatureobjects = new List<SignBean>();
        public CertObject certobject;
    }

    /// <summary>
    /// 签名原文
    /// </summary>
    public class SignBean
    {
        public string org;
    }

    /// <summary>
    /// 证书信息
    /// </summary>
    public class CertObject
    {
        public string dognum;
    }

    /// <summary>
    /// 扫码状态查询
    /// </summary>
    public class TBFileCAQuery
    {
        public HeadBean head;
        public CustomBean body;
    }

    /// <summary>
    /// 服务应答
    /// </summary>
    public class TBFileCAQRResponse
    {
        public CustomBean custom;
    }

    /// <summary>
    /// 二维码编号、内容、状态
    /// </summary>
    public class CustomBean
    {
        public string qrcodeid;
        public object content;
        public string qrstatus;
        public QRInfo qrinfo;
    }

    /// <summary>
    /// 调用结果
    /// </summary>
    public class RtnMsg
    {
        public bool IsGood;
        public string RtnContent;

        public RtnMsg(string isGood, string content)
        {
            IsGood = isGood == "true";
            RtnContent = content;
        }

        public static RtnMsg Error(string code, string msg)
        {
            return new RtnMsg("false", msg);
        }
    }
}
