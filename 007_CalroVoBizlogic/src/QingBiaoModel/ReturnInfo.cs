namespace CalroVo.Bizlogic.QingBiaoModel
{
    /// <summary>
    /// 处理结果
    /// </summary>
    public class ReturnInfo
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool isSuccess;
        /// <summary>
        /// 提示信息
        /// </summary>
        public string msg;
    }
}
