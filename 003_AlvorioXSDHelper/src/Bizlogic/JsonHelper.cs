/*
 * Turns one flat JSON object into a single DataRow by deserializing it with Json.NET into a
 * dictionary, then adding one string-typed column per key to a fresh DataTable and filling a row.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Alvorio.XSDHelper.Bizlogic
{
    /// <summary>
    /// Json帮助类
    /// 创建说明：创建Json帮助类，用于Json转DataRow
    /// </summary>
    public class JsonHelper
    {

        /// <summary>
        ///  Json转DataRow
        /// </summary>
        /// <param name="JsonStr">Json字符串</param>
        /// <returns>DataRow</returns>
        public static DataRow JsonToDataRow(string JsonStr)
        {
            try
            {
                Dictionary<string, object> rowDictionary = JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonStr);    /*反序列化---传入的json字符串--rowDictionary-解析*/

                var dataTable = new DataTable();
                var dataRow = dataTable.NewRow();

                foreach (var item in rowDictionary)
                {
                    // DataTable column names match case-insensitively, so keys "Name" and "name"
                    // share one column and the later value overwrites the earlier.
                    if (!dataTable.Columns.Contains(item.Key))
                    {
                        dataTable.Columns.Add(item.Key.ToString());
                    }
                    dataRow[item.Key] = item.Value;
                }
                dataTable.Rows.Add(dataRow);/*因为没有添加，datatable是没有表的结构和数据的*/
                // The table holds exactly one row, so index 0 is that row.
                return dataTable.Rows[0];   /*取出数组中的row,原来是传入的有几行，返回row，不能多也不能少*/
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }




    }
}
