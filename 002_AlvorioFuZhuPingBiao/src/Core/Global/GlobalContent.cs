/*
 * Static settings shared by the whole process: database type, database path, region code and
 * method name. GetObjectByJsonBase overwrites them on every call, so readers see the values from
 * the most recent request.
 */
using System.Data.SQLite;
using System.Data.OleDb;
using Alvorio.FuZhu.PingBiao.Core.DB.DBCommon;

namespace Alvorio.FuZhu.PingBiao.Core.Global
{
    /// <summary>
    /// All members are static properties with no defaults, so each one stays null or default until
    /// a request sets it.
    /// </summary>
    public static class GlobalContent
    {
        /// <summary>
        /// 数据库类型
        /// </summary>
        public static ProviderType DBType { get; set; }
        /// <summary>
        /// 行政区划代码
        /// </summary>
        public static string XiaQuCode { get; set; }
        /// <summary>
        /// 数据库方法名
        /// </summary>
        public static string MethodName { get; set; }
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public static string DBPath { get; set; }
    }
}
