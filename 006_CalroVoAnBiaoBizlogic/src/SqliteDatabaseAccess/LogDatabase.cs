/*
 * Finds a SQLite database file, either under a given directory or under the most recently written
 * subfolder of today's date folder beside the running assembly, then reads one value from it for a
 * key. GetDatabasePath builds the file path, IsRecordAbsent turns it into a connection and query,
 * and QueryFirstValue opens, reads and closes that connection. The connection field is replaced on
 * every IsRecordAbsent call.
 */
using System.IO;
using System.Reflection;
namespace SqliteDatabaseAccess {
    using System;
    using System.Data;
    using System.Collections.Generic;
    using System.Data.SQLite;

    class LogDatabase {
        private IDbConnection connection;

        /// <summary>
        /// 获取需要查询的5000cbr目录
        /// </summary>
        /// <param name="directoryPath"></param>
        /// <returns></returns>
        public string GetDatabasePath(string directoryPath) {
            var basePath = "";
            if (string.IsNullOrEmpty(directoryPath)) {
                // Year, month and day are appended without zero padding, so month 3 and day 7
                // become "3" and "7", joined by looked-up separator text.
                var dateDirectory = new DirectoryInfo(GetAssemblyDirectory() + TextLookup.PTCY1f0EqimqtYWSuN.CARUAsYghL(0X2A4A)+DateTime.Now.Year.ToString()+ TextLookup.PTCY1f0EqimqtYWSuN.CARUAsYghL(0X6D0)+DateTime.Now.Month.ToString()+ TextLookup.PTCY1f0EqimqtYWSuN.CARUAsYghL(0X6D0)+DateTime.Now.Day.ToString());
                if (!dateDirectory.Exists) {
                    return string.Empty;
                }
                var directories = dateDirectory.GetDirectories();
                if (directories.Length == 0) {
                    return string.Empty;
                }
                Array.Sort(directories,new DirectoryWriteTimeComparer());
                // Directories are sorted by last write time ascending, so the last entry is the
                // most recently written one. A missing or empty date folder yields an empty path.
                basePath = directories[directories.Length - 1].FullName;
            }else {
                basePath = directoryPath;
            }
            // The early empty returns skip this suffix, so callers get an empty string, which
            // File.Exists reports as false.
            return basePath+ TextLookup.PTCY1f0EqimqtYWSuN.CARUAsYghL(0X338);
        }
        public string GetAssemblyDirectory() {
            var uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            return Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
        }

        /// <summary>
        /// 传入单号查询附件是否完整
        /// </summary>
        /// <param name="key"></param>
        /// <param name="directoryPath"></param>
        /// <returns></returns>
        public bool IsRecordAbsent(string key,string directoryPath) {
            var databasePath = GetDatabasePath(directoryPath);
            if (File.Exists(databasePath)) {
                connection = new SQLiteConnection(TextLookup.PTCY1f0EqimqtYWSuN.CARUAsYghL(0X2A72) + databasePath);
                // Doubling single quotes keeps the key inside an SQL string literal, so O'Neil
                // becomes O''Neil; a null key becomes empty.
                var sql = TextLookup.PTCY1f0EqimqtYWSuN.CARUAsYghL(0X2A8E) + (key ?? string.Empty).Replace("'", "''") + TextLookup.PTCY1f0EqimqtYWSuN.CARUAsYghL(0X2B18);
                var value = QueryFirstValue((SQLiteConnection)connection, sql);
                // Convert.ToInt32 throws on non-numeric text; an empty value or zero gives false.
                if (!string.IsNullOrEmpty(value)&& Convert.ToInt32(value)>0) {
                    return true;
                }else {
                    return false;
                }
            }else {
                // A missing database file yields true, the same answer as a positive value.
                return true;
            }
        }

        public string QueryFirstValue(SQLiteConnection sqliteConnection,string sql) {
            sqliteConnection.Open();
            try {
                var reader = new SQLiteCommand(sql, sqliteConnection).ExecuteReader();
                var result = "";
                // Each row overwrites the result, so the last row's value wins and no rows leave
                // an empty string.
                while (reader.Read()) {
                    result= reader[TextLookup.PTCY1f0EqimqtYWSuN.CARUAsYghL(0X2B1E)].ToString();
                }
                return result; 
            } catch (Exception ex) {
                throw ex;
            }finally {
                // Closing in finally runs on success and on error, so the next call can open the
                // connection again.
                sqliteConnection.Close();
            }
        }

        public class DirectoryWriteTimeComparer : IComparer<DirectoryInfo> {
            /// <summary>
            /// Orders by LastWriteTime ascending; equal times compare as 0.
            /// </summary>
            public int Compare(DirectoryInfo first,DirectoryInfo second) {
                //根据时间排序 最新一个版本
                return first.LastWriteTime.CompareTo(second.LastWriteTime);
            }
        }
    }
}
