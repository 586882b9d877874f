/*
 * Wraps one ADO.NET connection whose provider is picked from a DbProviderType value. Open builds
 * the factory and connection, then checks the schema version through UpdateDB, which runs a scalar
 * query on the connection it has just opened. The SQL-taking query methods send their text through
 * DealPara, which rewrites @pN placeholders to :pN for Oracle and DM, and then through GetCommand,
 * which binds the shared connection and the parameters. Within this class dbFactory and conn are
 * assigned only in Open, so Open must succeed before any member that uses them; ExecDBSaveTable
 * hands conn to a provider-specific save class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;

namespace DataBaseInterFace
{
    /// <summary>
    /// 数据操作助手类
    /// </summary>
    public class DBHelper
    {
        /// <summary>
        /// 获取或设置一个 System.Data.Common.DbProviderFactory 对象。
        /// </summary>
        public DbProviderFactory dbFactory;

        /// <summary>
        /// 获取或设置一个System.Data.Common.DbConnection对象(连接对象)
        /// </summary>
        public DbConnection conn;

        /// <summary>
        /// 数据库类型
        /// </summary>
        public DbProviderType providerType;

        /// <summary>
        /// 连接字符串
        /// </summary>
        public string ConnectionString;

        /// <summary>
        /// Receives failure messages and the open timing; it is used without a null check, so the
        /// constructor needs a non-null _log for Open's catch and finally blocks to run.
        /// </summary>
        ClassLog log;

        /// <summary>
        /// Sqlhelper构造函数
        /// </summary>
        /// <param name="connectionstring">连接字符串</param>
        /// <param name="providerType">数据库类型</param>
        public DBHelper(string connectionstring, DbProviderType providerType,ClassLog _log)
        {
            // Only stores the settings; no factory or connection exists until Open is called, so
            // conn is null before then.
            this.ConnectionString = connectionstring;
            this.providerType = providerType;
            this.log = _log;
        }

        /// <summary>
        /// 打开连接
        /// </summary>
        /// <returns></returns>
        public bool Open()
        {
            Stopwatch sw = new Stopwatch();
            try
            {
                // Each call rebuilds the factory and connection, replacing whatever conn held
                // before.
                this.dbFactory = DAL.DbProviderFactoryLoader.GetFactory(providerType);

                this.conn = dbFactory.CreateConnection();
                this.conn.ConnectionString = this.ConnectionString;
                // Timing starts here, so the logged time covers opening the connection and the
                // version check, not the creation of the factory.
                sw.Start();
                this.conn.Open();
                // If the stored version is below 1.4.6, UpdateDB throws; the catch logs it and
                // Open returns false even though the connection was opened.
                UpdateDB();
                // For the in-memory SQLite type the connection is closed again right after the
                // check, so conn ends up closed while Open still returns true.
                if (providerType == DbProviderType.SQLite_Mem)
                {
                    conn.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                log.WriteLog("sqlite打开数据库失败");
                log.WriteLog(ex);
                return false;
            }
            finally
            {
                sw.Stop();
                // Milliseconds are divided as a decimal, so 1534 ms is logged as 1.534; this runs
                // on success and on failure.
                log.WriteLog("Open Time:" + ((decimal)sw.ElapsedMilliseconds)/ 1000);
            }
        }

        /// <summary>
        /// 关闭连接
        /// </summary>
        /// <returns></returns>
        public bool Close()
        {
            try
            {
                // Only an open connection is closed and disposed; a null or already closed conn is
                // left as it is, and true is still returned.
                if (this.conn != null && this.conn.State == ConnectionState.Open)
                {
                    conn.Close();
                    conn.Dispose();
                }
                return true;
            }
            catch
            {
                // Any exception from Close or Dispose is swallowed and reported as false.
                return false;
            }
        }

        /// <summary>
        /// SQL语句特殊字符处理
        /// </summary>
        /// <param name="strParam"></param>
        /// <returns></returns>
        public string SQL_Encode(string strParam)
        {
            // Doubles each single quote, so it's becomes it''s and the value can sit inside a
            // quoted SQL literal.
            return strParam.Replace("'", "''");
        }

        public void ExecuteVacuum_Sqlite()
        {
            try
            {
                // Runs only for plain SQLite and only when the state is anything but Closed;
                // SQLite_Mem is excluded, and failures are only logged, never rethrown.
                if (conn.State == ConnectionState.Closed || providerType != DbProviderType.SQLite)
                {
                    return;
                }
                using (DbCommand cmd = dbFactory.CreateCommand())
                {
                    cmd.CommandText = "vacuum";
                    cmd.Connection = conn;
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                log.WriteLog("vacuum:" + ex.Message);
            }
        }

        /// <summary>
        /// 获取一个具体形式的DbCommand对象
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="parameters"></param>
        /// <param name="commandType"></param>
        /// <returns></returns>
        private DbCommand GetCommand(string sql, IList<DbParameter> parameters = null, CommandType commandType = CommandType.Text)
        {
            //创建一个command对象
            DbCommand cmd = dbFactory.CreateCommand();

            //命令对象属性配置
            cmd.CommandText = sql;//设置命令文本(存储过程名或Sql语句)
            cmd.CommandType = commandType;//命令类型
            cmd.Connection = conn;//设置用于此命令的连接

            // A null or empty list gives a command with no parameters.
            if (parameters != null)
            {
                if (parameters.Count > 0)
                {
                    //添加参数
                    foreach (var p in parameters)
                    {
                        cmd.Parameters.Add(p);
                    }
                }
            } 
            return cmd;
        }

        /// <summary>
        /// 创建一个参数
        /// </summary>
        /// <param name="name">参数名称</param>
        /// <param name="value">参数值</param>
        /// <param name="parameterDirection"></param>
        /// <returns></returns>
        public DbParameter CreateDbParameter(string name, object value, ParameterDirection parameterDirection = ParameterDirection.Input)
        {
            DbParameter dbParameter = dbFactory.CreateParameter();
            dbParameter.ParameterName = name;
            dbParameter.Value = value;
            // Only string values get an explicit DbType; any other value keeps the parameter's
            // default DbType.
            if (value is string)
            {
                dbParameter.DbType = DbType.String;
            }
            dbParameter.Direction = parameterDirection;
            return dbParameter;
        }

        public string DealPara(string sql, IList<DbParameter> parameters)
        {
            //修改参数：因为orcle和其他不兼容
            if (parameters != null)
            {
                // Oracle and DM take colon-prefixed names, so with 2 parameters "a=@p1 and b=@p2"
                // becomes "a=:p1 and b=:p2". Only the SQL text changes, the parameter objects keep
                // their names, and placeholders are expected to be named @p1 upward.
                if (providerType == DbProviderType.Oracle || providerType == DbProviderType.DM)
                {
                    for (int i = 1; i <= parameters.Count; i++)
                    {
                        sql = sql.Replace("@p" + i, ":p" + i);
                    }
                }
            }

            return sql;
        }


        /// <summary>
        /// 执行增删改的方法
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="parameters"></param>
        /// <param name="commandType"></param>
        /// <param name="tran">事务</param>
        /// <returns>返回改变的行数</returns>
        public int ExecuteNonQuery(string sql, IList<DbParameter> parameters = null, CommandType commandType = CommandType.Text, DbTransaction tran = null)
        {
            try
            {
                // Unlike ExecuteDataTable this does not reopen; any state other than Open returns
                // -1 without running the command.
                if (conn.State != ConnectionState.Open)
                {
                    return -1;
                }
                sql = DealPara(sql, parameters);

                using (DbCommand cmd = GetCommand(sql, parameters, commandType))
                {
                    //添加事务
                    if (tran != null)
                    {
                        cmd.Transaction = tran;
                    }
                    // 1200 seconds, twice the 600 used by the query methods.
                    cmd.CommandTimeout = 1200;

                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 执行查询的方法 对应数据库的操作
        /// </summary>
        /// <param name="strSql">SQL语句</param>
        /// <param name="parameters">查询参数数组</param>
        /// <param name="commandType">命令类型</param>
        /// <returns>DataTable</returns>
        public DataTable ExecuteDataTable(string strSql, IList<DbParameter> parameters = null, CommandType commandType = CommandType.Text)
        {
            // A connection that is not open is logged and rebuilt through Open, which reruns the
            // version check; if that fails, null is returned instead of a table.
            if (conn.State != ConnectionState.Open)
            {
                //打开数据库
                log.WriteLog("状态:" + conn.State.ToString());
                if (!this.Open())
                {
                    return null;
                }
            }

            strSql = DealPara(strSql, parameters);
            using (DbCommand cmd = GetCommand(strSql, parameters, commandType))
            {
                using (DbDataAdapter da = dbFactory.CreateDataAdapter())
                {
                    da.SelectCommand = cmd;
                    // SelectCommand is the same cmd object, so this sets the timeout of the
                    // command that Fill runs.
                    da.SelectCommand.CommandTimeout = 600;
                    DataTable dt = new DataTable();//创建数据表
                    da.Fill(dt);//执行填充并返回
                    return dt;
                }
            }
        }

        /// <summary>
        ///  执行返回DataReader的方法 对应数据库的操作
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="parameters"></param>
        /// <param name="commandType"></param>
        /// <returns></returns>
        public DbDataReader ExecuteReader(string sql, IList<DbParameter> parameters = null, CommandType commandType = CommandType.Text)
        {
            // There is no state check here, and cmd is not disposed because the returned reader
            // still uses it; the caller owns the reader and has to close it.
            sql = DealPara(sql, parameters);
            DbCommand cmd = GetCommand(sql, parameters, commandType);
            cmd.CommandTimeout = 600;
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// 单值返回
        /// </summary>
        /// <param name="strSql">SQL语句</param>
        /// <param name="parameters">查询参数数组</param>
        /// <param name="commandType">命令类型</param>
        /// <param name="tran">事务</param>
        /// <returns>查询结果（object）</returns>
        public object ExecuteScalar(string strSql, IList<DbParameter> parameters = null, CommandType commandType = CommandType.Text, DbTransaction tran = null)
        {
            // Only a fully Closed connection takes this path, and it returns an empty string
            // rather than null; UpdateDB would read that "" as version text, which fails both
            // parses and throws.
            if (conn.State == ConnectionState.Closed)
            {
                return "";
            }

            strSql = DealPara(strSql, parameters);
            using (DbCommand cmd = GetCommand(strSql, parameters, commandType))
            {
                //添加事务
                if (tran != null)
                {
                    cmd.Transaction = tran;
                }
                cmd.CommandTimeout = 600;

                // Gives the first column of the first row, or null when no row comes back, which
                // UpdateDB treats as version 1.4.0.
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// 数据总入库方法：按数据库类型分别保存
        /// </summary>
        /// <param name="dtSource">要保存的数据表</param>
        public void ExecDBSaveTable(DataTable dtSource)
        {
            try
            {
                // SQLite and SQLite_Mem share one save path; provider types without a case reach
                // default and save nothing.
                switch (providerType)
                {
                    case DbProviderType.SqlServer:
                        SqlServerEx.SaveTable_SqlBulkCopy(dtSource, conn as System.Data.SqlClient.SqlConnection);
                        break;
                    case DbProviderType.MySql:
                        MySqlEx.SaveTable_MySql(dtSource,conn);
                        break;
                    case DbProviderType.SQLite:
                    case DbProviderType.SQLite_Mem:
                        SQLiteEx.ExecDBSaveTable(dtSource, conn);
                        break;
                    case DbProviderType.Oracle:
                        OracleEx.SaveTable_OracleDataAccess(dtSource, conn);
                        break;
                    case DbProviderType.DM:
                        DMEx.SaveTable_DM(dtSource, conn);
                        break;
                    case DbProviderType.KingBase:
                        KingBaseEx.SaveTable_KingBase(dtSource, conn);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // The table name is logged before the exception goes back to the caller.
                log.WriteLog(dtSource.TableName + "保存失败");
                throw ex;
            }

        }
        public void UpdateDB()
        {
            string dbversion = "";
            // Throws unless the stored version is at least 1.4.6, which is how Open rejects older
            // databases.
            string cmdTxt = "select dbversion from TBL_DATABASE";
            object obj = ExecuteScalar(cmdTxt, null, CommandType.Text, null);
            if (obj == null)
            {
                // A missing row counts as 1.4.0, which fails both checks below, so a table without
                // a version row is rejected.
                dbversion = "1.4.0";
            }
            else
            {
                dbversion = obj.ToString();
            }
            decimal dbversion2 = 1;
            // Versions with two dots such as "1.4.6" are compared component by component; a
            // single-dot form such as "1.46" stays a decimal, so "1.45" is still below 1.46.
            Version dbversion3;
            if (dbversion.Split('.').Length > 2 && Version.TryParse(dbversion, out dbversion3) && dbversion3 >= new Version(1, 4, 6))
            {
                return;
            }
            // Otherwise the text is read as a decimal; if it does not parse, dbversion2 is 0 and
            // the check fails.
            decimal.TryParse(dbversion, out dbversion2);
            // Under the decimal reading "1.5" passes, but "1.10" is 1.10, below 1.46, so it fails.
            if (dbversion2 >= 1.46M)
            {
                return;
            }
            throw new Exception("数据库版本:" + dbversion + "需要等于或者高于1.4.6");
        }
    }
}
