/*
 * Opens one database connection and runs SQL text against it. The provider type and path are read
 * from GlobalContent when the object is built, and the result comes back as a DataView, an int, a
 * string or nothing. Each public Execute method opens the shared connection and switches on the
 * stored provider type. It then calls an internal helper that casts idbConnection to the concrete
 * Access (OLE DB), SQLite or SQL Server class, and closes the connection in a finally block. The
 * helpers expect an already open connection. The two InTransaction helpers neither open nor close
 * it, so their caller owns both the connection state and the transaction.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SQLite;
using Alvorio.FuZhu.PingBiao.Core.DB.DBCommon;
using Alvorio.FuZhu.PingBiao.Core.Global;
namespace Alvorio.FuZhu.PingBiao.Core.DB.DBHelper
{
/// <summary>
/// 数据操作方法
/// </summary>
public  class DBOperateBase
    {
   /// <summary>
   /// 连接字符串
   /// </summary>
   private string strConn;
   /// <summary>
   /// 数据库类型
   /// </summary>
   private ProviderType thisProviderType;
   /// <summary>
   /// 数据库连接
   /// </summary>
   private IDbConnection idbConnection=null;
   /// <summary>
   /// 数据库类型
   /// </summary>
   public ProviderType DBProviderType
       {
           get
            {
               return thisProviderType;
            }
        }
   /// <summary>
   /// 连接字符串
   /// </summary>
   public string ConnectionString
       {
           get
            {
                return strConn;
            }
        }
   /// <summary>
   /// 数据库连接
   /// </summary>
   public IDbConnection Connection
       {
           get
            {
                return idbConnection;
            }
        }
   /// <summary>
   /// 构造方法
   /// </summary>
   public DBOperateBase()
    {
     // The provider type is captured once, so thisProviderType and the connection stay fixed for
     // this instance even if GlobalContent.DBType changes later.
     ProviderType proType = GlobalContent.DBType;
     thisProviderType = proType;
     // Only Access2007, Sqlite and SqlClient get a connection here. For any other type,
     // idbConnection stays null, so OpenConn throws a NullReferenceException.
     switch (thisProviderType)
        {
     case ProviderType.Access2007:
            {
                // For Access, GlobalContent.DBPath is a file path placed inside an ACE OLE DB
                // connection string.
                strConn = "Provider = Microsoft.ACE.OLEDB.12.0;"+"Data Source="+GlobalContent.DBPath+";User ID=sa;Password=sa;Mode=Share Deny Write; Jet OLEDB:database password = alvorio";
                idbConnection = new OleDbConnection(strConn);
                break;
            }
         case ProviderType.Sqlite:
            {
                // For SQLite, DBPath is also a file path: a DBPath of data.db gives the string
                // Data Source=data.db.
                strConn = @"Data Source=" + GlobalContent.DBPath;
                idbConnection = new SQLiteConnection(strConn);
                break;
            }
         case ProviderType.SqlClient:
            {
                // For SQL Server, DBPath is not a path: it is used unchanged as the full
                // connection string.
                strConn = GlobalContent.DBPath;
                idbConnection = new SqlConnection(strConn);
                break;
            }
         default:
                // ConnectionString then reports an empty string for unsupported provider types.
                strConn = string.Empty;
                 break;
        }
   }
   /// <summary>
   /// 打开连接
   /// </summary>
   public void OpenConn()
    {
       try
          {
              // Every public Execute method calls this first and pairs it with CloseConn in
              // finally, so the connection is open only for the length of one call.
              idbConnection.Open();
          }
         catch (Exception e)
          {
              throw e ;
           }
        }
   /// <summary>
   /// 关闭连接
   /// </summary>
   public void CloseConn()
    {
       try
          {
             // This runs from every finally block, including when the open or the query failed
             // part way.
             idbConnection.Close();
           }
         catch (Exception e)
          {
              throw e ;
           }
        }
   /// <summary>
   /// 执行查询SQL语句生成DataView
   /// </summary>
   /// <param name="strSql">查询SQL语句</param>
   /// <returns>实体化DataView</returns>
   public DataView ExecuteDataView(string strSql)
    {
     try
         {
            // The connection must be open before dispatch, because the helpers build commands and
            // adapters on it without opening it themselves.
            this.OpenConn();
            switch (thisProviderType)
             {
                case ProviderType.Access2007:
                  return this.FillAccessDataView(strSql);
                case ProviderType.Sqlite:
                  return this.FillSQLiteDataView(strSql);
                case ProviderType.SqlClient:
                  return this.FillSqlClientDataView(strSql);
                default:
                  return null;
                }
            }
       catch (Exception e)
           {
                throw e;
             }
        finally
           {
              // The returned DataView wraps a DataTable already filled in memory, so it stays
              // usable after the connection closes here. If this is called while a caller holds
              // the connection open for a transaction, this close also ends that connection.
              this.CloseConn();
            }
        }
   /// <summary>
   /// 执行Count查询生成Int值
   /// </summary>
   /// <param name="strSql">带有Count()函数的查询SQL语句</param>
   /// <returns>Int值</returns>
   public int ExecuteToInt(string strSql)
    {
       try
         {
             this.OpenConn();
              switch (thisProviderType)
                {
                 case ProviderType.Access2007:
                       // Convert.ToInt32 in the helpers turns a missing scalar (null, no rows)
                       // into 0, but throws on DBNull, for example SUM over no rows.
                       return this.ExecuteAccessToInt(strSql);
                 case ProviderType.Sqlite:
                       return this.ExecuteSQLiteToInt(strSql);
                 case ProviderType.SqlClient:
                      return this.ExecuteSqlClientToInt(strSql);
                  default:
                       return 0;
                 }
             }
        catch (Exception e)
            {
                throw e;
             }
         finally
            {
                this.CloseConn();
             }
        }
   /// <summary>
   /// 执行查询SQL语句生成String值
   /// </summary>
   /// <param name="strSql">查询SQL语句</param>
   /// <returns>String值</returns>
   public string ExecuteToString(string strSql)
    {
     try
       {
           this.OpenConn();
           switch (thisProviderType)
             {
              case ProviderType.Access2007:
                  // Convert.ToString in the helpers yields an empty string for both null and
                  // DBNull, so an empty result comes back as "" here rather than null.
                  return this.ExecuteAccessToString(strSql);
              case ProviderType.Sqlite:
                  return this.ExecuteSQLiteToString(strSql);
              case ProviderType.SqlClient:
                  return this.ExecuteSqlClientToString(strSql);
                default:
                  return null;
              }
          }
      catch (Exception e)
         {
           throw e;
          }
      finally
         {
              this.CloseConn();
          }
       }
   /// <summary>
   /// 执行非查询
   /// </summary>
   /// <param name="strSql">非查询SQL</param>
   public void ExecuteNonQuery(string strSql)
    {
            try
                 {
                   this.OpenConn();
                 switch (thisProviderType)
                    {
                      case ProviderType.Access2007:
                          // The Access helper returns the affected row count, but this method
                          // discards it and returns nothing.
                          this.ExecuteAccessNonQuery(strSql);
                          break;
                     case ProviderType.Sqlite:
                          // The SQLite and SQL Server cases are built inline instead of through
                          // helpers; only the SQLite command is disposed here.
                          SQLiteCommand cmmSqlite = new SQLiteCommand(strSql,(SQLiteConnection)idbConnection);
                          cmmSqlite.ExecuteNonQuery();
                          cmmSqlite.Dispose();
                          break;
                     case ProviderType.SqlClient:
                          SqlCommand cmmOracle = new SqlCommand(strSql,(SqlConnection)idbConnection);
                          cmmOracle.ExecuteNonQuery();
                          break;
                       default:
                          break;
                       }
                 }
              catch (Exception e)
                {
                      throw e;
                 }
              finally
                {
                    this.CloseConn();
                 }
        }
   /***************************数据库类型为Access时的方法****************************/
   /// <summary>
   /// 针对Access数据库执行非查询SQL语句的操作 
   /// </summary>
   /// <param name="sqlString">非查询SQL语句</param>
   /// <returns>受影响的行数</returns>
   internal int ExecuteAccessNonQuery(string sqlString)
    {
      // Stays 0 if ExecuteNonQuery throws, though the rethrow below means callers never see that
      // value.
      int rows = 0;
      OleDbCommand cmm=new OleDbCommand(sqlString,(OleDbConnection)idbConnection);
      try
         {
             rows = cmm.ExecuteNonQuery();
           }
        catch (OleDbException e)
           {
             // Only OleDbException is rewrapped, keeping just its message. Any other exception
             // type propagates unchanged.
             throw new Exception(e.Message);
            }
        finally
           {
               // Disposal runs whether or not the command failed; the connection itself is left
               // open for the caller to close.
               if (cmm != null)
              {
                 ((IDisposable)cmm).Dispose();
               }
            }
           return rows;
          }
   /// <summary>
   /// 针对Access数据库对数据库执行查询SQL语句的操作
   /// </summary>
   /// <param name="sqlString">查询SQL语句</param>
   /// <returns>实体化DataView</returns>
   internal DataView FillAccessDataView(string sqlString)
    {
     DataSet ds=new DataSet();
     DataView dv=default(DataView);
            try
              {
                 OleDbDataAdapter od = new OleDbDataAdapter(sqlString, (OleDbConnection)idbConnection);
                 // The adapter finds the connection already open and leaves it open. The rows go
                 // into a table named ds, which is Tables[0] in this new DataSet.
                 od.Fill(ds, "ds");
               }
            catch (OleDbException e)
               {
                    throw new Exception(e.Message);
                }
                 // Only the first result table is exposed; any further result sets from a batch
                 // SQL statement are ignored.
                 dv = ds.Tables[0].DefaultView;
         return dv;
        }
   /// <summary>
   /// 针对Access数据库执行Count查询SQL语句得到Int类型的值
   /// </summary>
   /// <param name="sqlString">带有Count函数的查询SQL语句</param>
   /// <returns>Int类型的值</returns>
   internal int ExecuteAccessToInt(string sqlString)
    {
     object obj=default(object);
     int result=default(int);
     try
       {
          OleDbCommand com = new OleDbCommand(sqlString, (OleDbConnection)idbConnection);
          obj = com.ExecuteScalar();
          // A COUNT query in Access returns an Int32, so for example a count of 5 converts
          // directly to 5.
          result = Convert.ToInt32(obj);
                 }
              catch (OleDbException e)
                 {
                    throw new Exception(e.Message);
                 }
             return result;
          }
   /// <summary>
   /// 针对Access数据库执行查询SQL语句得到String类型的值
   /// </summary>
   /// <param name="sqlString">查询SQL语句</param>
   /// <returns>String类型的值</returns>
  internal string ExecuteAccessToString(string sqlString)
    {
     object obj=default(object);
     string result=default(string);
     try
        {
            OleDbCommand com = new OleDbCommand(sqlString, (OleDbConnection)idbConnection);
            obj = com.ExecuteScalar();
            // Unlike the Access integer helper, this cannot fail on DBNull: Convert.ToString gives
            // "" for it.
            result = Convert.ToString(obj);
          }
       catch (OleDbException e)
           {
                throw new Exception(e.Message);
                 }
             return result;
            }
   /// <summary>
   /// 向数据库写入更新数据的SQL语句
   /// </summary>
   /// <param name="strSql">更新数据的SQL语句</param>
   /// <param name="sqlTransaction">sqlTransaction对象</param>
   internal void ExecuteSQLiteInTransaction(string strSql, SQLiteTransaction sqlTransaction)
    {
     // The connection is not opened here, so it must already be open, and a non-null transaction
     // must have been started on this same connection.
     SQLiteCommand sqlCommand = new SQLiteCommand();
     sqlCommand.Connection = (SQLiteConnection)idbConnection;
     sqlCommand.CommandText = strSql;
     // With a null transaction, the statement runs on its own outside any explicit transaction.
     if (sqlTransaction != null)
         {
             sqlCommand.Transaction = sqlTransaction;
         }
     sqlCommand.ExecuteNonQuery();
    }
   /// <summary>
   /// 执行查询SQL语句生成DataView
   /// </summary>
   /// <param name="strSql">查询SQL语句</param>
   /// <returns>实体化DataView</returns>
   internal DataView FillSQLiteDataView(string strSql)
    {
     SQLiteDataAdapter odapterSqlite = new SQLiteDataAdapter(strSql, (SQLiteConnection)idbConnection);
     // 600 seconds, which is ten minutes, matching the SQL Server path.
     odapterSqlite.SelectCommand.CommandTimeout = 600;
     DataTable dtSqlite = new DataTable();
     odapterSqlite.Fill(dtSqlite);
     // DefaultView gives an unsorted, unfiltered view over all filled rows.
     DataView dataViewSqlite = dtSqlite.DefaultView;
     return dataViewSqlite;
    }
   /// <summary>
   /// 执行count查询SQL语句生成Int类型的值
   /// </summary>
   /// <param name="strSql">count查询SQL语句</param>
   /// <returns>Int类型的值</returns>
   internal int ExecuteSQLiteToInt(string strSql)
    {
     SQLiteCommand cmdSqlite = new SQLiteCommand(strSql, (SQLiteConnection)idbConnection);
     // SQLite returns integers as Int64, so a COUNT of 5 arrives as 5L; Convert.ToInt32 narrows it
     // and throws OverflowException above int.MaxValue.
     object objSqlite = cmdSqlite.ExecuteScalar();
     // The scalar is already in objSqlite, so disposing the command before conversion is harmless.
     cmdSqlite.Dispose();
     int result = Convert.ToInt32(objSqlite);
     return result;
    }
   /// <summary>
   /// 执行查询SQL语句生成String类型的值
   /// </summary>
   /// <param name="strSql">查询SQL语句</param>
   /// <returns>String类型的值</returns>
   internal string ExecuteSQLiteToString(string strSql)
    {
     SQLiteCommand cmdSqlite = new SQLiteCommand(strSql, (SQLiteConnection)idbConnection);
     object objSqlite = cmdSqlite.ExecuteScalar();
     cmdSqlite.Dispose();
     // A null or DBNull scalar becomes "", and a numeric scalar such as 12 becomes "12".
     string result = Convert.ToString(objSqlite);
     return result;
    }
   /// <summary>
   /// 执行非查询SQL语句
   /// </summary>
   /// <param name="strSql">非查询SQL语句</param>
   /// <param name="sqlTransaction">sqlTransaction对象</param>
  internal void ExecuteSqlClientInTransaction(string strSql, SqlTransaction sqlTransaction)
    {
     // This mirrors the SQLite transactional helper: it needs an open connection and a transaction
     // from that connection, or null.
     SqlCommand sqlCommand = new SqlCommand();
     sqlCommand.Connection = (SqlConnection)idbConnection;
     sqlCommand.CommandText = strSql;
     if (sqlTransaction != null)
         {
             sqlCommand.Transaction = sqlTransaction;
         }
     sqlCommand.ExecuteNonQuery();
    }
   /// <summary>
   /// 执行查询SQL语句生成DataView
   /// </summary>
   /// <param name="strSql">查询SQL语句</param>
   /// <returns>实体化DataView</returns>
