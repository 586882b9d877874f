/*
 * Bulk-inserts a DataTable into the table named by its TableName with one array-bound INSERT. Each
 * column becomes one parameter whose value is an object array holding that column's value for
 * every row. ArrayBindCount tells the command how many rows those arrays hold. The work runs in a
 * transaction on the given open connection, and null or empty tables return early.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Runtime.CompilerServices;
namespace DataBaseInterFace
{
    /// <summary>
    /// Oracle数据库访问公共类
    /// </summary>
    public static class OracleEx
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveTable_OracleDataAccess(DataTable dtSource, DbConnection conn)
        {
            try
            {
                if (dtSource == null)
                    return;
                if (dtSource.Rows.Count == 0)
                    return;
                var command = conn.CreateCommand();
                // ArrayBindCount is set by reflection because DbCommand does not declare it. If
                // the connection's command type has no such property, GetProperty returns null and
                // this line throws, so conn has to come from a provider whose command has it.
                command.GetType().GetProperty("ArrayBindCount").SetValue(command, dtSource.Rows.Count, null);
                using (DbTransaction dbTran = conn.BeginTransaction())
                {
                    StringBuilder s = new StringBuilder();
                    foreach (DataColumn Column in dtSource.Columns)
                    {
                        var columnName = Column.ColumnName;
                        s.Append(columnName + ",");
                        var iDataParameter = command.CreateParameter();
                        // Parameter names equal the column names, matching the :name placeholders
                        // built below.
                        iDataParameter.ParameterName = columnName;
                        // Int, date/time and decimal columns are bound with their own types; every
                        // other type is declared as String.
                        if (Column.DataType == typeof(int))
                        {
                            iDataParameter.DbType = DbType.Int32;
                        }
                        else if (Column.DataType == typeof(DateTime))
                        {
                            iDataParameter.DbType = DbType.DateTime;
                        }
                        else if (Column.DataType == typeof(decimal))
                        {
                            iDataParameter.DbType = DbType.Decimal;
                        }
                        else
                        {
                            iDataParameter.DbType = DbType.String;
                        }
                        iDataParameter.Direction = ParameterDirection.Input;
                        // The array length equals Rows.Count, the same value given to
                        // ArrayBindCount.
                        iDataParameter.Value = new object[dtSource.Rows.Count];
                        command.Parameters.Add(iDataParameter);
                        for (int i = 0; i < dtSource.Rows.Count; i++)
                        {
                            ((object[])iDataParameter.Value)[i] = dtSource.Rows[i][columnName];
                        }
                    }
                    string ss = s.ToString().TrimEnd(',');
                    // For columns A,B in table T this yields Insert Into T(A,B) Values (:A,:B).
                    command.CommandText = "Insert Into " + dtSource.TableName + "(" + ss + ") Values (:" + ss.Replace(",", ",:") + ")";
                    command.ExecuteNonQuery(); //批量提交
                    dbTran.Commit();
                }
                command.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
