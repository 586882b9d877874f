/*
 * Returns the DbProviderFactory for a DbProviderType. SQL Server uses the referenced
 * SqlClientFactory, while MySql, SQLite, SQLite_Mem and Oracle load their provider DLL at run time
 * from the folder holding the assembly that defines DbProviderType. Those DLLs must sit in that
 * folder.
 */
using System.Reflection;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;

namespace DataBaseInterFace
{
    /// <summary>
    /// 根据数据库类型获取对应数据库工厂
    /// </summary>
    internal class GetDbFactory
    {
        /// <summary>
        /// 获取数据库工厂
        /// </summary>
        /// <param name="providerType"></param>
        /// <returns></returns>
        internal static DbProviderFactory GetFactory(DbProviderType providerType)
        {
            DbProviderFactory factory = null;

            switch (providerType)
            {
                case DbProviderType.SqlServer:
                    factory = SqlClientFactory.Instance;
                    break;
                case DbProviderType.MySql:
                case DbProviderType.SQLite:
                case DbProviderType.Oracle:
                case DbProviderType.SQLite_Mem:
                    factory = GetAssemblyByReflect(providerType);
                    break;
            }

            // An enum value matched by no case leaves factory null.
            return factory;
        }

        /// <summary>
        /// 通过反射获取工厂
        /// </summary>
        /// <returns></returns>
        private static DbProviderFactory GetAssemblyByReflect(DbProviderType providerType)
        {
            DbProviderFactory factory = null;

            //获取依赖程序集路径
            string path = typeof(DbProviderType).Assembly.Location;//依赖程序集
            // Assembly.LoadFile needs an absolute path, so the folder comes from the assembly's
            // location rather than the working directory.
            path = Path.GetDirectoryName(path);//程序集文件夹

            string dllPath = null;//dll路径
            string typeName = null;//工厂名称

            switch (providerType)
            {
                case DbProviderType.MySql:
                    dllPath = Path.Combine(path, "MySql.Data.dll");
                    typeName = "MySql.Data.MySqlClient.MySqlClientFactory";
                    break;
                case DbProviderType.SQLite:
                // Both SQLite kinds load the same factory; this method does not distinguish them.
                case DbProviderType.SQLite_Mem:
                    dllPath = Path.Combine(path, "System.Data.SQLite.dll");
                    typeName = "System.Data.SQLite.SQLiteFactory";
                    break;
                case DbProviderType.Oracle:
                    dllPath = Path.Combine(path, "Oracle.ManagedDataAccess.dll");
                    typeName = "Oracle.ManagedDataAccess.Client.OracleClientFactory";
                    break;
            }

            // The static Instance field is read with GetValue(null). A missing DLL makes LoadFile
            // throw, and an unknown type name makes GetType return null so the next call throws.
            factory = Assembly.LoadFile(dllPath).GetType(typeName).GetField("Instance").GetValue(null) as DbProviderFactory;
            return factory;
        }
    }
}
