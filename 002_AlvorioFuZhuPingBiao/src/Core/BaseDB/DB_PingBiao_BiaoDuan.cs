/*
 * Reads and writes named extension values for a record keyed by BiaoDuanGuid. Each value is a
 * tbl_ExtValue row matched by ParentGuid and keyName, with the value held in Val1. Every method
 * builds its SQL by string concatenation, passing each value through EscapeSql, and runs it on the
 * one DBOperateBase created in the constructor.
 */
using System;
using Alvorio.FuZhu.PingBiao.Core.DB;
using Alvorio.FuZhu.PingBiao.Core.DB.DBHelper;

namespace Alvorio.FuZhu.PingBiao.Core.BaseDB
{
    /// <summary>
    /// 标段表
    /// </summary>
    public class DB_PingBiao_BiaoDuan
    {
        /// <summary>
        /// 数据操作对象
        /// </summary>
        DBOperateBase dbHelper = null;

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public DB_PingBiao_BiaoDuan()
        {
            dbHelper = new DBOperateBase();
        }
        #endregion

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubling each single quote keeps the value inside its quoted SQL literal, so O'Neil
            // becomes O''Neil. A null stays null and concatenates as an empty string.
            return value == null ? null : value.Replace("'", "''");
        }

        #region 获取扩展属性<FUNCTION GUID="a6643fab-1fd0-4b1f-90ed-6aec5235659a" NAME="GetBiaoDuanExtValue">
        public string GetBiaoDuanExtValue(String BiaoDuanGuid, String keyName)
        {

            // With an empty default, a missing key reads back as "".
            String str = GetBiaoDuanExtValue(BiaoDuanGuid, keyName, "");
            return str;
        }
        #endregion
        #region 获取扩展属性<FUNCTION GUID="225d3a67-b979-44e6-8ed6-61ea32e469c7" NAME="GetBiaoDuanExtValue">
        public string GetBiaoDuanExtValue(String BiaoDuanGuid, String keyName, String DefaultValue)
        {

            string sql = "SELECT Val1 FROM tbl_ExtValue WHERE ParentGuid='" + EscapeSql(BiaoDuanGuid) + "' and keyName='" + EscapeSql(keyName) + "'";


            string Val1 = dbHelper.ExecuteToString(sql);
            // A null or empty result, including a key stored with an empty Val1, returns
            // DefaultValue, so callers cannot tell these cases apart.
            if (string.IsNullOrEmpty(Val1))
            {
                return DefaultValue;
            }
            return Val1;
        }
        #endregion
        #region 设置扩展属性值<FUNCTION GUID="aeda756a-78e8-43a9-9a84-0f3f1eac1792" NAME="SetBiaoDuanExtValue">

        public void SetBiaoDuanExtValue(String BiaoDuanGuid, String keyName, String value)
        {


            // Count-then-write acts as an upsert: if any rows match, the UPDATE rewrites Val1 on
            // all of them; otherwise one row is inserted.
            bool Exist_Key = dbHelper.ExecuteToInt("SELECT COUNT(1)  FROM tbl_ExtValue WHERE ParentGuid='" + EscapeSql(BiaoDuanGuid) + "' and keyName='" + EscapeSql(keyName) + "'") > 0 ? true : false;
            if (Exist_Key)
            {
                dbHelper.ExecuteNonQuery("UPDATE  tbl_ExtValue  SET Val1='" + EscapeSql(value) + "'  WHERE ParentGuid='" + EscapeSql(BiaoDuanGuid) + "' and keyName='" + EscapeSql(keyName) + "'");
            }
            else
            {
                // Each inserted row gets a fresh Guid as its own key.
                dbHelper.ExecuteNonQuery("insert into tbl_ExtValue (Guid, Val1,ParentGuid,keyName)" + "values('" + Guid.NewGuid().ToString() + "','" + EscapeSql(value) + "','" + EscapeSql(BiaoDuanGuid) + "','" + EscapeSql(keyName) + "')");
            }
        }
        #endregion
    }

}
