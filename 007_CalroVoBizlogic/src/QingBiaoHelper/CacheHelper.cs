/*
 * Turns a node's stored value into a display key, and saves or restores the QingBiaoInfo list as
 * indented JSON in Cache/QingBiaoCache.txt under the application base directory. WriteValue
 * replaces that file and ReadValue loads it into GlobalQingBiao.gInfo.listQingBiaoInfo, so a write
 * must come before a restore can return data. Both methods log success or failure instead of
 * throwing.
 */
using CalroVo.ZTBIntelligentEvaluation.Common;
using Newtonsoft.Json;
using CalroVo.Bizlogic.QingBiaoEntity;
using CalroVo.Bizlogic.QingBiaoModel;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Windows;

namespace CalroVo.Bizlogic.QingBiaoHelper
{
    /// <summary>
    /// 校验点枚举类
    /// </summary>
    public partial class ABCheckPointEnum
    {
        public static string InitNodeValue(Nodes node)
        {
            string retStr = "";
            try
            {
                // When nodevalue parses as NodeValues, its keyname is returned, or "" if keyname
                // is null or empty; any exception, such as from a non-JSON string, falls back to
                // returning the raw nodevalue.
                NodeValues nodeValue = JsonConvert.DeserializeObject<NodeValues>(node.nodevalue);
                retStr = string.IsNullOrEmpty(nodeValue.keyname) ? "" : nodeValue.keyname;
            }
            catch
            {
                retStr = node.nodevalue;
            }
            return retStr;
        }
    }

    /// <summary>
    /// 缓存工具类
    /// </summary>
    public class CacheHelper
    {
        /// <summary>
        /// 写数据
        /// </summary>
        public static void WriteValue(List<QingBiaoInfo> listQBInfo)
        {
            try
            {
                // The write path and the read path in ReadValue build the same file name and must
                // stay in step.
                string jsonString = JsonConvert.SerializeObject(listQBInfo, Formatting.Indented);
                //写Json.
                string fileName = AppDomain.CurrentDomain.BaseDirectory + @"Cache/QingBiaoCache.txt";
                if (File.Exists(fileName)) 
                {
                    File.Delete(fileName);
                }

                File.WriteAllText(fileName, jsonString);
                Log.Write2LogFiles("写缓存成功！");
            }
            catch(Exception e)
            {
                Log.Write2LogFiles("写缓存失败！原因："+e.Message+Environment.NewLine + e.StackTrace);
            }
        }
        /// <summary>
        /// 读数据
        /// </summary>
        public static void ReadValue() 
        {
            string path = AppDomain.CurrentDomain.BaseDirectory + @"Cache/QingBiaoCache.txt";
            // A missing file leaves the global list unchanged.
            if (!File.Exists(path))
            {
                Log.Write2LogFiles("文件路劲不存在！");
                return;
            }
            try
            {
                // A read or parse failure is caught before the global list is assigned, so the
                // list keeps its earlier contents.
                string cache = File.ReadAllText(path);
                //Json转换对象
                List<QingBiaoInfo> listQBInfo = JsonConvert.DeserializeObject<List<QingBiaoInfo>>(cache);
                GlobalQingBiao.gInfo.listQingBiaoInfo = new List<QingBiaoInfo>();
                GlobalQingBiao.gInfo.listQingBiaoInfo = listQBInfo;
                Log.Write2LogFiles("读取缓存成功！");
            }
            catch(Exception e)
            {
                Log.Write2LogFiles("读取缓存失败！原因："+e.Message+Environment.NewLine + e.StackTrace);
            }
        }
    }
}
