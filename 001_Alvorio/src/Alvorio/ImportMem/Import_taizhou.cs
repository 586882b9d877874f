/*
 * Post-processes an imported project (Dwgc) after the base class's delayed initialisation, working
 * directly on its item lists and their DicData dictionaries. The fill pass runs only for projects
 * whose Lb is 3. It replaces blank 工料机 fields with "/", writes trimmed quantities, and copies Fl
 * values into 机械台时. The summary pass then totals labour and machine costs for unit-price and
 * measure items. It attaches generated child rows under fee summary rows found by their Fylb code,
 * and labels and numbers the top-level other-item entries.
 */
using System.Data;
using System.Linq;
using DataBaseInterFace.Model;
using DataBaseInterFace;
using System;
using System.Data.OleDb;

namespace Alvorio.ImportMem
{
    public class Import_taizhou : Alvorio.ImportMem.Import
    {
        /// <summary>
        /// Runs the base step first, then the fill pass, then the summary pass. All three change
        /// the same Dwgc in place.
        /// </summary>
        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);
            FillDefaultValues(gc);
            BuildFeeSummary(gc);
        }
        /// <summary>
        /// Does nothing unless Lb is 3, so other project kinds keep their imported values
        /// unchanged.
        /// </summary>
        void FillDefaultValues(Dwgc dwgc)
        {
            if (dwgc.Lb == 3)
            {
                // Only keys that already exist and hold an empty string become "/". Missing keys
                // are not created.
                foreach (var bean in dwgc.ListFbfx.Union(dwgc.ListCsxm).Where((QingBiaoData p) => p.DataType == EnumDataType.QingDan))
                {
                    if ((bean.DicData.Keys.Contains("QingDan_JLJGQZDAY1")) && bean.DicData["QingDan_JLJGQZDAY1"].ToString() == "")
                    {
                        bean.DicData["QingDan_JLJGQZDAY1"] = "/";
                    }
                    if ((bean.DicData.Keys.Contains("QingDan_JLJGQZDAY2")) && bean.DicData["QingDan_JLJGQZDAY2"].ToString() == "")
                    {
                        bean.DicData["QingDan_JLJGQZDAY2"] = "/";
                    }

                }
                // Every child of each Jrg item gets JRG_SL set to its trimmed quantity,
                // overwriting any earlier value. For example, Sl 2.500 is stored as "2.5".
                foreach (var item in dwgc.ListQtxmEx.Where((QingBiaoData p) => p.DataType == EnumDataType.Jrg))
                {
                    foreach (var jrgChild in item.Children)
                    {
                        string xx = TrimNumber(jrgChild.Sl);
                        if (!jrgChild.DicData.Keys.Contains("JRG_SL"))
                        {
                            jrgChild.DicData.Add("JRG_SL", xx);
                        }
                        else
                        {
                            jrgChild.DicData["JRG_SL"] = xx;
                        }
                    }
                }
                // Runs only when the project TYPE is "/". Each lookup below takes the first TypeB
                // entry for its Xmlb marker and may be null; each assignment is skipped when its
                // source is null.
                if (dwgc.xmParent.Xmxx.DicData["TYPE"] == "/")
                {
                    var csz = dwgc.ListQtxmEx.Where((QingBiaoData p) => p.DataType == EnumDataType.TypeB && p.Xmlb == "/").FirstOrDefault();
                    var atz = dwgc.ListQtxmEx.Where((QingBiaoData p) => p.DataType == EnumDataType.TypeB && p.Xmlb == "@").FirstOrDefault();
                    var jbz = dwgc.ListQtxmEx.Where((QingBiaoData p) => p.DataType == EnumDataType.TypeB && p.Xmlb == "#").FirstOrDefault();
                    foreach (var dwhz in dwgc.ListDwhz.Where((QingBiaoData p) => p.Fylb == "/" || p.Fylb == "@"))
                    {
                        // Rows with Fylb "/" take Fl from the "@" entry, and rows with Fylb "@"
                        // take Fl from the "/" entry.
                        if (dwhz.Fylb == "/")
                        {
                            if (atz != null)
                                dwhz.DicData["机械台时"] = atz.Fl.ToString();
                        }
                        else if (dwhz.Fylb == "@")
                        {
                            if (csz != null)
                                dwhz.DicData["机械台时"] = csz.Fl.ToString();
                                
                        }
                    }
                    // Measure rows of type Cs with Xmlb "21.0" take Fl from the "#" entry.
                    foreach (var csxm in dwgc.ListCsxm.Where((QingBiaoData p) => p.DataType == EnumDataType.Cs && p.Xmlb == "21.0"))
                    {
                        
                            if (jbz != null)
                                csxm.DicData["机械台时"] = jbz.Fl.ToString();

                    }
                }
            }

        }

        /// <summary>
        /// Finds fee summary rows by Fylb code ("21.0", "23.0", "2.0" and "1.0") and attaches
        /// generated children under them. A row whose code is absent is left untouched, and so are
        /// the items that would hang under it.
        /// </summary>
        void BuildFeeSummary(Dwgc gc)
        {
            //清单费，取分部分项费用
            var listBqfbfxzgf = gc.ListDwhz;
            var listFbfx = gc.ListFbfx.Where((QingBiaoData o) => o.DataType == EnumDataType.QingDan);
            // rgfjq collects labour plus machine cost from the items themselves. bqzjq collects
            // the same from the children's unit prices.
            decimal rgfjq = 0, bqzjq = 0;
            foreach (var bean in listFbfx)
            {
                // Each product is rounded to 2 decimals, half away from zero, before it is added.
                // The total therefore matches the sum of the displayed line amounts. For example,
                // Rgf 1.005 with Sl 1 adds 1.01.
                rgfjq += Math.Round(bean.Rgf * bean.Sl, 2, MidpointRounding.AwayFromZero);
                rgfjq += Math.Round(bean.Jxf * bean.Sl, 2, MidpointRounding.AwayFromZero);
                // The zero check keeps the divisions below from dividing by zero. An item with Sl
                // 0 adds nothing to bqzjq.
                if (bean.Sl != 0)
                {
                    foreach (var child in bean.Children)
                    {
                        decimal jrgrg;
                        // A failed parse leaves 0, so a blank or non-numeric price counts as zero.
                        decimal.TryParse(child.DicData["劳务单价"], out jrgrg);
                        // The child's cost is first spread per unit of the parent, rounded, then
                        // scaled back. For example, price 12.5, child Sl 3 and parent Sl 4 give
                        // 9.375, which rounds to 9.38; times 4 this gives 37.52 rather than 37.5.
                        var jrgrg1 = Math.Round(jrgrg * child.Sl / bean.Sl, 2, MidpointRounding.AwayFromZero);
                        bqzjq += Math.Round(jrgrg1 * bean.Sl, 2, MidpointRounding.AwayFromZero);
                        decimal jrgjx;
                        decimal.TryParse(child.DicData["机械单价"], out jrgjx);
                        var jrgjx1 = Math.Round(jrgjx * child.Sl / bean.Sl, 2, MidpointRounding.AwayFromZero);
                        bqzjq += Math.Round(jrgjx1 * bean.Sl, 2, MidpointRounding.AwayFromZero);
                    }
                    
                }
            }
            var bql_qd = listBqfbfxzgf.Where((QingBiaoData o) => o.Fylb == "21.0").FirstOrDefault();
            if (bql_qd != null)
            {
                var bql_qdqd1 = new QingBiaoData();
                // Xh + "1" concatenates, so an Xh of "2" gives "21", not "2.1".
                bql_qdqd1.DicData.Add("费用汇总_序号", bql_qd != null ? bql_qd.Xh + "1" : "1");
                bql_qdqd1.DicData.Add("费用汇总_名称", "分部分项工程量清单");
                bql_qdqd1.DicData.Add("费用汇总_计费基础", "FBFXHJ");
                // The formula slot carries the rgfjq number and 人工机械费用 carries bqzjq. The parent's
                // amount is replaced by a text expression naming the two parts.
                bql_qdqd1.DicData.Add("费用汇总_计算公式", rgfjq.ToString());
                bql_qdqd1.DicData.Add("费用汇总_金额(元)", "");
                bql_qdqd1.DicData.Add("人工机械费用", bqzjq.ToString());
                bql_qd.Children.Add(bql_qdqd1);
                bql_qd.DicData["费用汇总_金额(元)"] = "清单费+人工机械费用";

            }
            // Same calculation as above, but for measure items with Cslb 2. Its result goes under
            // the "23.0" row with base CSXMHJ.
            decimal rgfcs = 0, bqzcs = 0;
            foreach (var cs in gc.ListCsxm.Where((QingBiaoData o) => o.Cslb == 2 && o.DataType == EnumDataType.QingDan))
            {
                rgfcs += Math.Round(cs.Rgf * cs.Sl, 2, MidpointRounding.AwayFromZero);
                rgfcs += Math.Round(cs.Jxf * cs.Sl, 2, MidpointRounding.AwayFromZero);
                if (cs.Sl != 0)
                {
                    foreach (var child in cs.Children)
                    {
                        decimal jrgrg;
                        decimal.TryParse(child.DicData["劳务单价"], out jrgrg);
                        var jrgrg1 = Math.Round(jrgrg * child.Sl / cs.Sl, 2, MidpointRounding.AwayFromZero);
                        bqzcs += Math.Round(jrgrg1 * cs.Sl, 2, MidpointRounding.AwayFromZero);
                        decimal jrgjx;
                        decimal.TryParse(child.DicData["机械单价"], out jrgjx);
                        var jrgjx1 = Math.Round(jrgjx * child.Sl / cs.Sl, 2, MidpointRounding.AwayFromZero);
                        bqzcs += Math.Round(jrgjx1 * cs.Sl, 2, MidpointRounding.AwayFromZero);
                    }

                }
            }
            var bql_cs = listBqfbfxzgf.Where((QingBiaoData o) => o.Fylb == "23.0").FirstOrDefault();
            if (bql_cs != null)
            {
                var bql_csqd1 = new QingBiaoData();
                bql_csqd1.DicData.Add("费用汇总_序号", bql_cs != null ? bql_cs.Xh + "1" : "1");
                bql_csqd1.DicData.Add("费用汇总_名称", "分部分项工程量清单");
                bql_csqd1.DicData.Add("费用汇总_计费基础", "CSXMHJ");
                bql_csqd1.DicData.Add("费用汇总_计算公式", rgfcs.ToString());
                bql_csqd1.DicData.Add("费用汇总_金额(元)", "");
                bql_csqd1.DicData.Add("人工机械费用", bqzcs.ToString());
                bql_cs.Children.Add(bql_csqd1);
                bql_cs.DicData["费用汇总_金额(元)"] = "清单费+人工机械费用";

            }
            // Each measure with Cslb 1 and Xmlb "/" becomes a numbered child of the "2.0" row. If
            // Xh is "3", they become "3.1", "3.2" and so on. This block also needs the "23.0" row
            // to exist.
            var bql_qdhj = gc.ListCsxm.Where((QingBiaoData o) => o.Cslb == 1 && o.Xmlb == "/");
            var bql_fbhj = gc.ListDwhz.Where((QingBiaoData o) => o.Fylb == "2.0").FirstOrDefault();
            if (bql_cs != null && bql_fbhj != null)
            {
                int j = 1;
                foreach (var bean in bql_qdhj)
                {
                    var bql_fbqd1 = new QingBiaoData();
                    bql_fbqd1.DicData.Add("费用汇总_序号", bql_fbhj.Xh + "." + j);
                    bql_fbqd1.DicData.Add("费用汇总_名称", "分部整体工程");
                    bql_fbqd1.DicData.Add("费用汇总_计费基础", "FBZTGC");
                    bql_fbqd1.DicData.Add("费用汇总_计算公式", bean.Hj.ToString());
                    bql_fbqd1.DicData.Add("费用汇总_金额(元)", "分部分项工程和单价措施项目费");
                    bql_fbqd1.DicData.Add("人工机械费用", bean.Hj.ToString());
                    j++;
                    bql_fbhj.Children.Add(bql_fbqd1);
                }
                bql_fbhj.DicData["费用汇总_金额(元)"] = "分部分项工程和单价措施项目费";
            }
            // The "1.0" row is the numbering anchor for every other-item entry below.
            var bql_zb = gc.ListDwhz.Where((QingBiaoData o) => o.Fylb == "1.0").FirstOrDefault();
            // Only top-level entries are handled, meaning those without a "Parent" key.
            foreach (var bean in gc.ListQtxm.Where((QingBiaoData o) => !o.DicData.ContainsKey("Parent")))
            {
                // This return leaves the whole method, not just the loop. It is the last step, so
                // no later work is skipped.
                if (bql_zb == null)
                {
                    return;
                }
                // With bql_zb.Xh "1" and bean.Xh "2", the sequence becomes "1.2".
                bean.DicData.Add("费用汇总_序号", bql_zb.Xh + "."+bean.Xh);
                // The name checks run in this order, so a name matching more than one substring
                // takes the first branch that matches.
                if (bean.Mc.Contains("暂列金额"))
                {
                    bean.DicData.Add("费用汇总_名称", bean.Mc);
                    bean.DicData.Add("费用汇总_计费基础", "HJ");
                    bean.DicData.Add("费用汇总_金额", "");
                    foreach (var qdz in bean.Children)
                    {
                        qdz.DicData.Add("费用汇总_名称", qdz.Mc);
                        qdz.DicData.Add("费用汇总_计费基础", "HJ");
                        qdz.DicData.Add("费用汇总_金额", "");
                    }
                }
                else if (bean.Mc.Contains("暂估价"))
                {
                    bean.DicData.Add("费用汇总_名称", bean.Mc);
                    bean.DicData.Add("费用汇总_计费基础", "");
                    bean.DicData.Add("费用汇总_金额", "");
                    foreach (var qdz in bean.Children)
                    {
                        qdz.DicData.Add("费用汇总_名称", "");
                        qdz.DicData.Add("费用汇总_计费基础", "");
                        qdz.DicData.Add("费用汇总_金额", "");
                        // Children whose Xmlb is not one of the three listed kinds keep the empty
                        // values added just above.
                        if (qdz.Xmlb == "材料")
                        {
                            qdz.DicData["费用汇总_名称"] = "材料暂估价";
                            qdz.DicData["费用汇总_计费基础"] = "HJCLHJ";
                            qdz.DicData["费用汇总_金额"] = "CLZGJHJ";
                        }
                        else if (qdz.Xmlb == "工程设备")
                        {
                            qdz.DicData["费用汇总_名称"] = "设备暂估价";
                            qdz.DicData["费用汇总_计费基础"] = "HJ";
                            qdz.DicData["费用汇总_金额"] = "SBZGJHJ";
                        }
                        else if (qdz.Xmlb == "专业工程")
                        {
                            qdz.DicData["费用汇总_名称"] = "专项暂估价";
                            qdz.DicData["费用汇总_计费基础"] = "HJ";
                            qdz.DicData["费用汇总_金额"] = "ZYGCZGJHJ";
                        }
                    }                    
                }
                else if (bean.Mc.Contains("计日工"))
                {
                    bean.DicData.Add("费用汇总_名称", bean.Mc);
                    bean.DicData.Add("费用汇总_计费基础", "JRGHJ");
                    bean.DicData.Add("费用汇总_金额", "");
                    foreach (var qdz in bean.Children)
                    {
                        qdz.DicData.Add("费用汇总_名称", qdz.Mc);
                        qdz.DicData.Add("费用汇总_计费基础", "");
                        // A child's existing 费用汇总_金额(元) value is copied, or an empty string is
                        // used when the key is absent.
                        qdz.DicData.Add("费用汇总_金额", qdz.DicData.ContainsKey("费用汇总_金额(元)") ? qdz.DicData["费用汇总_金额(元)"] : "");
                    }
                }
                else if (bean.Mc.Contains("总承包服务费"))
                {
                    bean.DicData.Add("费用汇总_名称", "总承包服务费合计");
                    bean.DicData.Add("费用汇总_计费基础", "ZCBFWFHJ");
                    bean.DicData.Add("费用汇总_金额", "");
                    // Only Zcbfwf entries whose Xmlb has no "." are used. Each one appends a new
                    // row to this item's children.
                    foreach (var zcb in gc.ListQtxmEx.Where((QingBiaoData o) => o.DataType == EnumDataType.Zcbfwf && o.Xmlb.IndexOf(".") < 0))
                    {
                        var fwf = new QingBiaoData();
                        fwf.DicData.Add("费用汇总_名称", "");
                        fwf.DicData.Add("费用汇总_计费基础", "");
                        fwf.DicData.Add("费用汇总_金额", "");
                        // Any Xmlb other than "1" or "/" leaves the labels empty, but the row is
                        // still added with its Hj as the formula.
                        if (zcb.Xmlb == "1")
                        {
                            fwf.DicData["费用汇总_名称"] = "发包人发包专业工程";
                            fwf.DicData["费用汇总_计费基础"] = "ZYGCHJ";
                            fwf.DicData["费用汇总_金额"] = "ZCBFWF";
                        }
                        else if (zcb.Xmlb == "/")
                        {
                            fwf.DicData["费用汇总_名称"] = "发包人提供材料";
                            fwf.DicData["费用汇总_计费基础"] = "CLHJ";
                            fwf.DicData["费用汇总_金额"] = "ZCBFWF";
                        }
                        fwf.DicData.Add("费用汇总_计算公式", zcb.Hj.ToString());
                        bean.Children.Add(fwf);
                    }
                }
                else
                {
                    // This branch sets no 计费基础 key.
                    bean.DicData.Add("费用汇总_名称", bean.Mc);
                    bean.DicData.Add("费用汇总_金额", "");
                }
                {
                    // Numbering covers every child, including rows just appended by the 总承包服务费
                    // branch. The counter restarts at 1 for each top-level item, giving for
                    // example "1.2.1", "1.2.2".
                    int i = 1;
                    foreach (var dz in bean.Children)
                    {
                        dz.DicData.Add("费用汇总_序号", bql_zb.Xh + "."+bean.Xh+ "."+ i);
                        i++;
                    }
                    // Every top-level item gets this note, whichever branch it took.
                    bean.DicData.Add("费用汇总_说明", "暂列金额+暂估价");
                }
            }
           
        }
        /// <summary>
        /// Only strings containing "." are trimmed, because in a whole number such as "100" the
        /// trailing zeros matter. "12.500" becomes "12.5", and "3.000" becomes "3" once the bare
        /// dot is trimmed.
        /// </summary>
        string TrimNumber(object s)
        {
            if (s.ToString().IndexOf(".") != -1)
            {
                return s.ToString().Replace(@"^(-)^0*", "").TrimEnd('0').TrimEnd('.');
            }
            return s.ToString();
        }
    }

}
