/*
 * Resolves a DbProviderFactory for a DbProviderType by loading a provider assembly from disk at
 * runtime. GetProviderFactory picks the outcome for each provider type and hands SqlServer, MySql
 * and Oracle to BuildProviderByType. That method finds the assembly path and type name, loads the
 * assembly and reads the factory singleton through reflection.
 */
using System;
using System.Data.Common;
using CalroVo.AnBiao.Bizlogic;
using CalroVo.AnBiao.Utility;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace CalroVo.AnBiao.Data
{
    internal class ProviderFactoryLoader
    {
        #region 动态工厂
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DbProviderFactory GetProviderFactory(DbProviderType o)
        {
            DbProviderFactory result = null;

            // SQLite throws, while SQLite_Mem and any unmatched value leave result null, so
            // callers get null rather than an exception.
            switch (o)
            {
                case DbProviderType.SqlServer:
                case DbProviderType.MySql:
                case DbProviderType.Oracle:
                    result = BuildProviderByType(o);
                    break;
                case DbProviderType.SQLite:
                    throw new Exception("暂时不支持NuGet包使用方式");
                case DbProviderType.SQLite_Mem:
                    break;
                default:
                    break;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DbProviderFactory BuildProviderByType(DbProviderType o)
        {
            string directory;
            string dllPath = null;
            string typeName = null;

            // Provider assemblies are expected in the directory of the assembly that defines
            // PrimarySessionAide, not in the working directory.
            directory = typeof(PrimarySessionAide).Assembly.Location;
            directory = Path.GetDirectoryName(directory);

            switch (o)
            {
                case DbProviderType.SqlServer:
                    dllPath = Path.Combine(directory, ResourceStrings.Lookup.nc(7888));
                    typeName = ResourceStrings.Lookup.nc(7942);
                    break;
                case DbProviderType.Oracle:
                    dllPath = Path.Combine(directory, ResourceStrings.Lookup.nc(8022));
                    typeName = ResourceStrings.Lookup.nc(8082);
                    break;
                case DbProviderType.MySql:
                    dllPath = Path.Combine(directory, ResourceStrings.Lookup.nc(7770));
                    typeName = ResourceStrings.Lookup.nc(7802);
                    break;
                // GetProviderFactory only passes the three types handled above, so it never
                // reaches this case.
                default:
                    break;
            }

            // GetValue takes null because Instance is read as a static field of the loaded
            // provider type.
            return Assembly.LoadFrom(dllPath).GetType(typeName).GetField("Instance")
                    .GetValue(null) as DbProviderFactory;
        }
        #endregion
    }
}
