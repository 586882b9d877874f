/*
 * Chooses a database provider type from a path's file extension.
 */
using System.IO;
using System.Data.Common;

namespace Alvorio.FuZhu.PingBiao.Core.DB.DBHelper
{
    /// <summary>
    /// 数据类型
    /// </summary>
    public class DBTypeCheck
    {
        /// <summary>
        /// 服务切换
        /// </summary>
        /// <param name="DBPath">数据库连接地址</param>
        /// <returns>数据类型</returns>
        public DBCommon.ProviderType ServiceSwitch(string DBPath)
        {
            DBCommon.ProviderType pType = DBCommon.ProviderType.Access2007;
            // The comparison is case-sensitive, so only a lowercase ".mdf" selects Sqlite; ".MDF",
            // any other extension, or none gives Access2007.
            if (Path.GetExtension(DBPath) == ".mdf")
                pType = DBCommon.ProviderType.Sqlite;
            else
                pType = DBCommon.ProviderType.Access2007;
            return pType;
        }
    }
}
