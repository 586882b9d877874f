/*
 * Post-processes imported data after the base import has run. At project level, each unit with Lb
 * 3 gets a "所属范围" built from its ancestors' "编号" values. At unit level, marked placeholder values
 * in Pscl items are resolved through DataCommon before the base step. After the base step,
 * hierarchical "层次码" codes and running quantity totals are written. Pscs must run before the base
 * call, and the two code passes run after it.
 */
using DataBaseInterFace;
using DataBaseInterFace.Model;
using Alvorio;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Alvorio.ImportMem
{
    public class Import_sccjz20 : Import
    {
        /// <summary>
        /// Created in the constructor and used for the GetKeyString lookups and GetDataList_Lambda
        /// queries below.
        /// </summary>
        DataCommon Common = null;
        public Import_sccjz20()
        {
            Common = new DataCommon();
        }
        protected override void InitDelayData(XmData xm)
        {
            base.InitDelayData(xm);
            Action<XmData> X关联错误 = f =>
            {
                foreach (Dwgc dwgc in f.gGcList.FindAll(o=>o.Lb==3))
                {
                    // Ancestor numbers are prepended and joined by underscores. For example, Bh
                    // "03" under parents "B" and then "A" gives "A_B_03". An empty Bh gives
                    // "A_B_", which TrimEnd turns into "A_B".
                    string result = dwgc.Bh;
                    GetAllParentKey(dwgc, "编号", ref result);
                    dwgc.DicData["所属范围"]= result.TrimEnd('_');
                }
            };
            X关联错误(xm);
        }

        //递归
        public void GetAllParentKey(Dwgc data, string key,ref string result)
        { 
            // Recursion stops at the root, or at the first ancestor lacking the key, so ancestors
            // above that one are never included.
            if (data.Parent == null) return;
            if (!data.Parent.DicData.ContainsKey(key))return;              
            result = data.Parent.DicData[key]+"_"+result; 
            GetAllParentKey(data.Parent,key,ref result);
        }

        protected override void InitDelayData(Dwgc gc)
        {
            Action<Dwgc> Pscs = f =>
            {

                foreach (QingBiaoData Qtxmex in f.ListQtxmEx.Where(o => o.DataType == EnumDataType.Pscl).ToList())
                {
                    // The keys are copied to a list so entries can be overwritten while looping.
                    foreach (string key in Qtxmex.DicData.Keys.ToList())
                    {
                        string value = Qtxmex.DicData[key];
                        // The text after SpecialMark is comma-split. "基础数据,X,Y" resolves X and Y
                        // against the unit f. Any other first part, such as "X,Y", resolves
                        // against the item itself. A missing last part becomes "".
                        if (value != null && value.StartsWithEx(SpecialMark))
                        {
                            value = value.Substring(SpecialMark.Length);
                            string[] strs = value.Split(',');
                            switch (strs[0])
                            {
                                case "基础数据":
                                    Qtxmex.DicData[key] = Common.GetKeyString(f, strs[1], strs.Length == 3 ? strs[2] : "");
                                    break;
                                default:
                                    Qtxmex.DicData[key] = Common.GetKeyString(Qtxmex, strs[0], strs.Length == 2 ? strs[1] : "");
                                    break;
                            }
                        }

                    }
                }

            };
            Action<Dwgc> 层次码 = f =>
            {

                // The first Csxm with Cslb 1 fixes the level. Every Csxm at that level is numbered
                // 1, 2, 3… in list order, and its descendants get dash codes such as "2-1".
                var csxmstart1 = f.ListCsxm.Where(o => o.Cslb == 1).FirstOrDefault();
                if (csxmstart1 != null)
                {
                    var t = 0;
                    foreach (var s in f.ListCsxm.Where(s => s.Level == csxmstart1.Level))
                    {
                        s.DicData["层次码"] = (++t).ToString();
                        FindChildsetCls(s, s.DicData["层次码"]);
                    }
                }
                foreach (QingBiaoData item in Common.GetDataList_Lambda(f, EnumDataType.ZjCs))
                {
                    // The inner loop overwrites on every Csxm entry, so the last one's "对应材设项目" is
                    // the value kept.
                    foreach (var item1 in f.ListQtxmEx.Where(o=>o.DataType== EnumDataType.Csxm))
                    {
                        item.DicData["对应材设项目"] = item1.DicData["对应材设项目"].ToString();
                    }
                }
            };
            Action<Dwgc> 分部分项层次码 = f =>
            {
                // i and totalgcl live outside the ListDwhz loop, so numbering and the total carry
                // on across several "分部" rows.
                int i = 1;
                decimal totalgcl = 0;

                foreach (QingBiaoData dwgc in f.ListDwhz)
                {
                    if (dwgc.DicData["分项名称"] == "分部") //分部层次码 分部下  分部分项  机电措施 的层次码排序
                    {

                        // FenBu items from FenBuFenX and then DjCs are coded Xh-1, Xh-2… and their
                        // "工程量" values are summed, with an empty string counted as 0.
                        foreach (QingBiaoData item in Common.GetDataList_Lambda(f, EnumDataType.FenBuFenX))
                        {
                            if (item.DataType == EnumDataType.FenBu)
                            {
                                item.DicData["层次码"] = dwgc.Xh + "-" + (i++);
                                if (item.DicData.ContainsKey("工程量"))
                                    totalgcl += Convert.ToDecimal(item.DicData["工程量"] == "" ? "0" : item.DicData["工程量"]);
                            }
                        }
                        foreach (QingBiaoData item in Common.GetDataList_Lambda(f, EnumDataType.DjCs))
                        {
                            if (item.DataType == EnumDataType.FenBu)
                            {
                                item.DicData["层次码"] = dwgc.Xh + "-" + (i++);
                                if (item.DicData.ContainsKey("工程量"))
                                    totalgcl += Convert.ToDecimal(item.DicData["工程量"] == "" ? "0" : item.DicData["工程量"]);
                            }
                        }
                        dwgc.DicData["总量"] = totalgcl.ToString();
                    }
                    else if (dwgc.DicData["分项名称"] == "机电措施")
                    {
                        // Receives the total accumulated so far, not a separate sum.
                        dwgc.DicData["总量"] = totalgcl.ToString();
                    }
                }
            };
            Pscs(gc);
            base.InitDelayData(gc);
            层次码(gc);
            分部分项层次码(gc);
        }
        /// <summary>
        /// Recursively numbers each node's children from 1 under prefix m. Children of "2" become
        /// "2-1" and "2-2", and a grandchild becomes "2-1-1". An empty m yields plain "1", "2".
        /// </summary>
        private static void FindChildsetCls(QingBiaoData f, string m)
        {
            int i = 0;
            foreach (QingBiaoData item in f.Children)
            {
                i++;
                item.DicData["层次码"] = m == "" ? i.ToString() : m + "-" + i;
                FindChildsetCls(item, m == "" ? i.ToString() : m + "-" + i);
            }

        }
    }
}