internal DataView FillSqlClientDataView(string strSql)
    {
     // The connection is already open, so the adapter leaves it open after Fill.
     SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(strSql, (SqlConnection)idbConnection);
     //设置查询超时时间10分钟
     sqlDataAdapter.SelectCommand.CommandTimeout = 600;
     DataTable dtOracle = new DataTable();
     //添加查询结果到dtOracle
     sqlDataAdapter.Fill(dtOracle);
     // The view stays usable after the public caller closes the connection.
     DataView dataViewOracle = dtOracle.DefaultView;
     return dataViewOracle;
    }
   /// <summary>
   /// 执行查询SQL语句生成Int类型的值
   /// </summary>
   /// <param name="strSql">查询SQL语句</param>
   /// <returns>Int类型的值</returns>
   internal int ExecuteSqlClientToInt(string strSql)
    {
     SqlCommand cmdOracle = new SqlCommand(strSql, (SqlConnection)idbConnection);
     object objOracle = cmdOracle.ExecuteScalar();
     // SQL Server COUNT returns an Int32, so no narrowing occurs; COUNT_BIG would return Int64 and
     // go through the same Convert.ToInt32 range check.
     int result = Convert.ToInt32(objOracle);
     return result;
    }
   /// <summary>
   /// 执行查询SQL语句生成String类型的值
   /// </summary>
   /// <param name="strSql">查询SQL语句</param>
   /// <returns>String类型的值</returns>
internal string ExecuteSqlClientToString(string strSql)
    {
     SqlCommand cmdOracle = new SqlCommand(strSql, (SqlConnection)idbConnection);
     object objOracle = cmdOracle.ExecuteScalar();
     // As in the other string helpers, a null or DBNull scalar becomes "" rather than null.
     string result = Convert.ToString(objOracle);
     return result;
    }
    }
}
