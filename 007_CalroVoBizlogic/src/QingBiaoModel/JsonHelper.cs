/**
 * JSON 转换工具类
 **/
using System;
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CalroVo.Bizlogic.QingBiaoModel
{
    public class JsonHelper
    {
        //Json -> Datarow
        public static DataRow JsonToDataRow(string JsonStr)
        {
            try
            {

                // The input must be a single JSON object; each top-level property becomes one
                // entry, and nested objects or arrays arrive as Newtonsoft token values rather
                // than plain values.
                Dictionary<String, Object> dictionary = JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonStr);
                //创建DataTable
                DataTable dataTable = new DataTable();

                //创建DataRow
                DataRow dataRow = dataTable.NewRow();

                // Each column is added with the default string type, so every value is stored in
                // string form, e.g. {"a":1} gives column a holding "1".
                foreach (var item in dictionary)
                 {
                    //填充列
                    if (!dataTable.Columns.Contains(item.Key))
                    {
                        dataTable.Columns.Add(item.Key.ToString());
                        dataRow[item.Key] = item.Value;
                    }
                        
                    else
                    {
                        dataRow[item.Key] = item.Value;
                    }
                    
                }
                //添加行
                dataTable.Rows.Add(dataRow);
                // Adding the row attaches it to the new table, so callers can read the column
                // names through the returned row's Table property.
                return dataTable.Rows[0];//这里动态创建一个DataTable类型的数据格式，再存入DataRow    
            }
            catch (Exception E)
            {
                // Any parse or conversion failure goes to the caller, and no partial row is
                // returned.
                throw E;
            }
        }

        /// <summary>
        /// json -> list 
        /// </summary>
        /// <param name="jsonStr"></param>
        /// <returns></returns>
        public static List<string> JsonToGroup(string jsonStr)
        {
            try
            {
                // The input must be a top-level JSON array; a top-level object makes this cast
                // throw InvalidCastException.
                JArray jarray = (JArray)JsonConvert.DeserializeObject(jsonStr);
                // Each element is converted to a string, e.g. [1,"x"] gives "1" and "x".
                List<string> list = jarray.ToObject<List<string>>();
                return list;
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }
    }
}
