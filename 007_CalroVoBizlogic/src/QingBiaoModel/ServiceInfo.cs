namespace CalroVo.Bizlogic.QingBiaoModel
{
    /// <summary>
    /// 服务调用结果
    /// </summary>
    public class ServiceInfo
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool isOk;
        /// <summary>
        /// 提示信息
        /// </summary>
        public string msg;
    }
}
