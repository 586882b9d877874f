namespace Alvorio.FuZhu.PingBiao.Core.DB.DBCommon
{
    /// <summary>
    /// 数据库类型
    /// </summary>
    public enum ProviderType
    {
        /// <summary>
        /// Access 2007（Microsoft.ACE.OLEDB.12.0）
        /// </summary>
        Access2007,
        /// <summary>
        /// SQLite
        /// </summary>
        Sqlite,
        /// <summary>
        /// SQL Server
        /// </summary>
        SqlClient
    }
}
