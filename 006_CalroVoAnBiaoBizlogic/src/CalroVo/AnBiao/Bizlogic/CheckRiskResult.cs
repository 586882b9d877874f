namespace CalroVo.AnBiao.Bizlogic
{
    /// <summary>
    /// 检查的风险结论
    /// </summary>
    public enum CheckRiskResult
    {
        /// <summary>
        /// 通过
        /// </summary>
        PASS,
        /// <summary>
        /// 需提醒
        /// </summary>
        ALERT
    }

    /// <summary>
    /// 版面上的错误点（起止坐标与说明）
    /// </summary>
    public class ErrorPoint
    {
        public string strErrorPoint { get; set; }
        public float m_nErrorStartX { get; set; }
        public float m_nErrorEndX { get; set; }
        public float m_nErrorStartY { get; set; }
        public float m_nErrorEndY { get; set; }
    }

    /// <summary>
    /// 检查日志的类型
    /// </summary>
    public enum LogType
    {
        InfoB,
        WarningB,
        ErrorB
    }

    /// <summary>
    /// 检查日志的范围
    /// </summary>
    public enum LogScope
    {
        System,
        UserCheck
    }
}
