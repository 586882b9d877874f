using System;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Runtime.CompilerServices;
namespace DataBaseInterFace
{
    /// <summary>
    /// 数据库访问的操作类(人大金仓数据库)
    /// </summary>
    public static class KingBaseEx
    {
        /// <summary>
        /// Inserts every row of dtSource into the table named by dtSource.TableName, one INSERT
        /// per row, inside one transaction; null or empty tables return without touching
        /// the connection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveTable_KingBase(DataTable dtSource, DbConnection conn)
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
                        // One hour, in seconds.
                        command.CommandTimeout = 3600;
                        command.Connection = conn;
                        command.Transaction = dbTran;


                        StringBuilder sb = new StringBuilder();
                        //拼接列名称
                        foreach (DataColumn dc in dtSource.Columns)
                        {
                            string columnName = dc.ColumnName;
                            sb.Append(columnName + ",");
                        }
                        StringBuilder sb1 = new StringBuilder();
                        int Rowi = 0;
                        int p = 0;
                        foreach (DataRow row in dtSource.Rows)
                        {
                            // Each row is sent as its own statement, e.g. "(@p0,@p1)", so a
                            // statement carries only one parameter per column.
                            if (sb1.Length > 0)
                                sb1.Append(",");
                            sb1.Append("(");
                            int i = 0;
                            foreach (DataColumn dc in dtSource.Columns)
                            {
                                if (i > 0)
                                    sb1.Append(",");
                                // The counter p runs across all rows, so parameter names stay
                                // unique within each statement.
                                string pn = "@p" + p;
                                sb1.Append(pn);
                                DbParameter pm = command.CreateParameter();
                                pm.ParameterName = pn;
                                // Only int, decimal, double, DateTime and bool keep their typed
                                // value; everything else is sent as its ToString text, and an
                                // empty text becomes DBNull.
                                if (dc.DataType == typeof(int) || dc.DataType == typeof(decimal) || dc.DataType == typeof(double) || dc.DataType == typeof(DateTime) || dc.DataType == typeof(bool))
                                {
                                    pm.Value = row[dc];
                                }
                                else
                                {
                                    string text = row[dc].ToString();
                                    pm.Value = text == "" ? (object)DBNull.Value : text;
                                }
                                command.Parameters.Add(pm);
                                p++;
                                i++;
                            }
                            sb1.Append(")");
                            //执行插入语句
                            command.CommandText = string.Format("Insert Into {0}({1}) Values {2};", dtSource.TableName, sb.ToString().TrimEnd(','), sb1);
                            command.ExecuteNonQuery();
                            command.Parameters.Clear();
                            sb1.Clear();
                            Rowi++;
                        }

                    }
                    dbTran.Commit();
                }

            }
            catch (Exception ex)
            {
                // Rethrowing this way resets the stack trace to this method.
                throw ex;
            }
        }
    }
}
