/*
 * Inserts every row of a DataTable into the database table with the same name, inside one
 * transaction. Each column becomes one parameter whose Value is an object array holding that
 * column's values for all rows, and a single ExecuteNonQuery runs one INSERT with :column
 * placeholders. Column names serve as both field names and parameter names, so they must match the
 * target table's columns. A null or empty table returns before the connection is used.
 */
using System;
using System.Data;
using System.Data.Common;

using System.Data.SqlClient;

namespace DataBaseInterFace
{
    /// <summary>
    /// DM数据库操作类
    /// </summary>
    public static class DMEx
    {
        /// <summary>
        /// DM 数据总库存方法
        /// </summary>
        /// <param name="dtSource">要保存的数据表</param>
        /// <param name="conn">数据库连接</param>
        public static void SaveTable_DM(DataTable dtSource, DbConnection conn)
        {
            try
            {
                if (dtSource == null)
                {
                    return;
                }
                if (dtSource.Rows.Count == 0)
                {
                    return;
                }
                //获取命令对象
                IDbCommand cmd1 = conn.CreateCommand();
                // 3600 seconds, longer than any timeout set in DBHelper.
                cmd1.CommandTimeout = 3600;
                // The command is assigned the transaction object once the transaction is begun
                // on this connection below.
                cmd1.Connection = conn;

                //创建一个事务
                using (IDbTransaction tran = conn.BeginTransaction())
                {
                    cmd1.Transaction = tran;
                    string fields = "";
                    //创建参数
                    foreach (DataColumn dc in dtSource.Columns)
                    {
                        string field = dc.ColumnName;
                        fields += field + ",";


                        IDataParameter par = cmd1.CreateParameter(); //创建一个新参数
                        par.ParameterName = field;
                        // Only int, DateTime and decimal columns get a matching DbType; every
                        // other column type, such as long or double, is sent as String.
                        if (dc.DataType == typeof(int))
                        {
                            par.DbType = System.Data.DbType.Int32;
                        }
                        else if (dc.DataType == typeof(DateTime))
                        {
                            par.DbType = System.Data.DbType.DateTime;
                        }
                        else if (dc.DataType == typeof(decimal))
                        {
                            par.DbType = System.Data.DbType.Decimal;
                        }
                        else
                        {
                            par.DbType = System.Data.DbType.String;//设置参数的类型
                        }
                        par.Direction = ParameterDirection.Input;     //设置参数的作用方向
                        // The array has one slot per row, so 3 rows give a 3-element array that
                        // the loop below fills from Rows[0], Rows[1] and Rows[2] in row order.
                        par.Value = new object[dtSource.Rows.Count];//注意：数据要插入几行就要写几   值，注意数组下标

                        //添加参数集合中去
                        cmd1.Parameters.Add(par);

                        //设置参数值
                        for (int i = 0; i < dtSource.Rows.Count; i++)
                        {
                            ((object[])par.Value)[i] = dtSource.Rows[i][field];
                        }
                    }

                    string reValues = fields.TrimEnd(','); //删除后面的逗号

                    // For columns Id and Name in table T this builds INSERT INTO T(Id,Name) VALUES
                    // (:Id,:Name).
                    cmd1.CommandText = "INSERT INTO " + dtSource.TableName + "(" + reValues + ") VALUES (:" + reValues.Replace(",", ",:") + ")";
                    //批量执行插入
                    cmd1.ExecuteNonQuery();
                    // The commit is reached only if the insert succeeds; on an exception the using
                    // block disposes the transaction without committing it, and the exception goes
                    // back to the caller.
                    tran.Commit();//事务提交
                }

                //回收资源
                cmd1.Dispose();
            }
            catch (Exception ex) { throw ex; }

        }
    }
}
