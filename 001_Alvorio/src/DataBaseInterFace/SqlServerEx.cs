/*
 * Copies a DataTable into the SQL Server table named by its TableName with SqlBulkCopy. Each
 * source column is mapped to a destination column of the same name. The copy runs inside a new
 * TransactionScope with a one-hour timeout, and null or empty tables return early.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Transactions;
namespace DataBaseInterFace
{
    /// <summary>
    /// 数据库访问的操作类(SqlServer)
    /// </summary>
    public static class SqlServerEx
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SaveTable_SqlBulkCopy(DataTable dtSource, SqlConnection conn)
        {
            try
            {
                if (dtSource == null)
                    return;
                if (dtSource.Rows.Count == 0)
                    return;
                TransactionOptions tOption = new TransactionOptions();
                tOption.Timeout = new TimeSpan(1, 0, 0);
                // RequiresNew always starts its own ambient transaction, separate from any the
                // caller holds.
                using (TransactionScope scop = new TransactionScope(System.Transactions.TransactionScopeOption.RequiresNew, tOption))
                {
                    //用事务( 要使用事务必须要添加引用 system.Transaction)
                    using (SqlBulkCopy sqlbulkcopy = new SqlBulkCopy(conn))
                    {
                        //要插入的表名
                        sqlbulkcopy.DestinationTableName = dtSource.TableName;
                        //更新超时的时间
                        sqlbulkcopy.BulkCopyTimeout = int.MaxValue;
                        //数据不为空
                        if (dtSource != null && dtSource.Rows.Count != 0)
                        {
                            foreach (DataColumn dc in dtSource.Columns)
                            {
                                // Mapping by name lets the source column order differ from the
                                // destination. A name missing from the destination makes
                                // WriteToServer throw.
                                sqlbulkcopy.ColumnMappings.Add(dc.ColumnName, dc.ColumnName);//将源表中的ColumnName 映射给目标数据表ColumnName列
                            }
                            //数据写入服务器
                            sqlbulkcopy.WriteToServer(dtSource);
                        }
                        // Complete is reached only if WriteToServer returns. Without it, disposing
                        // the scope rolls the transaction back.
                        scop.Complete();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
