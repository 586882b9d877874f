namespace CalroVo.Bizlogic.QingBiaoModel
{
    /// <summary>
    /// 登录结果
    /// </summary>
    public class LoginEntity
    {
        /// <summary>
        /// 是否登录成功
        /// </summary>
        public bool IfLoginSuccess { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }
        /// <summary>
        /// 用户guid
        /// </summary>
        public string UserGuid { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// 用户手机
        /// </summary>
        public string UserInfoPhone { get; set; }
        /// <summary>
        /// 头像地址
        /// </summary>
        public string HeadPicUrl { get; set; }
        /// <summary>
        /// 会员权益到期日
        /// </summary>
        public string UserInfoVipDate { get; set; }
    }
}
