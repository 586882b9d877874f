/*
 * Post-processes imported data after the base class's delayed initialisation, filling extra
 * DicData keys on the project and on unit projects. For a project it lifts one value from the
 * other-info list into Xmxx, then rebuilds QtxxList from the unit's other-info rows plus those of
 * Lb 2 entries in gGcList, each tagged with dwbh. For a unit project with Lb 3 it numbers summary
 * and fee rows hierarchically, copies fee figures onto quota rows, computes a weighted
 * main-material price per bill row and evaluates fee formulas through BiaoJiaCalc. Each
 * unit-project step does nothing for any other Lb.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Data;
using DataBaseInterFace;

namespace Alvorio.ImportMem
{
   public class Import_zhaoqing20 : Import
    {
        /// <summary>
        /// Helper used only by InitDeData, to collect the descendants of bill rows.
        /// </summary>
        DataCommon dataCommon = new DataCommon();
        #region 导入延时
        protected override void InitDelayData(DataBaseInterFace.Model.XmData xm)
        {
            base.InitDelayData(xm);


            // XmInit must run before QTXXInit: it clears QtxxList, so reversing the order would
            // wipe the list QTXXInit rebuilds.
            XmInit(xm);
            QTXXInit(xm);
        }
        /// <summary>
        /// 项目信息
        /// </summary>
        /// <param name="f"></param>
        void XmInit(DataBaseInterFace.Model.XmData f)
        {
            foreach (var qtxx in f.QtxxList)
            {
                if (qtxx.Bh == "其他信息统计")
                {
                    // If several entries carry this Bh, the last one's value wins.
                    f.Xmxx.DicData["年份"] = qtxx.DicData["申报内容及要求"];
                }
            }

            f.QtxxList.Clear();
        }
        /// <summary>
        /// 其他信息
        /// </summary>
        void QTXXInit(DataBaseInterFace.Model.XmData f)
        {
            foreach (var qtxx in f.xmdw.ListQtxx)
            {
                // Tags each row with its source's Lb as text, so after the merge below every row
                // in QtxxList carries dwbh.
                qtxx.DicData["dwbh"] = f.xmdw.Lb.ToString();
            }
            foreach (var item in from c in f.gGcList where c.Lb == 2 select c)
            {
                foreach (var q in item.ListQtxx)
                {
                    // item.Lb is always 2 here, so these rows get dwbh "2".
                    q.DicData["dwbh"] = item.Lb.ToString();
                }
                // Appends onto xmdw.ListQtxx itself, so the unit's own list grows as well as
                // QtxxList.
                f.xmdw.ListQtxx.AddRange(item.ListQtxx);
            }
            f.QtxxList.AddRange(f.xmdw.ListQtxx);
        }
        #endregion
        #region 单位工程
        protected override void InitDelayData(DataBaseInterFace.Model.Dwgc gc)
        {
            base.InitDelayData(gc);

            // Each step below acts only when gc.Lb is 3 and runs after the base class has filled
            // the unit.
            InitDwhzms(gc);
            InitGfsjms(gc);
            InitDeData(gc);
            InitJqrcj(gc);
            InitGfFy(gc);
            InitGfsjDwbh(gc);
        }

        void InitDwhzms(DataBaseInterFace.Model.Dwgc f)
        {
            if (f.Lb == 3)
            {
                int i = 0;
                //单位汇总清单的名次
                var first = f.ListDwhz.FirstOrDefault();
                if (first != null)
                {
                    // Only rows on the same Level as the first row are top level; they get ms 1,
                    // 2, 3 and so on, and InitQtxxms numbers their children beneath them.
                    foreach (var item in f.ListDwhz.Where(s => s.Level == first.Level))
                    {
                        item.DicData["ms"] = (++i).ToString();
                        InitQtxxms(item, item.DicData["ms"]);
                    }
                }
                //反查单位汇总表的上级费用

                foreach (var item in f.ListDwhz)
                {
                    // Both branches copy parentfyid from the parent of the first row of the
                    // matching list, and only when that parent holds the key; an empty list leaves
                    // the row untouched.
                    if (item.DicData["fylb"] == "分部分项" && f.ListFbfx.Count > 0)
                    {
                        var a = f.ListFbfx.FirstOrDefault();
                        if (a.Parent.DicData.ContainsKey("parentfyid"))
                        {
                            item.DicData["parentfyid"] = a.Parent.DicData["parentfyid"];
                        }
                    }
                    else if (item.DicData["fylb"] == "措施项目" && f.ListCsxm.Count > 0)
                    {
                        var a = f.ListCsxm.FirstOrDefault();

                        if (a.Parent.DicData.ContainsKey("parentfyid"))
                        {
                            item.DicData["parentfyid"] = a.Parent.DicData["parentfyid"];
                        }
                    }
                }

            }
        }

        void InitGfsjms(DataBaseInterFace.Model.Dwgc f)
        {
            if (f.Lb == 3)
            {
                int i = 0;
                //规费税金的名次
                var first = f.ListGfsj.FirstOrDefault();
                if (first != null)
                {
                    foreach (var item in f.ListGfsj.Where(s => s.Level == first.Level))
                    {
                        item.DicData["ms"] = (++i).ToString();
                        InitQtxxms(item, item.DicData["ms"]);
                    }
                }
            }

        }
        /// <summary>
        /// Recursively writes dotted positions into every descendant's ms: with qdms "2", children
        /// become "2.1" and "2.2" and a grandchild "2.1.1"; an empty qdms starts plain numbering at
        /// "1".
        /// </summary>
        static void InitQtxxms(DataBaseInterFace.Model.QingBiaoData qd, string qdms)
        {
            int i = 0;
            foreach (var qtxx in qd.Children)
            {
                i++;
                qtxx.DicData["ms"] = qdms == "" ? i.ToString() : qdms + "." + i;
                InitQtxxms(qtxx, qdms == "" ? i.ToString() : qdms + "." + i);
            }
        }
        void InitDeData(DataBaseInterFace.Model.Dwgc f)
        {
            if (f.Lb == 3)
            {
                // Bill rows are all QingDan rows of ListFbfx plus QingDan rows of ListCsxm with
                // Cslb 2; InitJqrcj uses the same selection.
                var listF = f.ListFbfx.Where(s => s.DataType == DataBaseInterFace.Model.EnumDataType.QingDan).ToList();
                var listC = f.ListCsxm.Where(q => q.Cslb == 2 && q.DataType == DataBaseInterFace.Model.EnumDataType.QingDan);
                listF.AddRange(listC);
                List<DataBaseInterFace.Model.QingBiaoData> de = new List<DataBaseInterFace.Model.QingBiaoData>();
                foreach (var item in listF)
                {
                    // GetAllChildren appends into the shared list, so de gathers the descendants
                    // of every selected bill row.
                    dataCommon.GetAllChildren(item, ref de);
                }
                foreach (var item in de.Where(s => s.DataType == DataBaseInterFace.Model.EnumDataType.De))
                {
                    // The else-if chain means the first matching substring decides the key: a Bh
                    // containing both 小计 and 合计 lands in rcje, never hjje.
                    foreach (var q1 in item.OtherChildren)
                    {
                        if (q1.Bh.Contains("工月单价"))
                        {
                            item.DicData["gr"] = q1.Hj.ToString();
                        }
                        else if (q1.Bh.Contains("综合工日") || q1.Bh.Contains("定额工日"))
                        {
                            item.DicData["dededs"] = q1.Hj.ToString();
                        }

                        else if (q1.Bh.Contains("机械管理"))
                        {
                            item.DicData["gls"] = q1.Hj.ToString();
                        }
                        else if (q1.Bh.Contains("小计"))
                        {
                            item.DicData["rcje"] = q1.Hj.ToString();
                        }
                        else if (q1.Bh.Contains("合计"))
                        {
                            item.DicData["hjje"] = q1.Hj.ToString();
                        }
                        else if (q1.Bh.Contains("含税"))
                        {
                            item.DicData["htje"] = q1.Hj.ToString();
                        }
                    }
                    // rcbl1 is the quota quantity per unit of its bill row, found one or two
                    // levels up; Sl 5 under a bill Sl of 10 gives "0.5", a bill Sl of 0 gives "0",
                    // and with no QingDan at either level the key is not set.
                    if (item.Parent.DataType == DataBaseInterFace.Model.EnumDataType.QingDan)
                    {
                        item.DicData["rcbl1"] = item.Parent.Sl == 0 ? "0" : (item.Sl / item.Parent.Sl).ToString();
                    }
                    else if (item.Parent.Parent.DataType == DataBaseInterFace.Model.EnumDataType.QingDan)
                    {
                        item.DicData["rcbl1"] = item.Parent.Parent.Sl == 0 ? "0" : (item.Sl / item.Parent.Parent.Sl).ToString();
                    }
                }
            }
        }
        void InitJqrcj(DataBaseInterFace.Model.Dwgc f)
        {
            if (f.Lb == 3)
            {
                var listF = f.ListFbfx.Where(s => s.DataType == DataBaseInterFace.Model.EnumDataType.QingDan).ToList();
                var listC = f.ListCsxm.Where(q => q.Cslb == 2 && q.DataType == DataBaseInterFace.Model.EnumDataType.QingDan);
                // Qualifying entries have unit 元, the jqrcjbz key and category 主材; the query is
                // lazy and runs again for each resource below.
                var listR = f.ListRcjhzMx.Where(q => q.Dw == "元" && q.DicData.ContainsKey("jqrcjbz") && q.Rcjlb == "主材");
                listF.AddRange(listC);
                foreach (var item in listF)
                {
                    decimal jine = 0;
                    decimal sl = 0;
                    foreach (var rcj in item.ListRcj)
                    {
                        // Each summary entry with the same RcjId adds once, so duplicate entries
                        // count the quantity again.
                        foreach (var rcjfx in listR.Where(o => o.RcjId == rcj.RcjId))
                        {
                            jine += (rcj.Sl * rcjfx.Dj);
                            sl += rcj.Sl;
                        }
                    }
                    // jqrcj is the quantity-weighted mean price: Sl 2 at Dj 10 and Sl 3 at Dj 20
                    // give (20 + 60) / 5 = 16; with no match it is an empty string rather than 0.
                    if (sl == 0)
                    {
                        item.DicData["jqrcj"] = "";
                    }
                    else
                    {
                        item.DicData["jqrcj"] = (jine / sl).ToString();
                    }
                }
            }
        }
        void InitGfFy(DataBaseInterFace.Model.Dwgc f)
        {
            if (f.Lb == 3)
            {
                // The first 规费 summary row supplies the formula (fl) and a percentage (fy);
                // without such a row CalcQD gets an empty string, returns 0, and nothing is
                // stored.
                var first = f.ListDwhz.Where(s => s.Fylb == "规费").FirstOrDefault();
                string flcal = "";
                if (first != null)
                {
                    flcal = first.DicData["fl"];
                }
                decimal de = CalcQD(flcal, f.ListDwhz);
                decimal vf = 0;
                if (first != null)
                {
                    decimal.TryParse(Convert.ToString(first.DicData["fy"]), out vf);
                }
                //费率
                if (vf != 0)
                {
                    // A zero or unparsable fy leaves the formula result unscaled; otherwise fy is
                    // a percentage, so a base of 1000 with fy 3.5 gives 35.
                    de = de * vf / 100;
                }
                if (first != null)
                {
                    first.DicData["fy1"] = de.ToString();
                }

                // For the three 规费项目表 categories the formula text is the row's fymc, and the
                // result is stored without any rate.
                foreach (var item in f.ListGfsj.Where(s => s.Fylb == "规费项目表" || s.Fylb == "规费项目表二" || s.Fylb == "规费项目表三"))
                {
                    flcal = item.DicData["fymc"];
                    de = CalcQD(flcal, f.ListDwhz);
                    item.DicData["fy1"] = de.ToString();
                }

            }
        }
        /// <summary>
        /// Turns a fee formula written with summary-row names into an expression for BiaoJiaCalc
        /// and returns its value rounded to 2 decimals, halves away from zero; an empty formula
        /// yields 0.
        /// </summary>
        decimal CalcQD(string fl, List<DataBaseInterFace.Model.QingBiaoData> qBiaoDatas)
        {
            decimal de = 0;
            // Full-width brackets are dropped first, then the fixed words are rewritten in
            // sequence, so each replacement sees the output of the earlier ones; the 占 prefix
            // marks tokens that are later wrapped instead of looked up.
            fl = fl.Replace("（", "");
            fl = fl.Replace("）", "");
            fl = fl.Replace("工日单价", "（");
            fl = fl.Replace("人工费", "）");
            fl = fl.Replace("材料费", "占材料费");
            fl = fl.Replace("省师费", "占工和费");
            fl = fl.Replace("混凝土搅拌费", "占混凝土搅拌费");
            fl = fl.Replace("机械费", "占机械费");
            if (fl != "")
            {
                var vd = fl.Split(new char[] { '+', '-', '*', '/', '(', ')' });
                var a = new DataBaseInterFace.BiaoJiaCalc();
                int le = 0;
                foreach (var item1 in vd)
                {
                    // Tokens come from splitting on ASCII operators and brackets; any token
                    // containing a digit is kept as written.
                    if (item1.ToString() != "" && !new Regex(@"\d+(\.\d+)?").IsMatch(item1))
                    {
                        string subst = "0";
                        if (new Regex("占(.*?)").IsMatch(item1))
                        {
                            subst = "（" + item1.Replace("占", "") + "）";
                        }
                        else
                        {
                            // Other tokens are matched to a summary row by exact Fylb after
                            // trimming; the first match's hj replaces them, and an unmatched name
                            // becomes 0.
                            var l = qBiaoDatas.Where(s => s.Fylb == item1.Trim());
                            if (l.Count() > 0)
                            {
                                subst = "（" + Convert.ToString(l.FirstOrDefault().DicData["hj"]) + "）";
                            }
                        }
                        // The search starts at le, past the previous substitution, so inserted
                        // text is not matched again; for 分部分项+措施项目 with hj 100 and 50, the first
                        // token at 0 becomes （100）, le moves to 5, the second is found at 6,
                        // giving （100）+（50）.
                        var c = fl.IndexOf(item1, le);
                        fl = fl.Substring(0, c + item1.Length).Replace(item1, subst) + fl.Substring(c + item1.Length);
                        le = c + subst.Length;
                    }
                }
                de = Math.Round(Convert.ToDecimal(a.GetValue(fl)), 2, MidpointRounding.AwayFromZero);
            }
            return de;
        }

        void InitGfsjDwbh(DataBaseInterFace.Model.Dwgc f)
        {
            if (f.Lb == 3)
            {
                // Marks the same three 规费项目表 categories that InitGfFy evaluates with dwbh "a".
                foreach (var item in f.ListGfsj.Where(s => s.Fylb == "规费项目表" || s.Fylb == "规费项目表二" || s.Fylb == "规费项目表三"))
                {
                    item.DicData["dwbh"] = "a";
                }
            }
        }
        #endregion
    }
}
