/*
 * Turns a DbProviderType into an ADO.NET DbProviderFactory. SQL Server uses the SqlClientFactory
 * from System.Data.SqlClient. MySQL, SQLite (file and in-memory), Oracle, DM and KingBase are
 * loaded at runtime from a SqlClientDLL subfolder beside the assembly that defines DbProviderType.
 * GetFactory is the entry point, and LoadExternalFactory does the file lookup and reflection for
 * the external providers.
 */
using System.IO;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace DataBaseInterFace.DAL
{
    internal class DbProviderFactoryLoader
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DbProviderFactory GetFactory(DataBaseInterFace.DbProviderType f)
        {
            object obj = null;
            switch (f)
            {
                case DataBaseInterFace.DbProviderType.SqlServer:
                    return SqlClientFactory.Instance;
                case DataBaseInterFace.DbProviderType.MySql:
                case DataBaseInterFace.DbProviderType.SQLite:
                case DataBaseInterFace.DbProviderType.Oracle:
                case DataBaseInterFace.DbProviderType.SQLite_Mem:
                case DataBaseInterFace.DbProviderType.DM:
                case DataBaseInterFace.DbProviderType.KingBase:
                    return DbProviderFactoryLoader.LoadExternalFactory(f);
                default:
                    // obj is never assigned, so any provider type not listed above returns a null
                    // factory, and callers have to check for it.
                    return (DbProviderFactory)obj;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DbProviderFactory LoadExternalFactory(DataBaseInterFace.DbProviderType f)
        {
            // Provider DLLs are found relative to the folder of the assembly holding
            // DbProviderType, not the working directory, so they have to sit there under the
            // relative paths below.
            var path = typeof(DataBaseInterFace.DbProviderType).Assembly.Location;
            path = Path.GetDirectoryName(path);
            string file = null;
            string name = null;
            switch (f)
            {
                case DataBaseInterFace.DbProviderType.MySql:
                    file = Path.Combine(path, "SqlClientDLL/MicroSoft.MySQL.Data/MySql.Data.DLL");
                    name = "MySql.Data.MySqlClient.MySqlClientFactory";
                    break;
                case DataBaseInterFace.DbProviderType.SQLite:
                // Both SQLite kinds load the same assembly and the same factory type.
                case DataBaseInterFace.DbProviderType.SQLite_Mem:
                    file = Path.Combine(path, "SqlClientDLL/System.Data.SQLite/System.Data.SQLite.DLL");
                    name = "System.Data.SQLite.SQLiteFactory";
                    break;
                case DataBaseInterFace.DbProviderType.Oracle:
                    file = Path.Combine(path, "SqlClientDLL/Oracle.ManagedDataAccess/Oracle.ManagedDataAccess.DLL");
                    name = "Oracle.ManagedDataAccess.Client.OracleClientFactory";
                    break;
                case DataBaseInterFace.DbProviderType.DM:
                    file = Path.Combine(path, "SqlClientDLL/System.Data.DmDBClient/System.Data.DmDBClient.DLL");
                    name = "System.Data.DmClient.DmClientFactory";
                    break;
                case DataBaseInterFace.DbProviderType.KingBase:
                    file = Path.Combine(path, "SqlClientDLL/KWDB.Client/KWDB.Data.KDBN.DLL");
                    name = "KWDB.Data.KDBN.KDBNClientFactory";
                    break;
            }
            // Each ADO.NET provider factory has a public static Instance field, read here by
            // reflection with a null target. Assembly.LoadFile throws if the file is missing. If
            // the type name is not found, GetType returns null and the GetField call throws
            // NullReferenceException.
            return Assembly.LoadFile(file).GetType(name).GetField("Instance").GetValue(null) as DbProviderFactory;
        }
    }
}
