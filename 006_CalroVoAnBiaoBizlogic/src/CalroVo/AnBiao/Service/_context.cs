/*
 * Runs parameterised SELECT queries against a SQLite database of template values. Queryspace
 * validates the table and column names with CheckName and binds MarkPosition and each condition
 * value as parameters. It opens a connection for that single query and returns the filled
 * DataTable after the connection is disposed.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text.RegularExpressions;

namespace CalroVo.AnBiao.Service
{
    /// <summary>
    /// 模板取值的数据库（SQLite）
    /// </summary>
    public static class _context
    {
        /// <summary>
        /// 数据库文件路径
        /// </summary>
        public static string DatabasePath { get; set; } = "AnBiaoTemplate.db";

        /// <summary>
        /// 查询表中 MarkPosition 为给定值、且符合各条件列的行；表名、列名只能是字母数字与下划线
        /// </summary>
        public static DataTable Queryspace(string tableName, string markPosition, Dictionary<string, string> conditions)
        {
            CheckName(tableName);
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + DatabasePath))
            using (SQLiteCommand command = connection.CreateCommand())
            {
                List<string> where = new List<string> { "MarkPosition = @MarkPosition" };
                command.Parameters.AddWithValue("@MarkPosition", markPosition);
                int i = 0;
                // A null conditions dictionary filters on MarkPosition alone. Example: conditions
                // Level="1" and Kind="a", in enumeration order, build "WHERE MarkPosition =
                // @MarkPosition AND Level = @p0 AND Kind = @p1".
                foreach (KeyValuePair<string, string> condition in conditions ?? new Dictionary<string, string>())
                {
                    CheckName(condition.Key);
                    string parameter = "@p" + i++;
                    where.Add(condition.Key + " = " + parameter);
                    command.Parameters.AddWithValue(parameter, condition.Value);
                }
                // Table and column names cannot be bound as parameters, so they are joined into
                // the text here. CheckName has already rejected any name that is not a plain
                // identifier.
                command.CommandText = "SELECT * FROM " + tableName + " WHERE " + string.Join(" AND ", where);
                connection.Open();
                DataTable table = new DataTable();
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                {
                    adapter.Fill(table);
                }
                return table;
            }
        }

        private static void CheckName(string name)
        {
            // A name must start with a letter or underscore. "Level1" passes, while "1Level" or
            // "a-b" throw ArgumentException before any connection is opened.
            if (string.IsNullOrEmpty(name) || !Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_]*$"))
            {
                throw new System.ArgumentException("无效的表名或列名：" + name);
            }
        }
    }
}
