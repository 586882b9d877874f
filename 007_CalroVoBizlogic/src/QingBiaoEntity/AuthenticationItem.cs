namespace CalroVo.Bizlogic.QingBiaoEntity
{
    /// <summary>
    /// 权限对象
    /// </summary>
    public sealed class AuthenticationItem
    {
        //单例类
        private static AuthenticationItem _instance;
        private static readonly object _lock = new object();
        /// <summary>
        /// The constructor is private, so instances come only from Instance or are passed to
        /// SetInstance.
        /// </summary>
        private AuthenticationItem() { }
        /// <summary>
        /// 获取实例
        /// </summary>
        public static  AuthenticationItem Instance
        {
            get
            {
                // This is double-checked locking: the check outside the lock skips locking once an
                // instance exists, and the check inside stops two threads from both creating one.
                if (_instance == null)
                {
                    lock (_lock)
                    {
                        if (_instance == null)
                        {
                            _instance = new AuthenticationItem();
                        }
                    }
                }
                return _instance;
            }
        }
        /// <summary>
        /// 设置实例
        /// </summary>
        /// <param name="authenticationItem"></param>
        public static void SetInstance(AuthenticationItem authenticationItem)
        {
            // This replaces the shared instance without taking the lock. Passing null makes the
            // next Instance call create a new empty object.
            _instance = authenticationItem;
        }


        /// <summary>
        /// 当前区划编码
        /// </summary>
        public string XiaQuCode { get; set; }

        /// <summary>
        /// 行政区划流水号
        /// </summary>
        public string Prefectureno { get; set; }

        /// <summary>
        /// 当前登录者的账号guid
        /// </summary>
        public string ZQGuid { get; set; }

        /// <summary>
        /// 当前选用的单位guid
        /// </summary>
        public string UserGuid { get; set; }
        /// <summary>
        /// 单位Guid--关联
        /// </summary>
        public string DanWeiGuid { get; set; }
        /// <summary>
        /// 开放平台的ApplicationGuid
        /// </summary>
        public string ApplicationGuid { get; set; }
        /// <summary>
        /// 开放平台的ApplicationNo
        /// </summary>
        public string ApplicationNo { get; set; }
        /// <summary>
        /// 开放平台的FunctionGuid
        /// </summary>
        public string FunctionGuid { get; set; }

        /// <summary>
        /// 是否是测试版
        /// </summary>
        public string IsBeta { get; set; }
        /// <summary>
        /// 是否是VIP账号
        /// </summary>
        public string IsVip { get; set; }
        /// <summary>
        /// 企业名称
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// 联系方式
        /// </summary>
        public string Phone { get; set; }
        /// <summary>
        /// 专家头像地址
        /// </summary>
        public string HeadPicUrl { get; set; }
    }
}
