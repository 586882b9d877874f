/*
 * Converts a flat JSON object into the single row of a new DataTable, with one string column per
 * top-level key. Callers can then read request fields by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Newtonsoft.Json;

namespace Alvorio.FuZhu.PingBiao.Core.Json
{
    public class JsonHelper
    {
        /// <summary>
        /// 读取指定JsonStr内容，转换成为一个DataRow
        /// </summary>
        /// <param name="JsonStr">通过Json返回的一个具体对象内容</param>
        /// <returns>返回给定Json对应的DataRow</returns>
        public static DataRow JsonToDataRow(string JsonStr)
        {
            try
            {
                Dictionary<string, object> DictJsonStr = JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonStr);
                DataTable Tables = new DataTable();
                DataRow Rows = Tables.NewRow();
                foreach (KeyValuePair<string, object> JsonName in DictJsonStr)
                {
                    // Column names match without regard to case, so keys such as "id" and "ID"
                    // share one column and the later value wins.
                    if (Tables.Columns.Contains(JsonName.Key.ToString()))
                    {
                        Rows[JsonName.Key.ToString()] = JsonName.Value;
                        continue;
                    }
                    Tables.Columns.Add(JsonName.Key.ToString());
                    Rows[JsonName.Key.ToString()] = JsonName.Value;

                }
                Tables.Rows.Add(Rows);
                // The returned row stays attached to its table, which lets callers check
                // Data.Table.Columns for optional keys.
                return Tables.Rows[0];
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
