/*
 * Reads a streamed XML bill-of-quantities file into a new XmData tree, then fills in the values
 * that could only be computed once the whole tree existed. ReadDataFromXml_Infinite walks the
 * reader node by node and keeps a stack of DelayItem entries that mirrors element nesting.
 * Elements named in DData become data objects that are linked to their parent and closed through
 * SetDataEnd_Infinite, and text nodes are copied into the nearest data-bearing ancestor. Attribute
 * values come from MyGetAttribute, which can leave DwgcMark or SpecialMark expressions in place
 * for InitDelayData to resolve per Dwgc. The shared cursor fields (curDx, curDw, curQd, curDe,
 * curDic, headData) carry parse position between calls and are reset by the end handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;
using System.Threading;
using DataBaseInterFace;
using System.Data;
using DataBaseInterFace.Model;

namespace Alvorio.ImportMem
{
    public partial class Import: IXml2Memery,IInit
    {
        /// <summary>
        /// Runs when a configured element closes and adjusts the cursor fields for its category. A
        /// null config is ignored, and an explicit Lb overrides cfgdata.Lb.
        /// </summary>
        protected virtual void SetDataEnd(System.Xml.XmlReader rdr, ConfigData_Import cfgdata, string Lb = null)
        {
            #region 判断对象结束标识
            if (cfgdata == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(Lb))
            {
                // With no category passed, the config's own Lb is used, so the config must carry
                // one or the Contains call below fails.
                Lb = cfgdata.Lb;
            } 
            // A list such as "Csxm,MCZB" is split and each part is handled in order by a recursive
            // call, so both headData and curDe are cleared; empty entries from ",," are dropped.
            if (Lb.Contains(','))
            {
                foreach (var item in Lb.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    SetDataEnd(rdr, cfgdata, item);
                }
                return;
            }
            switch (Lb)
            {
                case "FbGc":
                    // Closing FbGc detaches the current curDx and sends curDw back to the
                    // project-level unit project xmData.xmdw.
                    curDx = null;
                    curDw = this.xmData.xmdw;
                    break;
                case "Dwgc":
                    // Closing a Dwgc element copies curDx into curDw.
                    this.curDw = curDx;
                    break;
                case "Csxm":
                case "Fbfx":
                case "Gcgg":
                case "Gfsj":
                    // These section categories own their header row, so headData is dropped before
                    // the next section starts.
                    headData = null;
                    break;
                case "MCZB":
                    curDe = null;
                    break;
                case "设备":
                    // Builds two summary strings on curQd from its Msbe and Msnh children. curQd
                    // must be set here. The keys are created empty first so that the appends below
                    // have something to extend.
                    if (!curQd.DicData.ContainsKey("设备"))
                    {
                        curQd.DicData.Add("设备", "");
                    }
                    string name = "";
                    string num = "";
                    string txt = "";
                    foreach (var item in curQd.OtherChildren.Where(p => p.DataType == EnumDataType.Msbe))
                    {
                        txt = "";
                        // If 功率 is missing, TryGetValue leaves txt null, and the later
                        // concatenations treat null as an empty string.
                        item.DicData.TryGetValue("功率", out txt);
                        num = "";
                        if (item.DicData.TryGetValue("数量", out num) && !string.IsNullOrEmpty(num))
                        {
                            if (!string.IsNullOrEmpty(txt))
                            {
                                txt += "×";
                            }
                            txt += num;
                        }
                        name = "";
                        if (item.DicData.TryGetValue("台套号", out name) && !string.IsNullOrEmpty(name))
                        {
                            if (!string.IsNullOrEmpty(txt))
                            {
                                txt += "　";
                            }
                            txt += name;
                        }
                        curQd.DicData["设备"] = curQd.DicData["设备"] + txt + "；";
                    }
                    if (!curQd.DicData.ContainsKey("绿化"))
                    {
                        curQd.DicData.Add("绿化", "");
                    }
                    // Builds the same segment format from the Msnh children into the 绿化 entry.
                    foreach (var item in curQd.OtherChildren.Where(p => p.DataType ==  EnumDataType.Msnh))
                    {
                        string txt2 = "";
                        item.DicData.TryGetValue("功率", out txt2);
                        num = "";
                        if (item.DicData.TryGetValue("数量", out num) && !string.IsNullOrEmpty(num))
                        {
                            if (!string.IsNullOrEmpty(txt2))
                            {
                                txt2 += "×";
                            }
                            txt2 += num;
                        }
                        name = "";
                        if (item.DicData.TryGetValue("台套号", out name) && !string.IsNullOrEmpty(name))
                        {
                            if (!string.IsNullOrEmpty(txt2))
                            {
                                txt2 += "　";
                            }
                            txt2 += name;
                        }
                        curQd.DicData["绿化"] = curQd.DicData["绿化"] + txt2 + "；";
                    }
                    break;
                default:
                    break;
            }
            #endregion

        }

        /// <summary>
        /// 处理需要延迟初始化的数据
        /// </summary>
        /// <param name="xm"></param>
        protected virtual void InitDelayData(XmData xm)
        {
            // Stays true unless a DataOperate call reports false, in which case a warning is
            // logged after the loop.
            bool result = true;
            //3.11 需要在数据伪清空之前计算，否则清空数据后数据就没了
            for (int i = xm.gGcList.Count - 1; i >= 0; i--)
            {
                // Spilling to disk only happens when the file was flagged isByDwgc and isJjmc is
                // set.
                if (xm.isByDwgc && isJjmc)
                {
                    result = DataBaseInterFace.Model.DataOperate.InitialDwgc(xm.gGcList[i]);
                }
                InitDelayData(xm.gGcList[i]);
                //数据量大时候对文件进行落盘，并伪清空数据
                if (xm.isByDwgc && isJjmc)
                {
                    // Writes the computed unit project out through InitialByte and then clears its
                    // in-memory data with DeleteData. The && keeps a false already returned by
                    // InitialDwgc.
                    result = DataBaseInterFace.Model.DataOperate.InitialByte(xm.gGcList[i]) && result;
                    DataBaseInterFace.Model.DataOperate.DeleteData(xm.gGcList[i]);
                }
            }
            // 数据计算语句判断
            if(!result)
            {
                _log.WriteLog("当前数据存在部分语句在计算时存在问题，请重新计算。");
            }
        }

        /// <summary>
        /// 处理需要延迟初始化的数据
        /// </summary>
        /// <param name="gc"></param>
        protected virtual void InitDelayData(Dwgc gc)
        {
            #region 合价计算公式计算
            // Values of the form SpecialMark+"当前合价,name[,arg]" are resolved against the unit
            // project, and SpecialMark+"name[,arg]" against the row itself. Example:
            // SpecialMark+"当前合价,X,Y" calls GetKeyString(gc,"X","Y").
            foreach (var item in gc.ListFbfx)
            {
                // The keys are snapshotted with ToList because assigning through the indexer while
                // enumerating Keys would invalidate the enumerator.
                foreach (var key in item.DicData.Keys.ToList())
                {
                    string val = item.DicData[key];
                    #region 特殊替换
                    if (val != null && val.StartsWithEx(SpecialMark))
                    {
                        val = val.Substring(SpecialMark.Length);
                        var vvs = val.Split(',');
                        if (vvs[0] == "当前合价")
                        {
                            item.DicData[key] = dataFun.GetKeyString(gc, vvs[1], vvs.Length == 3 ? vvs[2] : "");
                        }
                        else
                        {
                            item.DicData[key] = dataFun.GetKeyString(item, vvs[0], vvs.Length == 2 ? vvs[1] : "");
                        }
                    }
                    #endregion 特殊替换
                }
            }
            #endregion
            #region  设置单项合价
            // Adds one ListDwhz row per entry of every 汇总值 config whose Lb is "QDQDhz" (the double
            // negation means equality). The entry key becomes 名称 and its expression becomes 表达式,
            // and CalcByDwgc then evaluates any DwgcMark expressions in the row. This runs once
            // per unit project, so each project gets its own rows.
            foreach (ConfigData_Import item in DData.Values)
            {
                string strName = item.ElementName;
                if (strName == "汇总值" && !(item.Lb != "QDQDhz"))
                {
                    foreach (var item2 in item.DicEleName)
                    {
                        QingBiaoData qd = new QingBiaoData();
                        qd.str2decimal = dataFun.Str2Decimal;

                        qd.DicData["名称"] = item2.Key;
                        qd.DicData["表达式"] = item2.Value;
                        CalcByDwgc(gc, qd.DicData);
                        gc.ListDwhz.Add(qd);
                    }
                }
            }
            #endregion
            #region 合价取费
            // Fee-summary rows, including those just added, resolve SpecialMark+"name[,arg]" only
            // against the unit project.
            foreach (var item in gc.ListDwhz)
            {
                foreach (var key in item.DicData.Keys.ToList())
                {
                    string val = item.DicData[key];
                    #region 特殊替换
                    if (val != null && val.StartsWithEx(SpecialMark))
                    {
                        val = val.Substring(SpecialMark.Length);
                        var vvs = val.Split(new char[] { ',' });
                        item.DicData[key] = dataFun.GetKeyString(gc, vvs[0], vvs.Length == 2 ? vvs[1] : "");
                    }
                    #endregion 特殊替换
                }
            }
            #endregion
            #region 单位工程赋值
            // A DwgcMark value holds ';'-separated expressions "a,b,c,field[,Single]". The first
            // three parts select rows through GetDataList_ListName, and the fourth part names the
            // field. With Single, the first row's field is copied as text; otherwise the field is
            // summed over the rows.
            foreach (string k in gc.DicData.Keys.ToList())
            {
                string v = gc.DicData[k];
                if (v != null && v.StartsWithEx(DwgcMark))
                {
                    v = v.Substring(DwgcMark.Length);
                    // The field is blanked first, so an expression that matches no rows leaves ""
                    // behind.
                    gc.DicData[k] = "";
                    string[] exps = v.Split(new char[] { ';' });
                    // res is shared by all ';' parts, so each summed part writes the running
                    // total. Example: with parts summing 10 and 5, the field ends as "15".
                    decimal res = 0;
                    foreach (var strexp in exps)
                    {
                        var parmList = strexp.Split(new char[] { ',' });
                        var datalist = dataFun.GetDataList_ListName(gc, parmList[0], parmList[1], parmList[2]);
                        if (datalist.Count > 0)
                        {
                            if (parmList.Length == 5 && parmList[4] == "Single")
                            {
                                gc.DicData[k] = datalist[0].DicData[parmList[3]];
                            }
                            else
                            {
                                foreach (var item2 in datalist)
                                {
                                    decimal s = dataFun.Str2Decimal(item2.DicData[parmList[3]]);
                                    res += s;
                                }
                                gc.DicData[k] = res.ToString();
                            }
                        }
                        else
                        {
                            // A missing total is logged only when the unit project has fee rows.
                            if (gc.ListDwhz.Count > 0)
                            {
                                _log.WriteLog("存在取费表的取费函数计算结果查找不到合计数据。" + v);
                            }
                        }
                    }
                }
                // v here has already lost any DwgcMark prefix. A SpecialMark value "name[,arg]" is
                // resolved against the unit project.
                if (v != null && v.StartsWithEx(SpecialMark))
                {
                    v = v.Substring(SpecialMark.Length);
                    var vv = v.Split(new char[] { ',' });
                    gc.DicData[k] = dataFun.GetKeyString(gc, vv[0], vv.Length == 2 ? vv[1] : "");
                }
            }
            #endregion
            #region 措施项目特殊符号替换
            // Measure items use the same two SpecialMark forms as ListFbfx above.
            foreach (var item in gc.ListCsxm)
            {
                foreach (var key in item.DicData.Keys.ToList())
                {
                    string val = item.DicData[key];
                    #region 特殊替换
                    if (val != null && val.StartsWithEx(SpecialMark))
                    {
                        val = val.Substring(SpecialMark.Length);
                        var vvs = val.Split(',');
                        if (vvs[0] == "当前合价")
                        {
                            item.DicData[key] = dataFun.GetKeyString(gc, vvs[1], vvs.Length == 3 ? vvs[2] : "");
                        }
                        else
                        {
                            item.DicData[key] = dataFun.GetKeyString(item, vvs[0], vvs.Length == 2 ? vvs[1] : "");
                        }
                    }
                    #endregion 特殊替换
                }
            }
            #endregion
            #region 规费数据特殊符号替换
            // Fee data rows use only the unit-project form "name[,arg]".
            foreach (var item in gc.ListGfsj)
            {
                foreach (var key in item.DicData.Keys.ToList())
                {
                    string val = item.DicData[key];
                    #region 特殊替换
                    if (val != null && val.StartsWithEx(SpecialMark))
                    {
                        val = val.Substring(SpecialMark.Length);
                        var vvs = val.Split(new char[] { ',' });
                        item.DicData[key] = dataFun.GetKeyString(gc, vvs[0], vvs.Length == 2 ? vvs[1] : "");
                    }
                    #endregion 特殊替换
                }
            }
            #endregion


        }

        /// <summary>
        /// Replaces each DwgcMark value in m with the decimal sum of GetDwgcSum over its
        /// ';'-separated expressions and leaves other values unchanged. Example: "A;B" with sums
        /// 100 and 20.5 becomes "120.5".
        /// </summary>
        void CalcByDwgc(Dwgc f, Dictionary<string, string> m)
        {
            foreach (string k in m.Keys.ToList())
            {
                string v = m[k];
                if (v != null && v.StartsWithEx(DwgcMark))
                {
                    v = v.Substring(DwgcMark.Length);
                    m[k] = "";
                    string[] exps = v.Split(new char[] { ';' });
                    decimal res = 0;
                    foreach (var strexp in exps)
                    {
                        res += dataFun.GetDwgcSum(f, strexp, null, null);
                    }
                    m[k] = res.ToString();
                }
            }
        }

        /// <summary>
        /// 添加数据到汇总或清单项目项
        /// </summary>
        /// <param name="rdr"></param>
        /// <param name="cfgdata"></param>
        /// <param name="lst"></param>
        protected QingBiaoData AddToList(System.Xml.XmlReader rdr, ConfigData_Import cfgdata, List<QingBiaoData> lst)
        {
            // Reads the element, appends it to lst, and exposes its dictionary through curDic so
            // the caller can attach it to the stack item.
            QingBiaoData d = ReadData(rdr, cfgdata);
            lst.Add(d);
            curDic = d.DicData;
            return d;
        }

        /// <summary>
        /// Level records the reader depth. Config keys starting with "_" are skipped, and a key
        /// already present is logged with the element name and keeps its first value. curMemdata is
        /// left pointing at the new object.
        /// </summary>
        protected QingBiaoData ReadData(System.Xml.XmlReader rdr, ConfigData_Import cfgdata)
        {
            QingBiaoData d = new QingBiaoData();
            d.str2decimal = new Func<string, decimal>(dataFun.Str2Decimal);
            d.Level = rdr.Depth;
            foreach (var item in cfgdata.DicEleName)
            {
                if (item.Key.StartsWithEx("_"))
                {
                    continue;
                }
                if (d.DicData.ContainsKey(item.Key))
                {
                    _log.WriteLog("数据键值重复错误：" + rdr.Name);
                    continue;
                }
                d.DicData.Add(item.Key, MyGetAttribute(rdr, item.Value));
            }
            curMemdata = d;
            return d;
        }

        /// <summary>
        /// The configured key is a small expression, and the order of the checks matters. Marker
        /// values are returned verbatim for InitDelayData, and "!x" yields the literal x. In a '+'
        /// chain, "in0" parts are literals and other parts are attribute names. "name%" divides the
        /// attribute by 100, and "name||d" or "name|d" supplies a default.
        /// </summary>
        protected string MyGetAttribute(System.Xml.XmlReader rdr, string key)
        {
            if (key.StartsWithEx(DwgcMark) || key.StartsWithEx(SpecialMark))
            {
                return key;
            }
            if (key.StartsWithEx("!"))
            {
                return key.Substring(1, key.Length - 1);
            }
            if (key.Contains("+"))
            {
                //表达式运算 组成字符串
                string result = string.Empty;
                // Example: "code+in0-+name" with code="A" and name="B" gives "A-B"; a missing
                // attribute adds nothing.
                foreach (var item in key.Split(new char[] { '+' }))
                {
                    if (item.StartsWithEx("in0"))
                    {
                        result += item.Substring(3, item.Length - 3);
                    }
                    else
                    {
                        result += rdr.GetAttribute(item.Trim());
                    }
                }
                return result;
            }
            if (key.Contains('%'))
            {
                //表达式运算 数字比例
                //这个标识只有%
                string[] parmList = key.Split(new char[] { '%' });
                // Example: an attribute of "15" gives "0.15". Convert.ToDecimal turns a missing
                // attribute into 0 and throws on non-numeric text.
                decimal bl = Convert.ToDecimal(rdr.GetAttribute(parmList[0].Trim())) / 100;
                return bl.ToString();
            }
            else
            {
                string nullReturn = "";

                // With "||", the default is used only when the attribute is absent; an empty
                // attribute is returned as it is.
                if (key.Contains("||"))
                {
                    var nullIndex = key.IndexOf("||");
                    nullReturn = key.Substring(nullIndex + 2, key.Length - nullIndex - 2);
                    key = key.Substring(0, nullIndex);
                }
                // With a single "|", an empty or whitespace-only attribute also falls back to the
                // default.
                if (key.Contains("|"))
                {
                    var nullIndex = key.IndexOf("|");
                    nullReturn = key.Substring(nullIndex + 2, key.Length - nullIndex - 2);
                    key = key.Substring(0, nullIndex);
                    string str = rdr.GetAttribute(key);
                    return string.IsNullOrWhiteSpace(str) ? nullReturn : str;
                }
                return rdr.GetAttribute(key) ?? nullReturn;
            }
        }

        /// <summary>
        /// Resets all cursor fields and the node stack so that a previous parse leaves no state
        /// behind, then builds a fresh XmData.
        /// </summary>
        public virtual XmData ReadDataFromXml_Infinite(System.IO.Stream fstream)
        {
            _log.MethodLog(new string[] { "开始解析*xdl文件" });
            int statcoount = 0;
            curDx = null;
            curDw = null;
            curQd = null;
            curDe = null;
            curCs = null;
            this.znodes.Clear();
            xmData = new XmData();
            xmData.str2decimal = new Func<string, decimal>(dataFun.Str2Decimal);
            ///大文件标记下是否启用强制按单位工程解析的开关
            if (!string.IsNullOrEmpty(splitFileSize))
            {
                // splitFileSize is a size in megabytes. Example: "200" with a 350 MB stream makes
                // 350 > 200, so isByDwgc is set. The stream must report Length, and a non-numeric
                // setting throws here, outside the try.
                int dobydwgc_size = int.Parse(splitFileSize);
                if ((decimal)fstream.Length / 1024 / 1024 > dobydwgc_size)
                {
                    xmData.isByDwgc = true;
                    _log.WriteLog("按单位工程进行解析。");
                }
            }
            // Any exception while parsing is logged and turns the whole result into null.
            try
            {
                //有一个判断的线程已经进入，当目前线程多于一个的时候且有判断进入。开启多线程同时进入此方法时需要进行排队
                // Waits for one of the MaxThread_Mem parse slots shared by every Import instance.
                TakeParseSlot();
                string str2 = "并行线程数:" + Thread_mem;
                _log.WriteLog(str2);
                Console.WriteLine(str2);
                using (System.Xml.XmlTextReader reader = new XmlTextReader(fstream))
                {
                    // With no resolver set, external DTDs and entities are not fetched.
                    reader.XmlResolver = null;
                    string current_Node = "";
                    while (reader.Read())
                    {
                        #region 读取数据
                        // Yields on every node and sleeps briefly every 100 counted events so that
                        // parallel parses share the CPU.
                        Thread.Yield();
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            current_Node = reader.Name;
                            // Every element gets a DelayItem, configured or not, so that the stack
                            // depth always mirrors the XML nesting.
                            DelayItem item = new DelayItem(current_Node);
                            if (DData.ContainsKey(current_Node))
                            {
                                // Linking happens before this element is pushed, so the parent
                                // found is the enclosing item. curDic is moved into the item and
                                // cleared.
                                IDicData dic = SetAttrToData_Infinite(reader, DData[current_Node], null);
                                item.ConfigItem = DData[current_Node];
                                item.Data = dic;
                                LinkToParent(znodes, item);
                                statcoount++;
                                item.DataDictionary = curDic;
                                curDic = null;//属性已复制至数据对象，可以释放掉
                                // A self-closing element produces no EndElement, so its end
                                // handling has to run here.
                                if (reader.IsEmptyElement)
                                {
                                    SetDataEnd_Infinite(reader, DData[current_Node]);
                                }
                            }
                            if (!reader.IsEmptyElement)
                            {
                                //放入栈遇到结束在进行判断结束操作
                                znodes.Push(item);
                                // A Zszb item is popped right away and never becomes a parent. Its
                                // later EndElement does not match the top of the stack and leaves
                                // the stack alone.
                                if (item.Data is QingBiaoData && (item.Data as QingBiaoData).DataType == EnumDataType.Zszb)
                                {
                                    //3.11修复汇总数据节点没有结束判断的bug
                                    znodes.Pop();
                                }
                            }
                        }
                        else if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            current_Node = reader.Name;
                            // Only a matching tag is popped. Peek on an empty stack throws, which
                            // ends the parse through the catch.
                            if (current_Node == znodes.Peek().TagName)
                            {
                                znodes.Pop();
                            }
                            if (DData.ContainsKey(current_Node) && DData[current_Node].Lb == "Dwgc")
                            {
                                // When isByDwgc is set, the unit project that just closed (the
                                // last one other than xmdw) is written out and cleared before its
                                // end handler runs.
                                Dwgc dw = xmData.gGcList.LastOrDefault(p => p != xmData.xmdw);
                                //量大的时候，一个语句一个语句的进行计算，压入文件，提前清除，减少数据内存压力
                                if(xmData.isByDwgc)
                                {
                                    DataBaseInterFace.Model.DataOperate.InitialByte(dw);
                                    DataBaseInterFace.Model.DataOperate.DeleteData(dw);
                                }
                            }
                            //正确遇到节点结束
                            if (DData.ContainsKey(current_Node))
                            {
                                SetDataEnd_Infinite(reader, DData[current_Node]);
                                statcoount++;
                                // statcoount counts both configured opens and closes, but the
                                // pause is checked only on closes.
                                if (statcoount % 100 == 0)
                                {
                                    Thread.Sleep(1);
                                }
                            }
                        }
                        else if (reader.NodeType == XmlNodeType.Text)
                        {
                            //3.11修正文本赋值问题，节点赋值需要对应上级节点的的1级上级节点，且把需要赋值的Element都赋值
                            string tagname = znodes.Peek().TagName;
                            // Text is stored under the first config key of the data-bearing item
                            // whose mapped tag equals the enclosing element's name. It overwrites
                            // an existing value or adds a new entry.
                            DelayItem curDyItem = GetParentNodeData();
                            if (curDyItem != null)
                            {
                                foreach (var item in DData[curDyItem.TagName].DicEleName)
                                {
                                    if (item.Value == tagname)
                                    {
                                        //3.11优化 支持多个节点赋值
                                        if (curDyItem.DataDictionary.ContainsKey(item.Key))
                                        {
                                            curDyItem.DataDictionary[item.Key] = reader.Value;
                                            break;
                                        }
                                        curDyItem.DataDictionary.Add(item.Key, reader.Value);
                                        break;
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // Partial data is discarded, and the caller gets null.
                _log.WriteLog("解析文件时出错未找到事件，出错信息为：" + ex.Message);
                return null;
            }
            finally
            {
                // Runs on success and on failure alike, so the shared thread counter drops even
                // when parsing throws.
                Interlocked.Decrement(ref Thread_mem);
                _log.WriteLog("解析内存计算完毕，当前没有管理的并行线程数:" + Thread_mem);
                Console.WriteLine("解析内存计算完毕，当前没有管理的并行线程数:" + Thread_mem);
            }
            Thread.Yield();
            // Unless FpPkCxCE2V is "true", deferred values are resolved after the parse slot is
            // released; otherwise the data is returned with the marker strings still in place.
            if (FpPkCxCE2V != "true")
            {
                InitDelayData(xmData);
            }
            return xmData;
        }

        /// <summary>
        /// Stack.ToArray lists the top first, so this returns the innermost entry whose Data is a
        /// DelayItem, or null.
        /// </summary>
        private DelayItem GETSTACKITEM(Stack<DelayItem> st)
        {
            return st.ToArray().FirstOrDefault(p => p.Data is DelayItem);

        }
        private Dwgc GetParentItem(Stack<DelayItem> st)
        {
            // Returns the innermost enclosing unit project, searching from the top of the stack.
            DelayItem item = st.ToArray().FirstOrDefault(p => p.Data is Dwgc);
            if (item == null)
            {
                return null;
            }

            return item.Data as Dwgc;
        }

        /// <summary>
        /// 栈中最近一个带数据对象的节点（父节点），没有则为 null
        /// </summary>
        private DelayItem FindParentNode(Stack<DelayItem> st)
        {
            // Returns null on an empty stack or when no entry carries data.
            return st.ToArray().FirstOrDefault(p => p.Data != null);
        }

        /// <summary>
        /// 按配置的对应表"值:类别,值:类别"取跳转值对应的类别；没有对应项时返回跳转值本身
        /// </summary>
        private string ResolveLb(string redirectValue, string map)
        {
            // Example: map "1:Fbfx;2:Csxm" with "2" gives "Csxm", and "3" gives "3". Pairs without
            // exactly one ':' are ignored, and the first match wins.
            foreach (var pair in map.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var kv = pair.Split(':');
                if (kv.Length == 2 && kv[0] == redirectValue)
                {
                    return kv[1];
                }
            }
            return redirectValue;
        }

        /// <summary>
        /// 当前单位工程中最后一个证书（Zszb）数据，没有则为 null
        /// </summary>
        private QingBiaoData GetCurrentZsxx()
        {
            // With no current unit project there is no certificate row to search.
            if (curDw == null)
            {
                return null;
            }
            return curDw.ListQtxmEx.LastOrDefault(p => p.DataType == EnumDataType.Zszb);
        }
    }
}
