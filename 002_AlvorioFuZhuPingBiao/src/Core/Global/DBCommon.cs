namespace Alvorio.FuZhu.PingBiao.Core.Global
{
    /// <summary>
    /// 数据库公用值
    /// </summary>
    public static class DBCommon
    {
        /// <summary>
        /// 空GUID
        /// </summary>
        public const string NullGuid = "00000000-0000-0000-0000-000000000000";
    }
}
