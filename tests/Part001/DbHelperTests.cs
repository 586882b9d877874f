/*
 * Tests DBHelper against SQLite and MariaDB through one shared routine. A fresh DBHelper must
 * refuse a database whose TBL_DATABASE is missing or older than 1.46, and must accept 1.46 and the
 * dotted 1.4.6. It then saves a DataTable, reads it back, and runs a parameterised scalar query
 * and a delete. Raw setup SQL goes through the provider factory that DBHelper itself loaded, so
 * both paths use the same driver from SqlClientDLL. Each test instance gets its own temp folder
 * for the log, removed in Dispose.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using DataBaseInterFace;
using Xunit;

namespace Tests.Part001
{
    /// <summary>
    /// DBHelper 经 SqlClientDLL/ 里的驱动读写表：SQLite 在进程内；MariaDB 在本机回环，
    /// 连接串取自环境变量 CALROVO_MYSQL（默认 127.0.0.1 上的 alvorio_test 库、alvorio 用户，.ci/run 建好）
    /// </summary>
    public class DbHelperTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "p001db_" + Guid.NewGuid().ToString("N"));

        public DbHelperTests()
        {
            Directory.CreateDirectory(dir);
            // 驱动从 dll 旁的 SqlClientDLL/ 载入；xunit 的影子复制把 dll 挪到别处，把驱动目录也放过去
            string from = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SqlClientDLL");
            // The target is the folder of the assembly as actually loaded, which differs from
            // BaseDirectory when the assembly is shadow-copied.
            string to = Path.Combine(Path.GetDirectoryName(typeof(DBHelper).Assembly.Location), "SqlClientDLL");
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                // Cutting off the source prefix keeps the relative path, so subfolders are
                // rebuilt; from\x64\a.dll becomes to\x64\a.dll.
                string target = to + file.Substring(from.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                // Files already present are skipped, so a later test instance, or a target equal
                // to the source, does not fail in File.Copy.
                if (!File.Exists(target))
                {
                    File.Copy(file, target);
                }
            }
        }

        public void Dispose()
        {
            // A cleanup IOException is swallowed so that leftover files do not fail an otherwise
            // passing test.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Opens one connection and runs each statement in order with no transaction, so statements
        /// before a failing one stay applied.
        /// </summary>
        private static void Run(DbProviderFactory factory, string connection, params string[] sqls)
        {
            using (DbConnection conn = factory.CreateConnection())
            {
                conn.ConnectionString = connection;
                conn.Open();
                foreach (string sql in sqls)
                {
                    using (DbCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = sql;
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// 版本低于 1.46 的库被拒绝；升到 1.46 后写入一张表再按参数读回
        /// </summary>
        private void WriteAndRead(DbProviderType type, string connection, string dropTables)
        {
            var log = new ClassLog(dir);
            var db = new DBHelper(connection, type, log);
            // 库里还没有 TBL_DATABASE：版本检查失败，Open 拒绝
            Assert.False(db.Open());
            // The Run calls below need this factory, so dbFactory must be set even when Open
            // returned false.
            DbProviderFactory factory = db.dbFactory;
            db.Close();

            // dropTables runs first; both callers pass the no-op "select 1", and the MariaDB test
            // clears its tables beforehand.
            Run(factory, connection, dropTables,
                "create table TBL_DATABASE (dbversion varchar(20))",
                "insert into TBL_DATABASE (dbversion) values ('1.45')",
                "create table T_QD (BH varchar(20), MC varchar(50), HJ decimal(18,2))");
            // Version 1.45 is below the required 1.46, so Open still refuses.
            Assert.False(db.Open());
            db.Close();

            Run(factory, connection, "update TBL_DATABASE set dbversion = '1.46'");
            Assert.True(db.Open());
            db.Close();
            // 两个点的版本号逐段比较
            Run(factory, connection, "update TBL_DATABASE set dbversion = '1.4.6'");
            Assert.True(db.Open());

            var table = new DataTable("T_QD");
            table.Columns.Add("BH", typeof(string));
            table.Columns.Add("MC", typeof(string));
            table.Columns.Add("HJ", typeof(decimal));
            table.Rows.Add("010101001", "挖土方", 150m);
            table.Rows.Add("010101002", "施管费", 100m);
            // The table's name T_QD and its column names have to match the table created above for
            // the rows to be saved.
            db.ExecDBSaveTable(table);

            DataTable read = db.ExecuteDataTable("select BH, MC, HJ from T_QD order by BH");
            Assert.Equal(2, read.Rows.Count);
            Assert.Equal("挖土方", read.Rows[0]["MC"]);
            // Convert.ToDecimal keeps the check independent of the CLR type that the provider
            // returns for the decimal column.
            Assert.Equal(100m, Convert.ToDecimal(read.Rows[1]["HJ"]));

            object mc = db.ExecuteScalar("select MC from T_QD where BH = @p1",
                new[] { db.CreateDbParameter("@p1", "010101002") });
            Assert.Equal("施管费", mc);
            // ExecuteNonQuery returns the affected row count, and exactly one row has BH
            // 010101001.
            Assert.Equal(1, db.ExecuteNonQuery("delete from T_QD where BH = @p1",
                new[] { db.CreateDbParameter("@p1", "010101001") }));
            db.Close();
        }

        [Fact]
        public void SQLite_WritesAndReadsTable_AndRefusesOldDatabase()
        {
            // The SQLite file is created inside the per-test folder on first connect.
            WriteAndRead(DbProviderType.SQLite, "Data Source=" + Path.Combine(dir, "t.db"), "select 1");
        }

        [Fact]
        public void MariaDb_WritesAndReadsTable_AndRefusesOldDatabase()
        {
            string connection = Environment.GetEnvironmentVariable("CALROVO_MYSQL");
            // Falls back to a local default connection when the variable is unset or empty.
            if (string.IsNullOrEmpty(connection))
            {
                connection = "Server=127.0.0.1;Port=3306;Database=alvorio_test;Uid=alvorio;Pwd=alvorio;SslMode=None;CharSet=utf8mb4";
            }
            // 先清掉上次留下的表；DBHelper 的 Open 在表不在时拒绝
            var factory = DataBaseInterFaceFactory(connection);
            // Both tables are dropped, so the first Open inside WriteAndRead sees no TBL_DATABASE.
            Run(factory, connection, "drop table if exists TBL_DATABASE", "drop table if exists T_QD");
            WriteAndRead(DbProviderType.MySql, connection, "select 1");
        }

        /// <summary>
        /// Obtains the MySql provider factory by opening a DBHelper once; the result of Open is
        /// ignored, since only the factory it sets is needed.
        /// </summary>
        private DbProviderFactory DataBaseInterFaceFactory(string connection)
        {
            var db = new DBHelper(connection, DbProviderType.MySql, new ClassLog(dir));
            db.Open();
            DbProviderFactory factory = db.dbFactory;
            db.Close();
            Assert.NotNull(factory);
            return factory;
        }
    }
}
