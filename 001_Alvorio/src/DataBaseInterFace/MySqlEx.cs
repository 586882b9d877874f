/*
 * Writes all rows of a DataTable to the table named by its TableName as one multi-row INSERT ...
 * VALUES (...),(...) statement. The statement runs inside a transaction begun on the given
 * connection, which has to be open already. Column names are taken from the DataColumn names, and
 * every value is a positional parameter @p0, @p1 and so on. A null or empty table returns without
 * touching the connection.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Runtime.CompilerServices;
namespace DataBaseInterFace
{
    /// <summary>
    /// 数据库访问的操作类(MySql)
    /// </summary>
    public static class MySqlEx
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveTable_MySql(DataTable dtSource, DbConnection conn)
        {
            try
            {
                if (dtSource == null)
                    return;
                if (dtSource.Rows.Count == 0)
                    return;
                using (DbTransaction dbTran = conn.BeginTransaction())
                {
                    using (DbCommand command = conn.CreateCommand())
                    {
                        // 3600 seconds, one hour, for the single large statement.
                        command.CommandTimeout = 3600;
                        command.Connection = conn;
                        command.Transaction = dbTran;


                        StringBuilder sb = new StringBuilder();
                        //拼接列名称
                        foreach (DataColumn dc in dtSource.Columns)
                        {
                            string columnName = dc.ColumnName;
                            // The column list is built once with a trailing comma, which is
                            // trimmed when the statement is formatted.
                            sb.Append(columnName + ",");
                        }
                        StringBuilder sb1 = new StringBuilder();
                        int Rowi = 0;
                        // p counts parameters across all rows, so no name repeats in the one
                        // statement. With 2 columns and 3 rows the values read
                        // (@p0,@p1),(@p2,@p3),(@p4,@p5).
                        int p = 0;
                        foreach (DataRow row in dtSource.Rows)
                        {
                            // From the second row on, a comma separates each row tuple from the
                            // one before it.
                            if (Rowi > 0)
                                sb1.Append(",");
                            sb1.Append("(");
                            int i = 0;
                            foreach (DataColumn dc in dtSource.Columns)
                            {
                                if (i > 0)
                                    sb1.Append(",");
                                string pn = "@p" + p;
                                sb1.Append(pn);
                                DbParameter pm = command.CreateParameter();
                                pm.ParameterName = pn;
                                // Only int, decimal, double, DateTime and bool keep their typed value; other types
                                // go as text, and an empty text is stored as DBNull.
                                if (dc.DataType == typeof(int) || dc.DataType == typeof(decimal) || dc.DataType == typeof(double) || dc.DataType == typeof(DateTime) || dc.DataType == typeof(bool))
                                {
                                    pm.Value = row[dc];
                                }
                                else
                                {
                                    string text = row[dc].ToString();
                                    // DBNull.ToString gives an empty string, so nulls in text
                                    // columns are sent as DBNull. A real empty string is also sent
                                    // as DBNull.
                                    pm.Value = text == "" ? (object)DBNull.Value : text;
                                }
                                command.Parameters.Add(pm);
                                p++;
                                i++;
                            }
                            sb1.Append(")");
                            Rowi++;
                        }
                        //执行插入语句
                        command.CommandText = string.Format("Insert Into {0}({1}) Values {2};", dtSource.TableName, sb.ToString().TrimEnd(','), sb1);
                        // The whole table goes in this one execution. If it throws, Commit is
                        // skipped and disposing the transaction rolls the insert back.
                        command.ExecuteNonQuery();

                    }
                    dbTran.Commit();
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
