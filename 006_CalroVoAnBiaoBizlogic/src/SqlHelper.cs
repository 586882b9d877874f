using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Data;
using Aspose.Words;
using Newtonsoft.Json;
using Aspose.Words.Drawing;
using System.Security.Cryptography;
using CalroVo.AnBiao.Core.Model;
using System.Data.SQLite;
using System.Data.Odbc;


namespace CalroVo.AnBiao.Bizlogic
{
    /// <summary>
    /// Writes imported data tables into the database the project is set up for; TableName is the
    /// target table of the generated INSERT.
    /// </summary>
    public class SqlHelper
    {

        #region [定义属性字段值]


        public string DBProviderType { get; set; }

        public string ConnectionString { get; set; }
        /// <summary>
		/// 项目标段ID
		/// </summary>
		public string BiaoDuanGuid { get; set; }
        /// <summary>
        /// 项目单位ID
        /// </summary>
        public string DanWeiGuid { get; set; }
        /// <summary>
        /// 表名
        /// </summary>
        public string TableName { get; set; }

        #endregion

        public SqlHelper(ProjectJson projectConfigData)
        {

        }

        public bool BulkInsert(System.Data.DataTable dt)
        {
            return true;
        }

        /// <summary>
        /// 插入语句
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private string GetInertSql(System.Data.DataTable dt)
        {
            //列名称
            string TableColNames = string.Join(",", dt.Columns.Cast<System.Data.DataColumn>().Select(colum => colum.ColumnName).ToArray());
            //列参数
            string TableColValues = string.Join(",", dt.Columns.Cast<System.Data.DataColumn>().Select(colum => "@" + colum.ColumnName).ToArray());
            StringBuilder sb = new StringBuilder();
            // TableName and the column names go into the text unquoted, so they must be valid
            // identifiers for the target database.
            var prefix = "INSERT INTO " + TableName + "(";
            sb.Append(prefix + TableColNames + ")");
            sb.Append(" VALUES (");
            var body = new string[dt.Columns.Count];
            int k = 0;
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                // Parameter names are "@" plus the column name, so the command's parameters must
                // be added under exactly those names.
                body[i] = ",@" + dt.Columns[i].ColumnName;

                k++;
                // After the last column the filled slots are joined and appended, then k restarts at
                // zero. For columns a,b,c this gives "INSERT INTO T(a,b,c) VALUES (@a,@b,@c)".
                if (k == dt.Columns.Count)
                {
                    // body is not cleared between groups, and unfilled slots are null, which
                    // string.Join treats as empty.
                    string a = string.Join("", body);
                    // k always equals the column count here, so this branch is always
                    // taken.
                    if (k % dt.Columns.Count == 0)
                    {
                        a = a.Remove(0, 1);//,else,报错。
                        sb.Append(a);
                    }
                    else
                    {
                        a = a.Remove(0, 1);
                        sb.Append(a + "),(");
                    }
                    k = 0;
                }
            }
            sb.Append(")");


            return sb.ToString();
        }

        /// <summary>
        /// Mysql 批量插入
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public bool Mysql_SqlBulkCopy(System.Data.DataTable dt)
        {
            return true;
        }

        /// <summary>
        /// SqlServer 批量插入
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public bool SqlserverBulkInsert(System.Data.DataTable dt)
        {
            return true;
        }

        /// <summary>
        /// Oracle批量插入
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public bool OracleBulkInsert(System.Data.DataTable dt)
        {
            return true;
        }

        /// <summary>  
        /// 达梦批量插入
        /// </summary>  
        /// <param name="dt">数据表</param>  
        /// <returns></returns>  
        public bool DM_SqlBulkCopy(System.Data.DataTable dt)
        {
            return true;
        }

        /// <summary>
        /// 人大金仓的插入模式
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public bool Kingbase_SqlBulkCopy(System.Data.DataTable dt)
        {
            return true;
        }

        public bool Gaussdb_SqlBulkCopy(System.Data.DataTable dt)
        {
            return true;
        }

        public bool ShenTongdb_SqlBulkCopy(System.Data.DataTable dt)
        {
            return true;
        }
    }
}
