using Alvorio.KF11b.Bizlogic.Util;
using Newtonsoft.Json;
using CalroVo.Bizlogic.QingBiaoEntity;
using CalroVo.Bizlogic.QingBiaoModel;
using CalroVo.Bizlogic.SharpZipLibHelper;
using CalroVo.Common;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Windows;
using static CalroVo.Common.EnumList;

namespace CalroVo.Bizlogic.QingBiaoHelper
{
    /// <summary>
    /// 校验点枚举类
    /// </summary>
    public partial class ABCheckPointEnum
    {
        /// <summary>
        /// Expected size name for each point size. Several sizes, 12, 13.5 and 15 pt, all map to
        /// the same name, so lookups are by exact key string such as "12磅"; a size not listed gives
        /// no entry.
        /// </summary>
        public static Dictionary<string,string> FontSizeDic = new Dictionary<string,string>() {
        {"13.5磅","小四"},
        {"12磅","小四"},
        {"14磅","四号"},
        {"16磅","三号"},
        {"22磅","二号"},
        {"15磅","小四"}

        };

        /// <summary>
        /// Has no "15磅" key, unlike the size, alignment and level tables, so a 15 pt lookup with
        /// the indexer throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<string,string> FontNameDic = new Dictionary<string, string>() {
        {"13.5磅","宋体"},
        {"12磅","宋体"},
        {"14磅","仿宋"},
        {"16磅","黑体"},
        {"22磅","黑体"}
        };

        public static Dictionary<string,string> AlignmentsDic = new Dictionary<string,string>() {
        {"13.5磅","b两端对齐"},
        {"12磅","b两端对齐"},
        {"14磅","b两端对齐"},
        {"16磅","b居中"},
        {"22磅","b居中"},
        {"15磅","b两端对齐"}
        };

        /// <summary>
        /// Only 12 and 13.5 pt have a page colour; callers must handle a missing key for other
        /// sizes.
        /// </summary>
        public static Dictionary<string,string> PageColorDic= new Dictionary<string, string>() {
        {"13.5磅","白色"},
        {"12磅","白色"},
        };

        /// <summary>
        /// Mixes point-size keys with style-name keys such as "Normal" and "TOC1" in one table.
        /// </summary>
        public static Dictionary<string,string> TitleLevelDic = new Dictionary<string, string>()
        {
        {"13.5磅","子节"},
        {"12磅","子节"},
        {"14磅","良好" },
        {"16磅","节"},
        {"22磅","章"},
        {"15磅","题结" },
        {"title22", "List 题节" },
        {"Normal","正文"},
        {"TOC1","TOC 1" }
        };

        /// <summary>
        /// Returns keyname when nodevalue parses as NodeValues JSON, "" when keyname is null or
        /// empty, and the raw nodevalue when parsing throws.
        /// </summary>
        public static string InitNodeValue(Nodes node)
        {
            string retStr = "";
            try
            {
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
                string jsonString = JsonConvert.SerializeObject(listQBInfo, Formatting.Indented);
                //写Json.
                string fileName = AppDomain.CurrentDomain.BaseDirectory + @"Cache/QingBiaoCache.txt";
                // The existing cache is deleted before writing, so the file is fully replaced on
                // each save.
                if (File.Exists(fileName)) 
                {
                    File.Delete(fileName);
                }

                File.WriteAllText(fileName, jsonString);
                // Failures are only logged and never rethrown, so callers cannot tell whether the
                // save worked.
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
            if (!File.Exists(path))
            {
                Log.Write2LogFiles("文件路劲不存在！");
                return;
            }
            try
            {
                string cache = File.ReadAllText(path);
                //Json转换对象
                List<QingBiaoInfo> listQBInfo = JsonConvert.DeserializeObject<List<QingBiaoInfo>>(cache);
                // On a parse failure the exception is caught before this line, so the global list
                // keeps its previous value.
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
