/*
 * Turns parsed bill data into filled-in fields, using a rule list loaded from an XML file under
 * `path`. The rule list is read once and then cached in `dynamicTypes`. `SetDynamicType` tests one
 * text field of an item against each rule's comma-separated names and writes the matching rule's
 * `Lb` into a target field. `SetDataEnd_Infinite` runs when a config element ends. It works on the
 * shared `curQd` and `curDw`: it builds summary text from an item's children, or stores detail
 * totals on the first section's items.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using DataBaseInterFace;
using DataBaseInterFace.Model;

namespace Alvorio.ImportMem
{
    public partial class Import : IXml2Memery, IInit
    {
        /// <summary>
        /// The load runs under a lock on this instance, so concurrent first reads parse the file
        /// once; the list is returned after the lock is released.
        /// </summary>
        private List<DynamicType> DynamicTypelist
        {
            get {
                lock (this)
                {
                    GetDynamicType();
                }
                return dynamicTypes;
            }
        }

        /// <summary>
        /// Returns at once when the list already exists, so the XML file is parsed at most once per
        /// instance.
        /// </summary>
        protected virtual void GetDynamicType()
        {
            if (dynamicTypes != null)
            {
                return;
            }

            dynamicTypes = new List<DynamicType>();
            MemoryStream fileStream = EncryptHelper.GetXmlStream(Path.Combine(path, "动态调整列.xml"));
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            xDoc.Load(fileStream);
            // `//Items` selects the first Items element anywhere in the document; its non-element
            // children, such as comments or whitespace, are skipped below.
            XmlElement rdr = (XmlElement)xDoc.SelectSingleNode("//Items");
            foreach (XmlNode itemnode in rdr.ChildNodes)
            {
                if (itemnode.NodeType == XmlNodeType.Element)
                {
                    var itemele = itemnode as XmlElement;
                    DynamicType dt = new DynamicType();
                    //资源ID
                    dt.Type = itemele.GetAttribute("Type");
                    //工程名
                    dt.Mc = itemele.GetAttribute("DwgcMc");
                    //工料机类型
                    dt.Lb = itemele.GetAttribute("Lb");
                    int i = 0;
                    // A missing or non-numeric attribute leaves 0, which selects the
                    // all-names-must-match mode in `SetDynamicType`.
                    int.TryParse(itemele.GetAttribute("WithOrEquals"), out i);
                    dt.WithOrEquals = i;
                    dynamicTypes.Add(dt);
                }
            }



        }

        /// <summary>
        /// The config value is split on ':' into rule Type, source field key and target field key.
        /// For example, "T:Src:Dst" uses the rules whose Type is "T", reads DicData["Src"] and
        /// writes DicData["Dst"].
        /// </summary>
        protected virtual void SetDynamicType(QingBiaoData data, ConfigData_Import cfgdata)
        {
            string[] arr = cfgdata.DicEleName["清单指引卡名称Ext"].Split(':');
            var mlist = DynamicTypelist.Where(s => s.Type == arr[0]).ToList();

            //field
            data.DicData.Add(arr[2],"");
            foreach (var item in mlist)
            {
                var arrstr = item.Mc.Split(',');
                int type = item.WithOrEquals;
                bool rs = false;
                // Mode 0 needs every name to occur in the space-stripped text, mode 1 needs any
                // one name, and mode 2 needs the whole text to equal `Mc` unsplit; other values
                // never match. For example, with `Mc` "ab,cd" and text "a b cd", modes 0 and 1
                // match but mode 2 does not.
                switch (type)
                {
                    case 0:
                        rs = true;
                        foreach (var a in arrstr)
                        {
                            rs = data.DicData[arr[1]].Replace(" ", "").Contains(a) && rs;
                        }
                        break;
                    case 1:
                        rs = false;
                        foreach (var a in arrstr)
                        {
                            rs = data.DicData[arr[1]].Replace(" ", "").Contains(a) || rs;
                        }
                        break;
                    case 2:
                        if (data.DicData[arr[1]].Replace(" ", "") == item.Mc)
                        {
                            rs = true;
                        }
                        break;
                }

                // Rules run in file order and each match overwrites the target, so the last
                // matching rule wins.
                if(rs)
                {
                    data.DicData[arr[2]] = item.Lb;
                }
            }
        }
        protected virtual void SetDataEnd_Infinite(XmlReader rdr, ConfigData_Import cfgdata)
        {
            if (cfgdata == null) { return; }
            switch (cfgdata.Lb)
            {
                case "清单指引卡":
                    if (!curQd.DicData.ContainsKey("项目划分说明"))//# 初始化加入此字段 必要字段
                    {
                        curQd.DicData.Add("项目划分说明", "");
                    }
                    string zt = "";
                    string mc = "";
                    // Each Qdtz child appends "等级:名称Ext/主要工作内容;", with separators only between
                    // non-empty parts. For example, 等级 "1", 名称Ext "X" and an empty 主要工作内容 give
                    // "1:X;". A child with all parts empty still adds ";".
                    foreach (var item in curQd.OtherChildren.Where(s => s.DataType == EnumDataType.Qdtz))
                    {
                        zt = "";
                        item.DicData.TryGetValue("等级", out zt);
                        mc = "";
                        if (item.DicData.TryGetValue("名称Ext", out mc) && !string.IsNullOrEmpty(mc))
                        {
                            if (!string.IsNullOrEmpty(zt))
                            {
                                zt += ":";
                            }
                            zt += mc;
                        }
                        string gz = "";
                        if (item.DicData.TryGetValue("主要工作内容", out gz) && !string.IsNullOrEmpty(gz))
                        {
                            if (!string.IsNullOrEmpty(zt))
                            {
                                zt += "/";
                            }
                            zt += gz;
                        }
                        // The text is appended rather than assigned, so each call for the same
                        // `curQd` adds the segments again.
                        curQd.DicData["项目划分说明"] += (zt + ";");
                    }

                    if (!curQd.DicData.ContainsKey("主要工作内容"))//# 初始化加入此字段 必要字段
                    {
                        curQd.DicData.Add("主要工作内容", "");
                    }
                    // Builds the same pattern for Gznr children, from 名称Ext, 主要工作内容 and 展开信息.
                    foreach (var item in curQd.OtherChildren.Where(s => s.DataType == EnumDataType.Gznr))
                    {
                        var mc1 = "";
                        item.DicData.TryGetValue("名称Ext", out mc1);
                        mc = "";
                        if (item.DicData.TryGetValue("主要工作内容", out mc) && !string.IsNullOrEmpty(mc))
                        {
                            if (!string.IsNullOrEmpty(mc1))
                            {
                                mc1 += ":";
                            }
                            mc1 += mc;
                        }
                        string gz = "";
                        if (item.DicData.TryGetValue("展开信息", out gz) && !string.IsNullOrEmpty(gz))
                        {
                            if (!string.IsNullOrEmpty(mc1))
                            {
                                mc1 += "/";
                            }
                            mc1 += gz;
                        }
                        curQd.DicData["主要工作内容"] += (mc1 + ";");

                    }

                    break;
                case "分部分项工程量清单":
                    // Runs only when at least a second section exists; the total is then written
                    // on qualifying items of section 0.
                    if (curDw.ListFbfx.Count > 1)//非第一部分
                    {
                        // Checked on section 1, but the field is written on section 0 items. The
                        // assignment below overwrites the field if it is already on an item.
                        if (!curDw.ListFbfx[1].DicData.ContainsKey("其中定额人工费"))//避免重复执行
                        {
                            // Only direct QingDan children of section 0 whose parent is a FenBu
                            // get the total.
                            foreach (var item in curDw.ListFbfx[0].Children)//遍历第一部分所有清单
                            {
                                if (item.DataType == EnumDataType.QingDan && item.Parent.DataType == EnumDataType.FenBu)//分部
                                {
                                    decimal dyzgj=0;//定额直接费
                                    GetQdmxDyzgj(item, ref dyzgj);
                                    item.DicData["其中定额人工费"] = dyzgj.ToString();

                                }
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns the first name from `str` that also appears in `str1`, in `str`'s order, or null
        /// when none is shared.
        /// </summary>
        private string GetDtdzValue(string str, string str1)
        {
            string[] mc = str.Split(',');
            string[] lb = str1.Split(',');
            var rs = mc.Intersect(lb).FirstOrDefault();
            return rs;
        }

        /// <summary>
        /// Adds `Hj` for each QingDan child marked "是否明细" = "Y" and recurses into QingDan children
        /// without that mark; non-QingDan children and their subtrees are skipped. For example,
        /// child A (Y, 10) plus a non-detail B holding C (Y, 5) adds 15. The indexer throws if a
        /// QingDan child lacks the flag key.
        /// </summary>
        public void GetQdmxDyzgj(QingBiaoData data, ref decimal Dyzgj)
        {

            foreach (QingBiaoData item in data.Children)
            {
                if (item.DataType == EnumDataType.QingDan)
                {
                    if (item.DicData["是否明细"] == "Y")
                    {
                        Dyzgj += item.Hj;
                    }
                    else
                    {
                        GetQdmxDyzgj(item, ref Dyzgj);
                    }
                }
            }
        }


        /// <summary>
        /// A missing "数据类型" entry or a string that is not an enum name gives `EnumDataType.Null`.
        /// </summary>
        private EnumDataType Get_SJKeyVal(ConfigData_Import ele)
        {
            if (ele.DicEleName.TryGetValue("数据类型", out string str))
            {
                EnumDataType rs = EnumDataType.Null;
                Enum.TryParse(str, out rs);
                return rs;
            }
            return EnumDataType.Null;
        }

        public Import()
        {
            jRkStEM7P = "";
            DwgcMark = "单项工程名称:";
            SpecialMark = "工程名称:";
            isJjmc = true;
            znodes = new Stack<DelayItem>();
            DData = new Dictionary<string, ConfigData_Import>();

            DDataList = new List<ConfigData_Import>();
            zCakWbET0Y = string.Empty;
            dataFun = new DataCommon();
        }

        /// <summary>
        /// Sets the static fields shared by all instances once per process.
        /// </summary>
        static Import()
        {
            lockObj = new object();
            xmDicFlag = false;
            Thread_mem = 0;
            MaxThread_Mem = 1;
        }
    }
}
