/*
 * Inserts each row of a DataTable into the table named by its TableName, reusing one INSERT whose
 * placeholders are @ plus each column name. All rows go in inside one transaction on the given
 * open connection. Parameters are created while the first row is handled, and later rows only
 * replace their values, so each row costs one ExecuteNonQuery. A null or empty table returns
 * early.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Runtime.CompilerServices;
namespace DataBaseInterFace
{
    /// <summary>
    /// SQLite数据库访问公共类
    /// </summary>
    public static class SQLiteEx
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExecDBSaveTable(DataTable dtSource, DbConnection conn)
        {
            try
            {
                if (dtSource == null)
                    return;
                if (dtSource.Rows.Count == 0)
                    return;
                using (var dbTran = conn.BeginTransaction())
                {
                    var command = conn.CreateCommand();
                    //构造列参数
                    StringBuilder sb11 = new StringBuilder();
                    StringBuilder sb12 = new StringBuilder();
                    int i = 0;
                    foreach (DataColumn dc in dtSource.Columns)
                    {
                        string columnName = dc.ColumnName;
                        if (i > 0)
                        {
                            sb11.Append(",");
                            sb12.Append(",");
                        }
                        sb11.AppendFormat("{0}", columnName);
                        // For columns Id,Name in table T the text becomes Insert Into T(Id,Name)
                        // Values(@Id,@Name).
                        sb12.AppendFormat("@{0}", columnName);
                        i++;
                    }
                    command.CommandText = string.Format(@" Insert Into {0}({1}) Values({2})", dtSource.TableName, sb11.ToString(), sb12.ToString());
                    // int.MaxValue seconds removes any practical timeout.
                    command.CommandTimeout = int.MaxValue;
                    command.Transaction = dbTran;
                    command.Connection = conn;
                    // i is reused as a row counter, and 0 marks the first row, the only one that
                    // creates parameters.
                    i = 0;
                    //开始向数据库插入更新数据
                    foreach (DataRow row in dtSource.Rows)//遍历数据表中的所有数据行
                    {
                        foreach (DataColumn dc in dtSource.Columns)//遍历某行所有的数据列
                        {
                            string columnname = dc.ColumnName;
                            if (i == 0)
                            {
                                var pm = command.CreateParameter();
                                // The parameter name is the bare column name, and the lookup below
                                // uses the same bare name, so Parameters[columnname] finds it.
                                pm.ParameterName = columnname;
                                pm.Value = row[columnname];
                                command.Parameters.Add(pm);
                            }
                            else
                            {
                                // Values are passed as they are, with no type conversion,
                                // including DBNull.
                                command.Parameters[columnname].Value = row[columnname];
                            }
                        }
                        command.ExecuteNonQuery();
                        i++;
                    }
                    dbTran.Commit();
                    command.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
