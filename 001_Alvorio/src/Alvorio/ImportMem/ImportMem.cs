/*
 * Loads a mapping from config.xml with Initial, then streams project XML into one shared XmData
 * and, where configured, into unit-project sub-files as well. Initial must run first, because
 * DData and the switch fields it fills decide which elements are captured and how ReadDataFromXml
 * behaves. While the stream is read, each open element sits on the znodes stack. Its attribute
 * dictionary comes from SetAttrToData, and text found inside its child elements is copied into
 * that dictionary by matching tag names against the config attributes. A static counter, shared by
 * every instance, caps how many parses run at once. When hlXmmc is empty, the given path is
 * treated as a directory, and the files named by "dwwj" are parsed and merged into their parent
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DataBaseInterFace;
using DataBaseInterFace.Model;
using System.Threading;

namespace Alvorio.ImportMem
{
    public partial class Import : IXml2Memery, IInit
    {
        #region 变量
        #region xsd 文件名

        /// <summary>
        /// XSD names taken from the NodeList attributes in Initial and handed out by GetXsdName.
        /// </summary>
        private string jjMaterial;

        private string jjhetong;

        private string jjsingle;

        private string jjinterface;

        private string jjZht;

        private string jjcontract;

        private string zyclbxsd;

        private string dwdemat;

        private string jjzhengt;
        #endregion

        #region 配置项

        //按单位工程解析的文件大小(MB)
        private string splitFileSize;

        //初始模板 节点名
        private string isInitTemplateFl;

        //初始模板 节点名
        private string isInitDwgcTemplateFl;

        /// <summary>
        /// Set from NodeList attributes; GetAttribute yields null when an attribute is absent, and
        /// null is different from "" in the checks below.
        /// </summary>
        private string bhAndMc;

        private string csFl;

        private string gfFl;

        /// <summary>
        /// Only the exact value "" sends the stream overload to ReadDataFromXml_Infinite; a missing
        /// attribute (null) keeps the normal parser.
        /// </summary>
        private string isInfinite;

        /// <summary>
        /// An empty string switches to directory mode, where the main file is Path.Combine(path,
        /// hlBmxs); any other value, null included, treats the path as a single file.
        /// </summary>
        private string hlXmmc;

        private string hlReserve1b;

        private string hlBaomi;

        private string hlReserve4b;

        private string hlBmxs;

        //单位工程 
        protected string DwgcMark;

        //特殊备注
        protected string SpecialMark;
        #endregion
        #region 当前全局对象

        public string ClassName;

        private bool isJjmc;

        private string curFilePath;

        //解析节点过程中出现的对象类

        protected Dwgc curDx;
        protected Dwgc curDw;
        protected QingBiaoData curQd;
        protected QingBiaoData curDe;
        protected QingBiaoData curCs;
        /// <summary>
        /// Created only when null, so repeated parses with one instance keep adding to the same
        /// object, and the stream overload returns this instance.
        /// </summary>
        public XmData xmData;
        private int iTotal;
        private QingBiaoData curGfsj;

        /// <summary>
        /// Filled by SetAttrToData, then moved onto the pushed stack item and cleared, so it never
        /// carries over to the next element.
        /// </summary>
        protected Dictionary<string, string> curDic = null;

        protected IDicData curMemdata;

        private List<DynamicType> dynamicTypes;

        //节点栈
        private Stack<DelayItem> znodes;

        //节点名 和 节点对象
        private Dictionary<string, ConfigData_Import> DData;

        /// <summary>
        /// Holds the same records as DData, in the order they appear in config.xml.
        /// </summary>
        private List<ConfigData_Import> DDataList;

        private string _connection;



        private ClassLog _log;

        protected DataCommon dataFun;
        private string path;

        //当前表头（扉页）数据
        private QingBiaoData headData;

        //分部分项/措施项目段开关，分部/清单最后读到的标识
        private string fbfxFlag;
        private string csxmFlag;
        private string qdFlag;
        private string fbFlag;

        //层级基准深度
        private int baseLevel;

        //为"true"时不做延迟初始化
        private string FpPkCxCE2V;

        private string zCakWbET0Y;

        private string jRkStEM7P;

        #endregion

        #region 集合

        private volatile static object lockObj = new Object();
        private static bool xmDicFlag;
        /// <summary>
        /// Incremented under lockObj when a slot is taken and decremented without the lock in
        /// ReadDataFromXml's finally block, so a waiting thread sees slots freed by others.
        /// </summary>
        private volatile static int Thread_mem = 0;
        /// <summary>
        /// Public and settable, so the cap applies to every instance at once.
        /// </summary>
        public volatile static int MaxThread_Mem = 2;
        #endregion

        /// <summary>
        /// Takes a parse slot, spinning under lockObj while all MaxThread_Mem slots are taken, so
        /// callers arriving together cannot go past the cap. The caller's finally block frees it.
        /// </summary>
        private static void TakeParseSlot()
        {
            // The lock is held while waiting: with MaxThread_Mem 2 and two parses running, a third
            // caller spins inside the lock and a fourth blocks at the lock until the third gets
            // its slot.
            lock (lockObj)
            {
                //忙等待锁（自旋锁）
                while (Thread_mem >= MaxThread_Mem)
                {
                    Thread.Yield();
                    Thread.Sleep(1);
                }
                Interlocked.Increment(ref Thread_mem);
            }
        }

        #endregion

        #region

        #region 初始化配置表

        //初始化配置表
        public bool Initial(string path, ClassLog log)
        {
            // The depth-0 NodeList element supplies the global settings; every other element
            // becomes a ConfigData_Import keyed by its name. Each record must carry a "categroy"
            // attribute, and the first one without it aborts with false, leaving the records added
            // so far in DData.
            try
            {
                _log = log;
                dataFun.Log = log;
                log.MethodLog(path);
                this.path = path;
                //读取配置表内容
                string file = Path.Combine(path, "config.xml");
                var str = EncryptHelper.GetXmlStream(file);

                using (XmlReader rd = XmlReader.Create(str))
                {
                    string curNode = "";

                    //读取配置行

                    while (rd.Read())
                    {
                        if (rd.NodeType == XmlNodeType.Element)
                        {
                            curNode = rd.Name;
                            if (curNode == "NodeList" && rd.Depth == 0)
                            {
                                //xsd 文件名
                                this.jjMaterial = rd.GetAttribute("jjMaterial");

                                this.jjhetong = rd.GetAttribute("jjhetong");

                                this.jjsingle = rd.GetAttribute("jjsingle");

                                this.jjinterface = rd.GetAttribute("jjinterface");

                                this.jjZht = rd.GetAttribute("jjZht");

                                this.jjcontract = rd.GetAttribute("jjcontract");

                                this.zyclbxsd = rd.GetAttribute("zyclbxsd");

                                this.dwdemat = rd.GetAttribute("dwdemat");

                                this.jjzhengt = rd.GetAttribute("jjzhengt");

                                this.hlReserve1b = rd.GetAttribute("reserve1b");

                                this.hlBaomi = rd.GetAttribute("baomi");

                                this.hlReserve4b = rd.GetAttribute("reserve4b");

                                this.hlXmmc = rd.GetAttribute("xmmc");

                                this.hlBmxs = rd.GetAttribute("bmxs");

                                this.splitFileSize = rd.GetAttribute("splitFileSize");

                                this.isInfinite = rd.GetAttribute("isInfinite");

                                this.isInitTemplateFl = rd.GetAttribute("isInitTemplateFl");

                                this.isInitDwgcTemplateFl = rd.GetAttribute("isInitDwgcTemplateFl");

                                this.csFl = rd.GetAttribute("csFl");

                                this.gfFl = rd.GetAttribute("gfFl");

                                this.bhAndMc = rd.GetAttribute("bhAndMc");

                                //将初始化的全局变量赋值
                                string dwgcMark2 = rd.GetAttribute("dwgcMark");
                                // Only a non-empty attribute replaces the mark, so any value set
                                // before Initial survives an absent or empty attribute.
                                if (string.IsNullOrEmpty(dwgcMark2) == false)
                                    DwgcMark = dwgcMark2;

                                string specialMark2 = rd.GetAttribute("specialMark");
                                if (string.IsNullOrEmpty(specialMark2) == false)
                                    SpecialMark = specialMark2;

                                string isJjmc2 = rd.GetAttribute("isJjmc");
                                if (string.IsNullOrEmpty(isJjmc2) == false)
                                    bool.TryParse(isJjmc2, out isJjmc);

                                ClassName = rd.GetAttribute("className");
                            }
                            else
                            {
                                //每一行就是一个运算对象对象
                                var result = new ConfigData_Import();
                                // All remaining attributes map a data key to the child tag that
                                // holds its text, for example gcmc="Name" means text inside <Name>
                                // is stored under "gcmc".
                                result.ElementName = curNode;
                                for (int i = 0; i < rd.AttributeCount; i++)
                                {
                                    rd.MoveToAttribute(i);
                                    result.DicEleName.Add(rd.Name, rd.Value);

                                }
                                if (result.DicEleName.ContainsKey("categroy"))
                                {
                                    // The category is moved out of DicEleName so the text-matching
                                    // loop in ReadDataFromXml never treats it as a tag mapping.
                                    result.Lb = result.DicEleName["categroy"];
                                    result.DicEleName.Remove("categroy");
                                    DData.Add(curNode, result);
                                    DDataList.Add(result);
                                }
                                else
                                {
                                    _log.WriteLog("初始化config.xml 失败，没有找到类型字段");
                                    return false;
                                }
                            }
                        }
                    }
                }
                _log.WriteLog("初始化config.xml成功");
                return true;
            }
            catch (Exception er)
            {
                _log.WriteLog("初始化方法异常");
                _log.WriteLog(er);
                return false;
            }
        }
        #endregion
        //初始模板编码
        public string GetIsInitTemplateFl()
        {
            return isInitTemplateFl;
        }
        //初始工程编码
        public string GetIsInitDwgcTemplateFl()
        {
            return isInitDwgcTemplateFl;
        }

        public string GetCsFl()
        {
            return csFl;
        }

        public string GetGfFl()
        {
            return gfFl;
        }

        public string GetBhAndMc()
        {
            return bhAndMc;
        }

        #region 获取xsd名称
        /// <summary>
        /// The type is lowercased, so matching ignores case. "jjmergetb" shares the jjsingle name,
        /// the key "zhengt" returns jjzhengt, and any unknown type returns "".
        /// </summary>
        public string GetXsdName(string type)
        {
            string result = "";
            switch (type.ToLower())
            {
                case "jjmaterial":
                    result = jjMaterial;
                    break;
                case "jjhetong":
                    result = jjhetong;
                    break;
                case "jjsingle":
                case "jjmergetb":
                    result = jjsingle;
                    break;
                case "jjinterface":
                    result = jjinterface;
                    break;
                case "jjzht":
                    result = jjZht;
                    break;
                case "jjcontract":
                    result = jjcontract;
                    break;
                case "zyclbxsd":
                    result = zyclbxsd;
                    break;
                case "dwdemat":
                    result = dwdemat;
                    break;
                case "zhengt":
                    result = jjzhengt;
                    break;
                default:
                    break;
            }

            return result;
        }
        #endregion

        #region 读取数据

        #region 根据文件路径解析数据
        /// <summary>
        /// Returns null when the name resolves outside the base folder. For example, with path
        /// "C:\p" and name "..\x.xml", the full path "C:\x.xml" does not start with "C:\p\".
        /// Otherwise it returns the unnormalized combined path.
        /// </summary>
        protected virtual string GetDwgcPath(string path, string name)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(path) ? "." : path);
            string fullPath = Path.GetFullPath(Path.Combine(basePath, name));
            string prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString())
                ? basePath
                : basePath + Path.DirectorySeparatorChar;
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                return null;
            return Path.Combine(path, name);
        }

        /// <summary>
        /// Opens the main file, parses it through the stream overload, and in directory mode then
        /// fills each unit project from its own file before running InitDelayData.
        /// </summary>
        public virtual XmData ReadDataFromXml(string path)
        {
            _log.MethodLog(path);
            Stopwatch sp = new Stopwatch();
            sp.Start();
            curFilePath = path;

            FileStream fstream = null;
            if (hlXmmc == "")
            {
                fstream = new FileStream(Path.Combine(path, hlBmxs), FileMode.Open, FileAccess.Read);
            }
            else
            {
                fstream = new FileStream(path, FileMode.Open, FileAccess.Read);
            }
            sp.Stop();
            _log.WriteLog("读取文件" + sp.ElapsedMilliseconds);
            sp.Restart();
            var result = ReadDataFromXml(fstream);
            sp.Stop();
            _log.WriteLog("解析文件" + sp.ElapsedMilliseconds);

            // A null result (parse failure) skips the sub-file merge and InitDelayData.
            if (hlXmmc == "" && result != null)
            {
                //解析单位工程文件
                foreach (var item in new List<Dwgc>(result.gGcList))
                {
                    // Only entries whose Lb is 2 or 3 can point to a sub-file through "dwwj".
                    if (item.Lb == 3 || item.Lb == 2)
                    {
                        if (item.DicData.ContainsKey("dwwj"))
                        {
                            string subpath = GetDwgcPath(path, item.DicData["dwwj"]);
                            // A null path from GetDwgcPath also fails this check, since
                            // File.Exists returns false for null, so the entry is logged and
                            // skipped.
                            if (!File.Exists(subpath))
                            {
                                _log.WriteLog(string.Format("子工程{0}不存在", subpath));
                                continue;
                            }
                            fstream = new FileStream(subpath, FileMode.Open, FileAccess.Read);
                            XmData subxmdata = ReadDataFromXml(fstream);
                            // On the normal parse path, subxmdata is the same xmData instance as
                            // result, so its last Dwgc is the entry just built from the sub-file.
                            var lasDwgc = subxmdata == null ? null : subxmdata.gGcList.LastOrDefault();
                            if (lasDwgc != null)
                            {
                                item.ListFbfx = lasDwgc.ListFbfx;
                                item.ListCsxm = lasDwgc.ListCsxm;
                                item.ListDwhz = lasDwgc.ListDwhz;
                                item.ListGfsj = lasDwgc.ListGfsj;
                                item.ListJjcx = lasDwgc.ListJjcx;
                                item.ListQtxm = lasDwgc.ListQtxm;
                                item.ListQtxmEx = lasDwgc.ListQtxmEx;
                                item.ListQtxx = lasDwgc.ListQtxx;
                                item.ListRcjhzMx = lasDwgc.ListRcjhzMx;
                                // Keys missing on the parent are added, and parent values that are
                                // "" are replaced by non-empty sub-file values. For example,
                                // parent gcmc="" and sub gcmc="A" gives "A", while parent gcmc="B"
                                // stays "B".
                                foreach (var dic in lasDwgc.DicData)
                                {
                                    if (!item.DicData.ContainsKey(dic.Key))
                                    {
                                        item.DicData.Add(dic.Key, dic.Value);
                                    }
                                    else if (item.DicData[dic.Key] == "")
                                    {
                                        if (dic.Value != "")
                                            item.DicData[dic.Key] = dic.Value;
                                    }

                                }

                                // Drops the sub-file's own entry after its lists have been copied,
                                // so only the parent entry remains in the project list.
                                subxmdata.gGcList.RemoveAt(subxmdata.gGcList.Count - 1);
                            }
                        }
                    }
                }
                // In directory mode, delayed initialization runs here after all merges; the stream
                // overload skips it because hlXmmc is "".
                InitDelayData(result);
            }
            sp.Restart();
            fstream.Close();
            sp.Stop();
            _log.WriteLog("Close文件流" + sp.ElapsedMilliseconds);
            return result;
        }

        #endregion

        #region 根据文件流解析数据

        /// <summary>
        /// Resets the current-object pointers and the element stack but keeps xmData, then parses
        /// the stream under one shared parse slot and returns null if any exception is raised
        /// inside the slot.
        /// </summary>
        public XmData ReadDataFromXml(Stream fstream)
        {
            var sp = new Stopwatch();
            if (isInfinite == "")
                return ReadDataFromXml_Infinite(fstream);

            _log.MethodLog("ReadDataFromXml");

            int total = 0;
            this.curDx = null;

            this.curDw = null;
            this.curQd = null;
            this.curDe = null;
            this.curCs = null;

            znodes.Clear();

            if (xmData == null)
                xmData = new XmData();

            xmData.str2decimal = dataFun.Str2Decimal;

            //文件超过设定大小时按单位工程解析
            if (!string.IsNullOrEmpty(splitFileSize))
            {
                // A non-numeric splitFileSize throws here, before the try block, so the exception
                // reaches the caller. With "50", a 60 MB stream gives 60 > 50 and sets isByDwgc.
                int maxSize = int.Parse(splitFileSize);
                if ((decimal)fstream.Length / 1024m / 1024m > maxSize)
                {
                    xmData.isByDwgc = true;
                    _log.WriteLog("文件过大，按单位工程解析");
                }
            }

            // 一行一行取值
            try
            {
                // Waits for one of the MaxThread_Mem parse slots shared by every Import instance.
                TakeParseSlot();


                string mDebug3 = "解析文件加锁" + Thread_mem;
                _log.WriteLog(mDebug3);
                Console.WriteLine(mDebug3);

                #region 业务逻辑
                sp.Start();
                using (var rd = new XmlTextReader(fstream))
                {
                    // With no resolver, DTDs and external entities that the document references
                    // are not fetched.
                    rd.XmlResolver = null;
                    string nodeName = "";
                    while (rd.Read())
                    {
                        Thread.Yield();
                        switch (rd.NodeType)
                        {
                            case XmlNodeType.Element: //元素节点

                                nodeName = rd.Name;
                                var znode = new DelayItem(nodeName);
                                // Self-closing elements produce no EndElement node, so they are
                                // not pushed and are finished right away below.
                                if (!rd.IsEmptyElement)
                                {

                                    znodes.Push(znode);
                                }

                                if (DData.ContainsKey(nodeName))
                                {
                                    SetAttrToData(rd, DData[nodeName], null);
                                    total++;
                                    // Attaches the attribute dictionary to the stack item so text
                                    // in later child elements can be stored into it.
                                    znode.DataDictionary = curDic;
                                    curDic = null;
                                    if (rd.IsEmptyElement)
                                    {
                                        SetDataEnd(rd, DData[nodeName], null);
                                    }
                                }


                                break;
                            case XmlNodeType.EndElement: //元素节点

                                nodeName = rd.Name;
                                // Pops only when the end tag matches the top of the stack, which
                                // holds for well-formed input.
                                if (nodeName == znodes.Peek().TagName)
                                {
                                    znodes.Pop();
                                }


                                // When parsing by unit project, the last entry with
                                // LproElementName "1" goes through InitialByte and DeleteData
                                // before SetDataEnd runs for the closing element.
                                if (DData.ContainsKey(nodeName) && DData[nodeName].Lb == "1")
                                {
                                    var temp = xmData.gGcList.LastOrDefault(t => t.LproElementName == "1");
                                    if (xmData.isByDwgc)
                                    {
                                        DataOperate.InitialByte(temp);
                                        DataOperate.DeleteData(temp);

                                    }
                                }
                                if (DData.ContainsKey(nodeName))
                                {
                                    SetDataEnd(rd, DData[nodeName], null);
                                    total++;
                                    // The counter rises at both start and end of captured
                                    // elements, so the 1 ms pause comes about every 50 elements.
                                    if (total % 100 == 0)
                                        Thread.Sleep(1);

                                }

                                break;
                            case XmlNodeType.Text:// 文本节点

                                // The top of the stack is the element that directly contains this
                                // text; GetParentNodeData supplies the item whose dictionary
                                // receives it.
                                string curName = znodes.Peek().TagName;
                                var preDic = GetParentNodeData();
                                if (preDic != null)
                                {
                                    var element = DData[preDic.TagName];
                                    string value = null;
                                    foreach (var o in element.DicEleName)
                                    {
                                        value = o.Value;
                                        // Strips a bracketed suffix before comparing, so a mapping
                                        // value "Name[1]" matches the tag "Name".
                                        if (value.Contains("["))
                                        {
                                            value = value.Substring(0, value.IndexOf("["));
                                        }
                                        // Only the first mapping that matches the tag is used, and
                                        // an existing key is overwritten with the latest text.
                                        if (value == curName)
                                        {
                                            if (preDic.DataDictionary.ContainsKey(o.Key))
                                            {
                                                preDic.DataDictionary[o.Key] = rd.Value;
                                                break;
                                            }
                                            preDic.DataDictionary.Add(o.Key, rd.Value);
                                            break;
                                        }
                                    }
                                }

                                break;

                        }
                    }
                }
                sp.Stop();
                _log.WriteLog("解析文件" + sp.ElapsedMilliseconds);
                #endregion
            }
            catch (Exception ex)
            {
                // Returns null, but anything already added to the shared xmData stays in it.
                string mDebug2 = "解析文挂件异常" + ex.Message;
                _log.WriteLog(mDebug2);
                return null;

            }
            finally
            {
                // Frees the slot taken by TakeParseSlot, letting a thread spinning in that method
                // continue.
                Interlocked.Decrement(ref Thread_mem);

                string mDebug3 = "解析文件解锁" + Thread_mem;
                _log.WriteLog(mDebug3);
                Console.WriteLine(mDebug3);
            }
            Thread.Yield();
            // In file mode, delayed initialization runs here; directory mode runs it once in the
            // path overload after merging.
            if (hlXmmc != "")
            {
                sp.Restart();
                InitDelayData(xmData);
                sp.Stop();
                _log.WriteLog("delay初始化" + sp.ElapsedMilliseconds);

            }

            return xmData;
        }
        #endregion

        #region 获取文件中的项目信息
        /// <summary>
        /// In file mode, returns null when the file does not exist; directory mode opens the bmxs
        /// file without that check. When hlXmmc is non-empty, five configured values are added to
        /// Xmxx.DicData, and Add throws if any of those keys is already present.
        /// </summary>
        public XmData ReadDataFromXsd(string path)
        {
            _log.MethodLog(path);
            Stopwatch sp = new Stopwatch();
            sp.Start();
            curFilePath = path;
            FileStream fstream = null;
            if (hlXmmc == "")
            {
                fstream = new FileStream(Path.Combine(path, hlBmxs), FileMode.Open, FileAccess.Read);
            }
            else if (File.Exists(path))
            {
                fstream = new FileStream(path, FileMode.Open, FileAccess.Read);
            }
            //没有找到文件
            if (fstream == null)
                return null;

            sp.Stop();
            _log.WriteLog("读取文件" + sp.ElapsedMilliseconds);

            XmData result = ReadDataFromXsd(fstream);
            sp.Restart();
            fstream.Close();
            sp.Stop();
            _log.WriteLog("Close文件流" + sp.ElapsedMilliseconds);

            if (!string.IsNullOrEmpty(hlXmmc))
            {
                result.Xmxx.DicData.Add("xmmc", hlXmmc);
                result.Xmxx.DicData.Add("reserve1b", hlReserve1b);
                result.Xmxx.DicData.Add("baomi", hlBaomi);
                result.Xmxx.DicData.Add("reserve4b", hlReserve4b);
                result.Xmxx.DicData.Add("bmxs", hlBmxs);
            }

            return result;
        }
        #endregion


        #endregion
        #endregion
    }
}
