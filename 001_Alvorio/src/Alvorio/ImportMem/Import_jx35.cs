/*
 * Adjusts imported quantity-bill data for one regional format and derives fee check amounts for
 * each unit and for the whole project. For each unit it first calls the base step. It then prunes
 * and rewrites other-item rows, reclassifies some measure rows, and rolls up the ListRcj entries
 * of each QingDan row. Next it recomputes the 利润, 人工费, 材料费, 差价, 其他项目费, 税金 and 管理费 amounts from the
 * 000103/000104 breakdown rows and rate tables. The results go into the unit's DicData and into
 * new TypeD rows, and each unit adds to four instance totals. At project level the totals are
 * zeroed, base.InitDelayData runs, and 除以十一平 turns the totals into the same figures for xm.xmdw.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System.Data.Common;
using DataBaseInterFace;
using DataBaseInterFace.Model;

namespace Alvorio.ImportMem
{
    public class Import_jx35 : Import
    {
        /// <summary>
        /// Supplies GetDataList, which 单位工程_hzRcj29 uses to fetch a unit's 000103 and 000104 rows;
        /// one instance is created per importer.
        /// </summary>
        DataCommon dataCommon;
        public Import_jx35()
        {
            dataCommon = new DataCommon();
        }
        /// <summary>
        /// Running totals across units, added to by 单位工程_hzRcj29 and read by 除以十一平. They are
        /// instance state: InitDelayData(XmData) zeroes them, so one importer instance cannot
        /// process two projects at the same time without mixing totals.
        /// </summary>
        decimal clfTotal = 0m;
        decimal sjTotal = 0m;
        decimal cjQtxmTotal = 0m;
        decimal lrRgfTotal = 0m;
        /// <summary>
        /// Project-level hook. The order of its steps matters: normalise gcbzmc, reset the totals,
        /// run the base step, then build the project figures from the totals.
        /// </summary>
        protected override void InitDelayData(XmData xm)
        {
            // Folds three gcbzmc values into 房屋建筑工程 on the project info; any other value is left
            // unchanged.
            if (
            (xm.Xmxx.DicData["gcbzmc"] == "房屋建筑和市政工程" 
            || xm.Xmxx.DicData["gcbzmc"] == "通用安装工程" 
            || xm.Xmxx.DicData["gcbzmc"] == "市政工程"))
            {
                xm.Xmxx.DicData["gcbzmc"] = "房屋建筑工程";
            }
            // The reset must come before base.InitDelayData so that amounts left from an earlier
            // project on the same instance do not leak into this one.
            clfTotal = 0m;
            sjTotal = 0m;
            cjQtxmTotal = 0m;
            lrRgfTotal = 0m;
            base.InitDelayData(xm);
            // Runs after base.InitDelayData so the four totals reflect all unit processing done by
            // then; calling it earlier would write figures built from zeroed totals into xm.xmdw.
            除以十一平(xm);
        }
        protected override void InitDelayData(Dwgc gc)
        {
            // Order matters here. 建设项目_csChange3 moves some measure rows to Cslb 1 and DataType
            // Cs. That takes them out of the QingDan filter in 单位工程_createPeoperty14 and out of
            // both Cslb-filtered passes in 单位工程_hzRcj29.
            base.InitDelayData(gc);
            项目综合_qtxm2EXChange(gc);
            建设项目_csChange3(gc);
            单位工程_createPeoperty14(gc);
            单位工程_hzRcj29(gc);
        }
        void 项目综合_qtxm2EXChange(Dwgc f)
        {
            // Only units with Lb 3 are touched; units at any other level return unchanged.
            if (f.Lb != 3)
                return;
            List<QingBiaoData> qtxmList = f.ListQtxm;
            // The ToList snapshot lets rows be removed from qtxmList inside the loop without
            // breaking the enumeration. Rows with Xmlb C and an empty or null Mc are dropped; rows
            // of any other Xmlb stay even when Mc is empty.
            foreach (var s in qtxmList.Where(o =>
            o.Xmlb == "C"
            && string.IsNullOrEmpty(o.DicData["Mc"])).ToList())
            {
                qtxmList.Remove(s);
            }
            // Each Zlje row takes its Je from the contentExpression of its first child. With no
            // children, the ?. operator yields null and Je becomes null.
            foreach (var s in f.ListQtxmEx.Where(o => o.DataType == EnumDataType.Zlje).ToList())
            {
                s.DicData["Je"] = s.Children.FirstOrDefault()?.DicData["contentExpression"];
            }
        }
        void 建设项目_csChange3(Dwgc f)
        {
            // Each top-level measure row with Lb "2" becomes a Cs row with Cslb 1; rows with other
            // Lb values keep their type and Cslb. Children are not scanned.
            foreach (QingBiaoData ss in f.ListCsxm)
            {
                if (ss.Lb == "2")
                {
                    ss.DataType = EnumDataType.Cs;
                    ss.Cslb = 1;
                }
            }
        }
        void 单位工程_createPeoperty14(Dwgc f)
        {
            // Union drops rows present in both lists, so a QingDan row shared by ListFbfx and
            // ListCsxm is processed once. Each QingDan row gets its own codeHashTable, so entries
            // are merged only within one QingDan row.
            foreach (var q in f.ListFbfx.Union(f.ListCsxm).Where(o => o.DataType == EnumDataType.QingDan).ToList())
            {
                Hashtable codeHashTable = new Hashtable();
                foreach (var b in q.Children.Where(o => o.DataType == EnumDataType.De))
                {
                    foreach (var rcj in b.ListRcj)
                    {
                        var t = new { rcj = rcj };
                        // Entries are merged by Mc, Gg and Dw joined with |; for example Mc A, Gg
                        // B and Dw C give A|B|C. Two entries that differ only in other fields
                        // collapse into one.
                        string code = t.rcj.Mc + "|" + t.rcj.Gg + "|" + t.rcj.Dw;
                        // Quantity per QingDan unit: the De share b.Sl / q.Sl rounded to 6 places,
                        // times the entry's Sl, rounded to 3 places half away from zero. Example:
                        // b.Sl 2, q.Sl 4 and rcj.Sl 3 give 0.5 × 3 = 1.5. A QingDan quantity of 0
                        // yields 0 instead of a division by zero.
                        decimal value = q.Sl == 0 ? 0 : Math.Round(Math.Round(b.Sl / q.Sl, 6, MidpointRounding.AwayFromZero) * t.rcj.Sl, 3, MidpointRounding.AwayFromZero);
                        t.rcj.DicData.Add("createPeoperty1", value.ToString());
                        // First occurrence of a key: the entry object itself is appended to the
                        // QingDan row's ListRcj and keeps its own createPeoperty1 value.
                        if (!codeHashTable.ContainsKey(code))
                        {
                            codeHashTable.Add(code, "");
                            q.ListRcj.Add(t.rcj);
                        }
                        else
                        {
                            // Later occurrence: the value is added onto the first entry in
                            // q.ListRcj with the same three fields. For example, values 1.5 and
                            // then 0.75 leave 2.25 on the first entry. The later entry keeps its
                            // own 0.75 but is not appended.
                            decimal baseValue = Convert.ToDecimal(q.ListRcj.Where(o => o.Mc == t.rcj.Mc && o.Gg == t.rcj.Gg && o.Dw == t.rcj.Dw).FirstOrDefault().DicData["createPeoperty1"]);
                            baseValue += value;
                            q.ListRcj.Where(o => o.Mc == t.rcj.Mc && o.Gg == t.rcj.Gg && o.Dw == t.rcj.Dw).FirstOrDefault().DicData["createPeoperty1"] = baseValue.ToString();
                        }
                    }
                }
            }
        }
        void 单位工程_hzRcj29(Dwgc f)
        {
            // Only Lb 3 units get the fee recalculation; for other units nothing is added to
            // DicData or ListQtxmEx.
            if (f.Lb == 3)
            {
                string Bh = f.Bh;
                string Mc = f.Mc;
                string Zy = f.Zy;
                // gcbzmc selects the tax-method branches below (一般计税方式 and 1.6). hjdMc is the
                // district key for the management-fee and tax rates. GHYT is passed to
                // GetPolicyRate as its district argument.
                string gcbzmc = f.DicData["gcbzmc"];
                string QuXian = f.DicData["hjdMc"];
                string SJDQ = f.DicData["GHYT"];
                // Fl of the first summary row with Fylb A, or 0 when there is none; it is used
                // only as the selector passed to GetSjRate.
                decimal Zlje = f.ListDwhz.Where(o => o.Fylb == "A").FirstOrDefault() == null ? 0m : f.ListDwhz.Where(o => o.Fylb == "A").FirstOrDefault().Fl;
                // zhsrgf, gtsrgf and glfSum are reused for each 专业 in the loop below. The *Je
                // variables hold amounts already present in ListQtxmEx, the *Cost variables hold
                // the amounts recomputed here, and all start at 0.
                decimal zhsrgf = 0m;
                decimal gtsrgf = 0m;
                decimal glfSum = 0m;
                decimal qtxmfJe = 0m;
                decimal qtxmfCost = 0m;
                decimal cjCost = 0m;
                decimal lrJe = 0m;
                decimal lrCost = 0m;
                decimal rgfJe = 0m;
                decimal rgfCost = 0m;
                decimal clfJe = 0m;
                decimal clfCost = 0m;
                decimal sjJe = 0m;
                decimal sjCost = 0m;
                decimal glfJe = 0m;
                decimal glfCost = 0m;

                // Existing TypeA rows named after one of the seven fees. Their Hj become the Je
                // values written into the new rows. A fee with no row stays 0, and when a fee has
                // several rows only the first counts.
                var qtfList = f.ListQtxmEx.Where(o => o.DataType == EnumDataType.TypeA && (o.Mc == "其他项目费" || o.Mc == "差价" || o.Mc == "利润" || o.Mc == "人工费" || o.Mc == "材料费" || o.Mc == "税金" || o.Mc == "管理费")).ToList();
                if (qtfList.Count > 0)
                {
                    qtxmfJe = qtfList.Where(o => o.Mc == "其他项目费").FirstOrDefault() == null ? 0 : qtfList.Where(o => o.Mc == "其他项目费").FirstOrDefault().Hj;
                    lrJe = qtfList.Where(o => o.Mc == "利润").FirstOrDefault() == null ? 0 : qtfList.Where(o => o.Mc == "利润").FirstOrDefault().Hj;
                    rgfJe = qtfList.Where(o => o.Mc == "人工费").FirstOrDefault() == null ? 0 : qtfList.Where(o => o.Mc == "人工费").FirstOrDefault().Hj;
                    clfJe = qtfList.Where(o => o.Mc == "材料费").FirstOrDefault() == null ? 0 : qtfList.Where(o => o.Mc == "材料费").FirstOrDefault().Hj;
                    sjJe = qtfList.Where(o => o.Mc == "税金").FirstOrDefault() == null ? 0 : qtfList.Where(o => o.Mc == "税金").FirstOrDefault().Hj;
                    glfJe = qtfList.Where(o => o.Mc == "管理费").FirstOrDefault() == null ? 0 : qtfList.Where(o => o.Mc == "管理费").FirstOrDefault().Hj;
                }
                // Scratch rate, reassigned before every use. Each value is a lookup result divided
                // by 100, sometimes multiplied by 1.06 first.
                decimal SJDQFj = 0m;
                // Accumulators keyed by DINGEZY for the Cslb 0 pass. 1 and 2 hold the C-row and
                // D-row sums times the item quantity. 3 and 5 hold those sums after the
                // management-fee rate. 4 holds the rate applied to C plus D. The rgchj_*
                // dictionaries mirror them for the Cslb 2 pass.
                Dictionary<string, decimal> RGCHJ_zonghejisuan1 = new Dictionary<string, decimal>();
                Dictionary<string, decimal> RGCHJ_zonghejisuan2 = new Dictionary<string, decimal>();
                Dictionary<string, decimal> RGCHJ_zonghejisuan3 = new Dictionary<string, decimal>();
                Dictionary<string, decimal> RGCHJ_zonghejisuan4 = new Dictionary<string, decimal>();
                Dictionary<string, decimal> RGCHJ_zonghejisuan5 = new Dictionary<string, decimal>();
                // Counter for the RGFL tags; it restarts at 1 for the second pass.
                int csRgcs = 1;
                // 000103 rows whose parent is a QingDan with Cslb 0. Each gets an RGFL tag made of
                // its Bh plus a running number, so successive rows with Bh X become X_1 and X_2
                // and stay distinct when children are matched to them.
                List<QingBiaoData> rgfList = dataCommon.GetDataList(f, "000103", "", "").Where(p => p.Parent.DataType == EnumDataType.QingDan && p.Parent.Cslb == 0).ToList();
                foreach (var rgfItem in rgfList)
                {
                    rgfItem.DicData.Add("RGFL", rgfItem.Bh + "_" + (csRgcs++));
                }
                // 000104 rows sit one level deeper. Their grandparent is the QingDan, and their
                // parent is matched back to a 000103 row through the parent's RGFL and DINGEZY
                // tags.
                List<QingBiaoData> rgfbhList = dataCommon.GetDataList(f, "000104", "", "").Where(p => p.Parent.Parent.DataType == EnumDataType.QingDan && p.Parent.Parent.Cslb == 0).ToList();
                foreach (var rgfItem in rgfList)
                {
                    // DINGEZY keys every accumulator. An item whose DINGEZY is not in the fixed
                    // list further down is summed but never read back.
                    var tempItem = new { QY = rgfItem.DicData["DINGEZY"], RGF = rgfItem.DicData["RGFL"], Bh = rgfItem.Parent.Bh };
                    decimal zhgfjsCost = 0m;
                    decimal rgfhjCost = 0m;
                    decimal rgfbhxhjcost = 0m;
                    // C-type children of this item: same QingDan Bh, same RGFL and same DINGEZY.
                    List<QingBiaoData> tempRgfbhXhList = rgfbhList.Where(o => o.Parent.Parent.Bh == tempItem.Bh && o.Parent.DicData["RGFL"] == tempItem.RGF && o.Parent.DicData["DINGEZY"] == tempItem.QY && o.Lb == "C").ToList();
                    // The management-fee rate depends on DINGEZY, the unit's district and gcbzmc;
                    // it is 0 for any district the table does not list.
                    SJDQFj = GetFJSFL35(tempItem.QY, QuXian, "其中：管理费", gcbzmc) / 100m;
                    foreach (var rgfbhItem in tempRgfbhXhList)
                    {
                        // Sum of unit price times quantity; for example Dj 10 with Sl 2.5 plus Dj
                        // 4 with Sl 1 gives 29.
                        zhgfjsCost += rgfbhItem.Dj * rgfbhItem.Sl;
                    }
                    rgfhjCost = Math.Round(zhgfjsCost, 2, MidpointRounding.AwayFromZero);
                    if (!RGCHJ_zonghejisuan3.ContainsKey(tempItem.QY))
                        RGCHJ_zonghejisuan3[tempItem.QY] = 0m;
                    zhgfjsCost = Math.Round(zhgfjsCost, 2, MidpointRounding.AwayFromZero);
                    // The rate is applied to the rounded per-unit sum, the result is rounded, then
                    // scaled by the item quantity and rounded again. With 29, a rate of 0.0184 and
                    // Sl 3: 29 × 0.0184 = 0.5336 → 0.53, then × 3 = 1.59.
                    RGCHJ_zonghejisuan3[tempItem.QY] = RGCHJ_zonghejisuan3[tempItem.QY] + Math.Round(Math.Round(zhgfjsCost * SJDQFj, 2, MidpointRounding.AwayFromZero) * rgfItem.Sl, 2, MidpointRounding.AwayFromZero);
                    if (!RGCHJ_zonghejisuan1.ContainsKey(tempItem.QY))
                        RGCHJ_zonghejisuan1[tempItem.QY] = 0m;
                    // Unrated C amount times the item quantity, for example 29 × 3 = 87.
                    RGCHJ_zonghejisuan1[tempItem.QY] = RGCHJ_zonghejisuan1[tempItem.QY] + Math.Round(zhgfjsCost * rgfItem.Sl, 2, MidpointRounding.AwayFromZero);
                    // Reset so the same variable can sum the D rows next; rgfhjCost keeps the C
                    // sum for the combined rate below.
                    zhgfjsCost = 0;
                    List<QingBiaoData> tempRgfbhXhList1 = rgfbhList.Where(o => o.Parent.Parent.Bh == tempItem.Bh && o.Parent.DicData["RGFL"] == tempItem.RGF && o.Parent.DicData["DINGEZY"] == tempItem.QY && o.Lb == "D").ToList();
                    foreach (var rgfbhItem in tempRgfbhXhList1)
                    {
                        zhgfjsCost += rgfbhItem.Dj * rgfbhItem.Sl;
                    }
                    rgfbhxhjcost = Math.Round(zhgfjsCost, 2, MidpointRounding.AwayFromZero);
                    if (!RGCHJ_zonghejisuan5.ContainsKey(tempItem.QY))
                        RGCHJ_zonghejisuan5[tempItem.QY] = 0m;
                    zhgfjsCost = Math.Round(zhgfjsCost, 2, MidpointRounding.AwayFromZero);
                    // D-row sum after the management-fee rate, with the same rounding steps as the
                    // C-row value in RGCHJ_zonghejisuan3.
                    RGCHJ_zonghejisuan5[tempItem.QY] = RGCHJ_zonghejisuan5[tempItem.QY] + Math.Round(Math.Round(zhgfjsCost * SJDQFj, 2, MidpointRounding.AwayFromZero) * rgfItem.Sl, 2, MidpointRounding.AwayFromZero);
                    if (!RGCHJ_zonghejisuan4.ContainsKey(tempItem.QY))
                        RGCHJ_zonghejisuan4[tempItem.QY] = 0m;
                    // Rate applied to the combined C and D sums, so the rate step is rounded once
                    // on the total rather than on each part.
                    RGCHJ_zonghejisuan4[tempItem.QY] = RGCHJ_zonghejisuan4[tempItem.QY] + Math.Round(Math.Round((rgfhjCost + rgfbhxhjcost) * SJDQFj, 2, MidpointRounding.AwayFromZero) * rgfItem.Sl, 2, MidpointRounding.AwayFromZero);
                    if (!RGCHJ_zonghejisuan2.ContainsKey(tempItem.QY))
                        RGCHJ_zonghejisuan2[tempItem.QY] = 0m;
                    // zhgfjsCost now holds the rounded D sum, so this adds the unrated D amount
                    // times the item quantity.
                    RGCHJ_zonghejisuan2[tempItem.QY] = RGCHJ_zonghejisuan2[tempItem.QY] + Math.Round(zhgfjsCost * rgfItem.Sl, 2, MidpointRounding.AwayFromZero);
                }
                var rgchj_zhgfjs = new Dictionary<string, decimal>();
                var rgchj_zhfj = new Dictionary<string, decimal>();
                var rgchj_zhrgcb = new Dictionary<string, decimal>();
                var rgchj_gtfjs = new Dictionary<string, decimal>();
                var rgchj_gtrgcb = new Dictionary<string, decimal>();
                // Second pass with the same calculations, for 000103 rows under QingDan rows with
                // Cslb 2. Rows moved to Cslb 1 by 建设项目_csChange3 fall into neither pass.
                List<QingBiaoData> skMcList = dataCommon.GetDataList(f, "000103", "", "").Where(p => p.Parent.DataType == EnumDataType.QingDan && p.Parent.Cslb == 2).ToList();
                csRgcs = 1;
                foreach (QingBiaoData sdMentry in skMcList)
                {
                    // Tags restart at _1 here. The two passes still stay apart because the child
                    // lists are also filtered by the grandparent's Cslb.
                    sdMentry.DicData.Add("RGFL", sdMentry.Bh + "_" + (csRgcs++));
                }
                List<QingBiaoData> skBhList = dataCommon.GetDataList(f, "000104", "", "").Where(p => p.Parent.Parent.DataType == EnumDataType.QingDan && p.Parent.Parent.Cslb == 2).ToList();
                foreach (QingBiaoData sdMentry in skMcList)
                {
                    var csItem = new { QY = sdMentry.DicData["DINGEZY"], RGF = sdMentry.DicData["RGFL"], Bh = sdMentry.Parent.Bh };
                    decimal zhgfjsCost = 0m;
                    decimal zhfjCost = 0m;
                    decimal zhrgcbCost = 0m;
                    List<QingBiaoData> zhgfymxList = skBhList.Where(o => o.Parent.Parent.Bh == csItem.Bh && o.Parent.DicData["RGFL"] == csItem.RGF && o.Parent.DicData["DINGEZY"] == csItem.QY && o.Lb == "C").ToList();
                    SJDQFj = GetFJSFL35(csItem.QY, QuXian, "其中：管理费", gcbzmc) / 100m;
                    foreach (var zhgfymx in zhgfymxList)
                    {
                        zhgfjsCost += zhgfymx.Dj * zhgfymx.Sl;
                    }
                    zhfjCost = Math.Round(zhgfjsCost, 2, MidpointRounding.AwayFromZero);
                    if (!rgchj_zhfj.ContainsKey(csItem.QY))
                        rgchj_zhfj[csItem.QY] = 0m;
                    zhgfjsCost = Math.Round(zhgfjsCost, 2, MidpointRounding.AwayFromZero);
                    // Cslb 2 counterpart of RGCHJ_zonghejisuan3: C-row sum after the
                    // management-fee rate, times the item quantity.
                    rgchj_zhfj[csItem.QY] = rgchj_zhfj[csItem.QY] + Math.Round(Math.Round(zhgfjsCost * SJDQFj, 2, MidpointRounding.AwayFromZero) * sdMentry.Sl, 2, MidpointRounding.AwayFromZero);
                    if (!rgchj_zhgfjs.ContainsKey(csItem.QY))
                        rgchj_zhgfjs[csItem.QY] = 0m;
                    rgchj_zhgfjs[csItem.QY] = rgchj_zhgfjs[csItem.QY] + Math.Round(zhgfjsCost * sdMentry.Sl, 2, MidpointRounding.AwayFromZero);
                    zhgfjsCost = 0;
                    List<QingBiaoData> zhgfymxList1 = skBhList.Where(o => o.Parent.Parent.Bh == csItem.Bh && o.Parent.DicData["RGFL"] == csItem.RGF && o.Parent.DicData["DINGEZY"] == csItem.QY && o.Lb == "D").ToList();
                    foreach (var zhgfymx in zhgfymxList1)
                    {
                        zhgfjsCost += zhgfymx.Dj * zhgfymx.Sl;
                    }
                    zhrgcbCost = Math.Round(zhgfjsCost, 2, MidpointRounding.AwayFromZero);
                    if (!rgchj_zhrgcb.ContainsKey(csItem.QY))
                        rgchj_zhrgcb[csItem.QY] = 0m;
                    zhgfjsCost = Math.Round(zhgfjsCost, 2, MidpointRounding.AwayFromZero);
                    rgchj_zhrgcb[csItem.QY] = rgchj_zhrgcb[csItem.QY] + Math.Round(Math.Round(zhgfjsCost * SJDQFj, 2, MidpointRounding.AwayFromZero) * sdMentry.Sl, 2, MidpointRounding.AwayFromZero);
                    if (!rgchj_gtrgcb.ContainsKey(csItem.QY))
                        rgchj_gtrgcb[csItem.QY] = 0m;
                    // Counterpart of RGCHJ_zonghejisuan4. It rates zhfjCost plus zhrgcbCost, the
                    // rounded C and D sums of this item.
                    rgchj_gtrgcb[csItem.QY] = rgchj_gtrgcb[csItem.QY] + Math.Round(Math.Round((zhfjCost + zhrgcbCost) * SJDQFj, 2, MidpointRounding.AwayFromZero) * sdMentry.Sl, 2, MidpointRounding.AwayFromZero);
                    if (!rgchj_gtfjs.ContainsKey(csItem.QY))
                        rgchj_gtfjs[csItem.QY] = 0m;
                    rgchj_gtfjs[csItem.QY] = rgchj_gtfjs[csItem.QY] + Math.Round(zhgfjsCost * sdMentry.Sl, 2, MidpointRounding.AwayFromZero);
                }
                // Fixed list of 专业 keys read back from both passes; each iteration adds that 专业's
                // share to the unit amounts. A missing key is first set to 0, so a 专业 with no
                // items contributes nothing.
                foreach (string DingEZY in new string[] { "电子与智能化工程", "园林绿化工程", "道路照明工程", "道路工程", "房屋建筑工程", "市政管网工程", "市政道路工程", "市政园林工程", "市政排排水工程", "通用安装工程", "房屋建筑与装饰工程", "市政桥梁工程", "市政隧道工程", "其它", "安装绿化工程" })
                {
                    // For these three keys the material fee is skipped, and neither the 1.6 × 1.06
                    // branch nor the GetPolicyRate branch applies.
                    bool isJsfsZy = DingEZY == "其它" || DingEZY == "安装绿化工程" || DingEZY == "房屋建筑与装饰工程";
                    // For these two keys 差价, 其他项目费 and 管理费 use the C plus D base; every other key
                    // uses only the C-based amount.
                    bool isAllRgf = DingEZY == "市政园林工程" || DingEZY == "市政排排水工程";
                    if (!RGCHJ_zonghejisuan1.ContainsKey(DingEZY))
                        RGCHJ_zonghejisuan1[DingEZY] = 0m;
                    if (!rgchj_zhgfjs.ContainsKey(DingEZY))
                        rgchj_zhgfjs[DingEZY] = 0m;
                    if (!RGCHJ_zonghejisuan2.ContainsKey(DingEZY))
                        RGCHJ_zonghejisuan2[DingEZY] = 0m;
                    if (!rgchj_gtfjs.ContainsKey(DingEZY))
                        rgchj_gtfjs[DingEZY] = 0m;
                    // zhsrgf combines the C-based amounts of both passes and gtsrgf the D-based
                    // ones; profit, labour and material use their sum. Example: zhsrgf 100 and
                    // gtsrgf 20 with a 利润 rate of 8.97 give 120 × 0.0897 = 10.764 → 10.76.
                    zhsrgf = RGCHJ_zonghejisuan1[DingEZY] + rgchj_zhgfjs[DingEZY];
                    gtsrgf = RGCHJ_zonghejisuan2[DingEZY] + rgchj_gtfjs[DingEZY];
                    SJDQFj = GetFJSFL35(DingEZY, "", "利润", gcbzmc) / 100m;
                    lrCost += Math.Round((zhsrgf + gtsrgf) * SJDQFj, 2, MidpointRounding.AwayFromZero);
                    SJDQFj = GetFJSFL35(DingEZY, "", "人工费", gcbzmc) / 100m;
                    rgfCost += Math.Round((zhsrgf + gtsrgf) * SJDQFj, 2, MidpointRounding.AwayFromZero);
                    if (!isJsfsZy)
                    {
                        SJDQFj = GetFJSFL35(DingEZY, "", "材料费", gcbzmc) / 100m;
                        clfCost += Math.Round((zhsrgf + gtsrgf) * SJDQFj, 2, MidpointRounding.AwayFromZero);
                    }
                    // Under gcbzmc 1.6 the looked-up 差价 rate is multiplied by 1.06 first; for
                    // example 1.87 becomes 1.9822 before the division by 100.
                    if (!isJsfsZy && gcbzmc == "1.6")
                    {
                        SJDQFj = GetFJSFL35(DingEZY, "", "差价", gcbzmc) * 1.06m / 100m;
                    }
                    else
                    {
                        SJDQFj = GetFJSFL35(DingEZY, "", "差价", gcbzmc) / 100m;
                    }
                    if (isAllRgf)
                    {
                        // Example: zhsrgf 100, gtsrgf 20 and a rate of 0.02 add 2.40 here; the
                        // C-only branch below would add 100 × 0.02 = 2.00.
                        cjCost += Math.Round((zhsrgf + gtsrgf) * SJDQFj, 2, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        cjCost += Math.Round(zhsrgf * SJDQFj, 2, MidpointRounding.AwayFromZero);
                    }
                    if (!isJsfsZy && gcbzmc == "1.6")
                    {
                        SJDQFj = GetFJSFL35(DingEZY, "", "其他项目费", gcbzmc) * 1.06m / 100m;
                    }
                    else if (!isJsfsZy && (DingEZY == "电子与智能化工程" || DingEZY == "道路工程" || DingEZY == "园林绿化工程" || DingEZY == "市政园林工程" || DingEZY == "市政排排水工程"))
                    {
                        // GetPolicyRate receives GHYT as its district argument, the current 专业 as
                        // strGclx and the unit's Zy as code.
                        SJDQFj = GetPolicyRate(SJDQ, DingEZY, Zy) / 100m;
                    }
                    else
                    {
                        SJDQFj = GetFJSFL35(DingEZY, "", "其他项目费", gcbzmc) / 100m;
                    }
                    if (isAllRgf)
                    {
                        qtxmfCost += Math.Round((zhsrgf + gtsrgf) * SJDQFj, 2, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        qtxmfCost += Math.Round(zhsrgf * SJDQFj, 2, MidpointRounding.AwayFromZero);
                    }
                    // 管理费 is computed only under 一般计税方式; under any other method glfCost stays 0
                    // and the new 管理费 row gets jsje 0.
                    if (gcbzmc == "一般计税方式")
                    {
                        if (!RGCHJ_zonghejisuan3.ContainsKey(DingEZY))
                            RGCHJ_zonghejisuan3[DingEZY] = 0m;
                        if (!rgchj_zhfj.ContainsKey(DingEZY))
                            rgchj_zhfj[DingEZY] = 0m;
                        if (!RGCHJ_zonghejisuan5.ContainsKey(DingEZY))
                            RGCHJ_zonghejisuan5[DingEZY] = 0m;
                        if (!rgchj_zhrgcb.ContainsKey(DingEZY))
                            rgchj_zhrgcb[DingEZY] = 0m;
                        if (!RGCHJ_zonghejisuan4.ContainsKey(DingEZY))
                            RGCHJ_zonghejisuan4[DingEZY] = 0m;
                        if (!rgchj_gtrgcb.ContainsKey(DingEZY))
                            rgchj_gtrgcb[DingEZY] = 0m;
                        // zhsrgf and gtsrgf are reused here for the management-fee amounts of the
                        // C and D rows. Both are recomputed at the top of the next iteration, so
                        // nothing carries over between keys.
                        zhsrgf = RGCHJ_zonghejisuan3[DingEZY] + rgchj_zhfj[DingEZY];
                        gtsrgf = RGCHJ_zonghejisuan5[DingEZY] + rgchj_zhrgcb[DingEZY];
                        glfSum = RGCHJ_zonghejisuan4[DingEZY] + rgchj_gtrgcb[DingEZY];
                        if (isAllRgf)
                        {
                            // With isAllRgf the combined C plus D management amount is used;
                            // otherwise only the C-row amount counts.
                            glfCost += Math.Round(glfSum, 2, MidpointRounding.AwayFromZero);
                        }
                        else
                        {
                            glfCost += Math.Round(zhsrgf, 2, MidpointRounding.AwayFromZero);
                        }
                    }
                }
                // Tax rate chosen by district, gcbzmc and the Fylb A rate. It is applied unrounded
                // to every summary row of Fylb C, B, D or E. Example: a lookup of 9 gives 0.09, so
                // Hj values 1000 and 200 add 108.
                SJDQFj = GetSjRate(QuXian, gcbzmc, Zlje) / 100m;
                foreach (var item in f.ListDwhz.Where(o => o.Fylb == "C" || o.Fylb == "B" || o.Fylb == "D" || o.Fylb == "E").ToList())
                {
                    sjCost += item.Hj * SJDQFj;
                }

                // The unrounded values feed the project totals. lrRgfCost is 利润 plus 人工费, plus 材料费
                // only when the existing 材料费 row has a nonzero amount.
                decimal cjQtxmCost = cjCost + qtxmfCost;
                cjQtxmTotal += cjQtxmCost;
                decimal lrRgfCost = lrCost + rgfCost;
                // clfTotal is gated the same way, so it matches the 金额Cs values written for each
                // unit.
                if (clfJe != 0m)
                {
                    lrRgfCost += clfCost;
                    clfTotal += clfCost;
                }
                lrRgfTotal += lrRgfCost;
                sjTotal += sjCost;

                var dwhzList = f.ListDwhz.ToList();
                decimal Zzj = f.Zzj;
                // Rebuilt unit total: summary rows C + B − B's csgczj + rounded 差价/其他项目费 + D +
                // rounded profit/labour/material + rounded tax. Each Fylb uses only its first row
                // and a missing row counts as 0. Fylb E enters the tax base but is not added
                // itself.
                decimal Je = (dwhzList.Where(o => o.Fylb == "C").FirstOrDefault() == null ? 0m : dwhzList.Where(o => o.Fylb == "C").FirstOrDefault().Hj)
                    + (dwhzList.Where(o => o.Fylb == "B").FirstOrDefault() == null ? 0m : dwhzList.Where(o => o.Fylb == "B").FirstOrDefault().Hj)
                    - Convert.ToDecimal(dwhzList.Where(o => o.Fylb == "B").FirstOrDefault() == null ? "0" : dwhzList.Where(o => o.Fylb == "B").FirstOrDefault().DicData["csgczj"])
                    + Math.Round(cjQtxmCost, 2, MidpointRounding.AwayFromZero)
                    + (dwhzList.Where(o => o.Fylb == "D").FirstOrDefault() == null ? 0m : dwhzList.Where(o => o.Fylb == "D").FirstOrDefault().Hj)
                    + Math.Round(lrRgfCost, 2, MidpointRounding.AwayFromZero)
                    + Math.Round(sjCost, 2, MidpointRounding.AwayFromZero);
                // Relative gap between the rebuilt total and f.Zzj; for example Je 1000 and Zzj
                // 990 give 0.01. A zero Je leaves the gap at 0 to avoid a division by zero.
                decimal hljs = 0m;
                if (Je != 0)
                    hljs = Math.Abs(Je - Zzj) / Je;
                // Results are stored as strings, amounts rounded to 2 places and the ratio to 9.
                f.DicData.Add("csceg", Math.Round(cjQtxmCost, 2, MidpointRounding.AwayFromZero).ToString());
                f.DicData.Add("金额csdj", Math.Round(lrRgfCost, 2, MidpointRounding.AwayFromZero).ToString());
                f.DicData.Add("金额Cs", clfJe != 0m ? Math.Round(clfCost, 2, MidpointRounding.AwayFromZero).ToString() : "0");
                f.DicData.Add("金额Zs", Math.Round(sjCost, 2, MidpointRounding.AwayFromZero).ToString());
                f.DicData.Add("汇总金额", Je.ToString());
                f.DicData.Add("金额比较", Math.Round(hljs, 9, MidpointRounding.AwayFromZero).ToString());

                // The 材料费 row is added only when the existing 材料费 amount is nonzero and Zy is not
                // one of the three keys that skip material fees. The other five rows are always
                // appended, even when their amount is 0.
                if (clfJe != 0m && Zy != "房屋建筑与装饰工程" && Zy != "其它" && Zy != "安装绿化工程")
                {
                    AddQtxmEx(f, Bh, Mc, clfCost, "材料费", clfJe);
                }
                AddQtxmEx(f, Bh, Mc, lrCost, "利润", lrJe);
                AddQtxmEx(f, Bh, Mc, rgfCost, "人工费", rgfJe);
                AddQtxmEx(f, Bh, Mc, qtxmfCost, "其他项目费", qtxmfJe);
                AddQtxmEx(f, Bh, Mc, sjCost, "税金", sjJe);
                AddQtxmEx(f, Bh, Mc, glfCost, "管理费", glfJe);
            }
        }
        void AddQtxmEx(Dwgc f, string Bh, string Mc, decimal cost, string fymc, decimal je)
        {
            // Builds one TypeD other-item row for fee fymc of unit Bh/Mc. It holds the recomputed
            // amount, rounded to 2 places, as jsje next to the previously imported amount je. The
            // row is appended without checking whether a row for the same fee already exists.
            QingBiaoData qtxmData = new QingBiaoData();
            qtxmData.DicData.Add("dwgcbh", Bh);
            qtxmData.DicData.Add("dwgcmc", Mc);
            qtxmData.DicData.Add("jsje", Math.Round(cost, 2, MidpointRounding.AwayFromZero).ToString());
            qtxmData.DicData.Add("fymc", fymc);
            qtxmData.DicData.Add("Je", je.ToString());
            qtxmData.DicData.Add("xmlb", "C");
            qtxmData.DicData.Add("fylb", "C");
            qtxmData.DataType = EnumDataType.TypeD;
            f.ListQtxmEx.Add(qtxmData);
        }
        /// <summary>
        /// 取泰州各专业费用费率
        /// </summary>
        protected virtual decimal GetFJSFL35(string DingEZY, string QuXian, string Fymc, string Jsfs)
        {
            // Callers divide the result by 100. Any 专业, fee name or district not matched below
            // leaves 0. QuXian matters only for 其中：管理费, and Jsfs only for the last three 专业. The
            // method is virtual, so a subclass can supply other tables.
            decimal returnValue = 0m;
            if (DingEZY == "电子与智能化工程")
            {
                // Mixed forms such as 17 / 100m are still decimal division, giving 0.17 rather
                // than the 0 that integer division would give.
                if (Fymc == "利润")
                    returnValue = 1311m / 100m;
                else if (Fymc == "人工费")
                    returnValue = 332m / 100m;
                else if (Fymc == "材料费")
                    returnValue = (17 / 100m);
                else if (Fymc == "其中：管理费")
                {
                    // Only three districts have a management-fee rate. Any other QuXian, including
                    // the empty string callers pass for other fees, gives 0.
                    if (QuXian == "海陵区")
                        returnValue = 184m / 100m;
                    else if (QuXian == "高港区")
                        returnValue = 153m / 100m;
                    else if (QuXian == "泰兴市")
                        returnValue = 92m / 100m;
                }
                else if (Fymc == "其他项目费")
                    returnValue = 943m / 100m;
                else if (Fymc == "差价")
                    returnValue = 404m / 100m;
            }
            else if (DingEZY == "园林绿化工程")
            {
                if (Fymc == "利润")
                    returnValue = 895m / 100m;
                else if (Fymc == "人工费")
                    returnValue = 227m / 100m;
                else if (Fymc == "材料费")
                    returnValue = (11 / 100m);
                else if (Fymc == "其中：管理费")
                {
                    if (QuXian == "海陵区")
                        returnValue = 83m / 100m;
                    else if (QuXian == "高港区")
                        returnValue = 69m / 100m;
                    else if (QuXian == "泰兴市")
                        returnValue = 42m / 100m;
                }
                else if (Fymc == "其他项目费")
                    returnValue = 826m / 100m;
                else if (Fymc == "差价")
                    returnValue = 354m / 100m;
            }
            else if (DingEZY == "道路照明工程")
            {
                if (Fymc == "利润")
                    returnValue = 125m / 10m;
                else if (Fymc == "人工费")
                    returnValue = 316m / 100m;
                else if (Fymc == "材料费")
                    returnValue = (16 / 100m);
                else if (Fymc == "其中：管理费")
                {
                    if (QuXian == "海陵区")
                        returnValue = 185m / 100m;
                    else if (QuXian == "高港区")
                        returnValue = 154m / 100m;
                    else if (QuXian == "泰兴市")
                        returnValue = 93m / 100m;
                }
                else if (Fymc == "其他项目费")
                    returnValue = 862m / 100m;
                else if (Fymc == "差价")
                    returnValue = 369m / 100m;
            }
            else if (DingEZY == "道路工程")
            {
                if (Fymc == "利润")
                    returnValue = 1232m / 100m;
                else if (Fymc == "人工费")
                    returnValue = 312m / 100m;
                else if (Fymc == "材料费")
                    returnValue = (16 / 100m);
                else if (Fymc == "其中：管理费")
                {
                    if (QuXian == "海陵区")
                        returnValue = 284m / 100m;
                    else if (QuXian == "高港区")
                        returnValue = 236m / 100m;
                    else if (QuXian == "泰兴市")
                        returnValue = 142m / 100m;
                }
                else if (Fymc == "其他项目费")
                    returnValue = 673m / 100m;
                else if (Fymc == "差价")
                    returnValue = 289m / 100m;
            }
            else if (DingEZY == "房屋建筑工程")
            {
                if (Fymc == "利润")
                    returnValue = 897m / 100m;
                else if (Fymc == "人工费")
                    returnValue = 227m / 100m;
                else if (Fymc == "材料费")
                    returnValue = (11 / 100m);
                else if (Fymc == "其中：管理费")
                {
                    if (QuXian == "海陵区")
                        returnValue = 218m / 100m;
                    else if (QuXian == "高港区")
                        returnValue = 181m / 100m;
                    else if (QuXian == "泰兴市")
                        returnValue = 109m / 100m;
                }
                else if (Fymc == "其他项目费")
                    returnValue = 436m / 100m;
                else if (Fymc == "差价")
                    returnValue = 187m / 100m;
            }
            else if (DingEZY == "市政管网工程")
            {
                if (Fymc == "利润")
                    returnValue = 1423m / 100m;
                else if (Fymc == "人工费")
                    returnValue = 360m / 100m;
                else if (Fymc == "材料费")
                    returnValue = (18 / 100m);
                else if (Fymc == "其中：管理费")
                {
                    if (QuXian == "海陵区")
                        returnValue = 111m / 100m;
                    else if (QuXian == "高港区")
                        returnValue = 92m / 100m;
                    else if (QuXian == "泰兴市")
                        returnValue = 56m / 100m;
                }
                else if (Fymc == "其他项目费")
                    returnValue = 522m / 100m;
                else if (Fymc == "差价")
                    returnValue = 224m / 100m;
            }
            else if (DingEZY == "市政道路工程")
            {
                if (Fymc == "利润")
                    returnValue = 425m / 100m;
                else if (Fymc == "人工费")
                    returnValue = 108m / 100m;
                else if (Fymc == "材料费")
                    returnValue = (5 / 100m);
                else if (Fymc == "其中：管理费")
                {
                    if (QuXian == "海陵区")
                        returnValue = 143m / 100m;
                    else if (QuXian == "高港区")
                        returnValue = 119m / 100m;
                    else if (QuXian == "泰兴市")
                        returnValue = 72m / 100m;
                }
                else if (Fymc == "其他项目费")
                    returnValue = 594m / 100m;
                else if (Fymc == "差价")
                    returnValue = 254m / 100m;
            }
            else if (DingEZY == "市政园林工程")
            {
                if (Fymc == "利润")
                    returnValue = 824m / 100m;
                else if (Fymc == "人工费")
                    returnValue = 208m / 100m;
                else if (Fymc == "材料费")
                    returnValue = (1 / 10m);
                else if (Fymc == "其中：管理费")
                {
                    if (QuXian == "海陵区")
                        returnValue = 92m / 100m;
                    else if (QuXian == "高港区")
                        returnValue = 76m / 100m;
                    else if (QuXian == "泰兴市")
                        returnValue = 46m / 100m;
                }
                else if (Fymc == "其他项目费")
                    returnValue = 470m / 100m;
                else if (Fymc == "差价")
                    returnValue = 200m / 100m;
            }
            else if (DingEZY == "市政排排水工程")
            {
                if (Fymc == "利润")
                    returnValue = 533m / 100m;
                else if (Fymc == "人工费")
                    returnValue = 135m / 100m;
                else if (Fymc == "材料费")
                    returnValue = (7 / 100m);
                else if (Fymc == "其中：管理费")
                {
                    if (QuXian == "海陵区")
                        returnValue = 85m / 100m;
                    else if (QuXian == "高港区")
                        returnValue = 71m / 100m;
                    else if (QuXian == "泰兴市")
                        returnValue = 43m / 100m;
                }
                else if (Fymc == "其他项目费")
                    returnValue = 202m / 100m;
                else if (Fymc == "差价")
                    returnValue = 87m / 100m;
            }
            else if (DingEZY == "市政桥梁工程" || DingEZY == "市政隧道工程")
            {
                // 桥梁 and 隧道 share one table; their management-fee rate ignores the district, and
                // their material fee is explicitly 0.
                if (Fymc == "利润")
                    returnValue = 897m / 100m;
                else if (Fymc == "人工费")
                    returnValue = 227m / 100m;
                else if (Fymc == "材料费")
                    returnValue = 0m;
                else if (Fymc == "其中：管理费")
                    returnValue = 218m / 100m;
                else if (Fymc == "其他项目费")
                    returnValue = 16m / 10m;
                else if (Fymc == "差价")
                    returnValue = 4m / 10m;
            }
            else if (DingEZY == "其它")
            {
                // For 其它, 安装绿化工程 and 房屋建筑与装饰工程 the table splits on the tax method. There is no 材料费
                // entry, so that fee returns 0, in line with the isJsfsZy skip in the caller.
                if (Jsfs == "一般计税方式")
                {
                    if (Fymc == "利润")
                        returnValue = 11m;
                    else if (Fymc == "人工费")
                        returnValue = 278m / 100m;
                    else if (Fymc == "其中：管理费")
                    {
                        if (QuXian == "海陵区")
                            returnValue = 194m / 100m;
                        else if (QuXian == "高港区")
                            returnValue = 161m / 100m;
                        else if (QuXian == "泰兴市")
                            returnValue = 97m / 100m;
                    }
                    else if (Fymc == "其他项目费")
                        returnValue = 555m / 100m;
                    else if (Fymc == "差价")
                        returnValue = 1216m / 100m;
                }
                else
                {
                    if (Fymc == "利润")
                        returnValue = 11m;
                    else if (Fymc == "人工费")
                        returnValue = 278m / 100m;
                    else if (Fymc == "其中：管理费")
                    {
                        // Outside 一般计税方式 these management-fee values equal the district values in
                        // GetSjRate's 1.6 branch.
                        if (QuXian == "海陵区")
                            returnValue = 336m / 100m;
                        else if (QuXian == "高港区")
                            returnValue = 33m / 10m;
                        else if (QuXian == "泰兴市")
                            returnValue = 318m / 100m;
                    }
                    else if (Fymc == "其他项目费")
                        returnValue = 5883m / 1000m;
                    else if (Fymc == "差价")
                        returnValue = 128896m / 10000m;
                }
            }
            else if (DingEZY == "安装绿化工程")
            {
                if (Jsfs == "一般计税方式")
                {
                    if (Fymc == "利润")
                        returnValue = 1124m / 100m;
                    else if (Fymc == "人工费")
                        returnValue = 285m / 100m;
                    else if (Fymc == "其中：管理费")
                    {
                        if (QuXian == "海陵区")
                            returnValue = 197m / 100m;
                        else if (QuXian == "高港区")
                            returnValue = 164m / 100m;
                        else if (QuXian == "泰兴市")
                            returnValue = 98m / 100m;
                    }
                    else if (Fymc == "其他项目费")
                        returnValue = 562m / 100m;
                    else if (Fymc == "差价")
                        returnValue = 1232m / 100m;
                }
                else
                {
                    if (Fymc == "利润")
                        returnValue = 1124m / 100m;
                    else if (Fymc == "人工费")
                        returnValue = 285m / 100m;
                    else if (Fymc == "其中：管理费")
                    {
                        if (QuXian == "海陵区")
                            returnValue = 336m / 100m;
                        else if (QuXian == "高港区")
                            returnValue = 33m / 10m;
                        else if (QuXian == "泰兴市")
                            returnValue = 318m / 100m;
                    }
                    else if (Fymc == "其他项目费")
                        returnValue = 59572m / 10000m;
                    else if (Fymc == "差价")
                        returnValue = 130592m / 10000m;
                }
            }
            else if (DingEZY == "房屋建筑与装饰工程")
            {
                // Here 其他项目费 is tested before 其中：管理费; since the names differ, the order does not
                // change the result.
                if (Jsfs == "一般计税方式")
                {
                    if (Fymc == "利润")
                        returnValue = 1187m / 100m;
                    else if (Fymc == "人工费")
                        returnValue = 301m / 100m;
                    else if (Fymc == "其他项目费")
                        returnValue = 37m / 10m;
                    else if (Fymc == "其中：管理费")
                    {
                        if (QuXian == "海陵区")
                            returnValue = 186m / 100m;
                        else if (QuXian == "高港区")
                            returnValue = 155m / 100m;
                        else if (QuXian == "泰兴市")
                            returnValue = 93m / 100m;
                    }
                    else if (Fymc == "差价")
                        returnValue = 159m / 100m;
                }
                else
                {
                    if (Fymc == "利润")
                        returnValue = 1187m / 100m;
                    else if (Fymc == "人工费")
                        returnValue = 301m / 100m;
                    else if (Fymc == "其他项目费")
                        returnValue = 391423m / 100000m;
                    else if (Fymc == "差价")
                        returnValue = 1682061m / 1000000m;
                    else if (Fymc == "其中：管理费")
                    {
                        if (QuXian == "海陵区")
                            returnValue = 336m / 100m;
                        else if (QuXian == "高港区")
                            returnValue = 33m / 10m;
                        else if (QuXian == "泰兴市")
                            returnValue = 318m / 100m;
                    }
                }
            }
            return returnValue;
        }
        /// <summary>
        /// 按区县和专业取其他项目费费率
        /// </summary>
        private decimal GetPolicyRate(string strQuxian, string strGclx, string code)
        {
            // The two strQuxian branches hold the same table, so in effect only code and strGclx
            // decide the rate. An unlisted strGclx gives 0. Example: code 道路工程 with strGclx 园林绿化工程
            // gives 8.26.
            decimal sfl = 0m;
            if (strQuxian == "姜堰区")
            {
                if (code == "电子与智能化工程")
                {
                    if (strGclx == "电子与智能化工程")
                    {
                        sfl = 102m / 10m;
                    }
                    else if (strGclx == "道路工程")
                    {
                        sfl = 739m / 100m;
                    }
                    else if (strGclx == "园林绿化工程")
                    {
                        sfl = 903m / 100m;
                    }
                    else if (strGclx == "市政园林工程")
                    {
                        sfl = 547m / 100m;
                    }
                    else if (strGclx == "市政排排水工程")
                    {
                        sfl = 268m / 100m;
                    }
                }
                else if (code == "道路工程")
                {
                    if (strGclx == "电子与智能化工程")
                    {
                        sfl = 102m / 10m;
                    }
                    else if (strGclx == "道路工程")
                    {
                        sfl = 739m / 100m;
                    }
                    else if (strGclx == "园林绿化工程")
                    {
                        sfl = 826m / 100m;
                    }
                    else if (strGclx == "市政园林工程")
                    {
                        sfl = 547m / 100m;
                    }
                    else if (strGclx == "市政排排水工程")
                    {
                        sfl = 268m / 100m;
                    }
                }
                else
                {
                    if (strGclx == "电子与智能化工程")
                    {
                        sfl = 943m / 100m;
                    }
                    else if (strGclx == "道路工程")
                    {
                        sfl = 673m / 100m;
                    }
                    else if (strGclx == "园林绿化工程")
                    {
                        sfl = 826m / 100m;
                    }
                    else if (strGclx == "市政园林工程")
                    {
                        sfl = 47m / 10m;
                    }
                    else if (strGclx == "市政排排水工程")
                    {
                        sfl = 202m / 100m;
                    }
                }
            }
            else
            {
                if (code == "电子与智能化工程")
                {
                    if (strGclx == "电子与智能化工程")
                    {
                        sfl = 102m / 10m;
                    }
                    else if (strGclx == "道路工程")
                    {
                        sfl = 739m / 100m;
                    }
                    else if (strGclx == "园林绿化工程")
                    {
                        sfl = 903m / 100m;
                    }
                    else if (strGclx == "市政园林工程")
                    {
                        sfl = 547m / 100m;
                    }
                    else if (strGclx == "市政排排水工程")
                    {
                        sfl = 268m / 100m;
                    }
                }
                else if (code == "道路工程")
                {
                    if (strGclx == "电子与智能化工程")
                    {
                        sfl = 102m / 10m;
                    }
                    else if (strGclx == "道路工程")
                    {
                        sfl = 739m / 100m;
                    }
                    else if (strGclx == "园林绿化工程")
                    {
                        sfl = 826m / 100m;
                    }
                    else if (strGclx == "市政园林工程")
                    {
                        sfl = 547m / 100m;
                    }
                    else if (strGclx == "市政排排水工程")
                    {
                        sfl = 268m / 100m;
                    }
                }
                else
                {
                    if (strGclx == "电子与智能化工程")
                    {
                        sfl = 943m / 100m;
                    }
                    else if (strGclx == "道路工程")
                    {
                        sfl = 673m / 100m;
                    }
                    else if (strGclx == "园林绿化工程")
                    {
                        sfl = 826m / 100m;
                    }
                    else if (strGclx == "市政园林工程")
                    {
                        sfl = 47m / 10m;
                    }
                    else if (strGclx == "市政排排水工程")
                    {
                        sfl = 202m / 100m;
                    }
                }
            }
            return sfl;
        }
        /// <summary>
        /// 按计税方式和区县取税率
        /// </summary>
        private decimal GetSjRate(string QuXian, string SJDQ, decimal code)
        {
            // SJDQ receives gcbzmc and code receives the Fylb A rate. Under 一般计税方式, code 11 or 10
            // returns itself and anything else returns 9. Under 1.6 the district picks the value,
            // and any other tax method gives 0.
            decimal returnValue = 0m;
            if (SJDQ == "一般计税方式")
            {
                if (code == 11m)
                {
                    returnValue = 11;
                }
                else if (code == 10m)
                {
                    returnValue = 10;
                }
                else
                {
                    returnValue = 9;
                }
            }
            else if (SJDQ == "1.6")
            {
                if (QuXian == "海陵区")
                {
                    returnValue = 336m / 100m;
                }
                else if (QuXian == "高港区")
                {
                    returnValue = 33m / 10m;
                }
                else if (QuXian == "泰兴市")
                {
                    returnValue = 318m / 100m;
                }
            }
            return returnValue;
        }
        void 除以十一平(XmData f)
        {
            // Project-level version of the unit calculation. Summary amounts are summed over every
            // unit in gGcList with Lb 3, each unit contributing its first row per Fylb or 0.
            var Zzj = Convert.ToDecimal(f.Zzj);
            var JsGczj = f.gGcList.Where(o => o.Lb == 3).Sum(o => o.ListDwhz.FirstOrDefault(p => p.Fylb == "C") == null ? 0m : o.ListDwhz.FirstOrDefault(p => p.Fylb == "C").Hj);
            var Zlfy = f.gGcList.Where(o => o.Lb == 3).Sum(o => o.ListDwhz.FirstOrDefault(p => p.Fylb == "B") == null ? 0m : o.ListDwhz.FirstOrDefault(p => p.Fylb == "B").Hj);
            var Zj = f.gGcList.Where(o => o.Lb == 3).Sum(o => Convert.ToDecimal(o.ListDwhz.FirstOrDefault(p => p.Fylb == "B") == null ? "0" : o.ListDwhz.FirstOrDefault(p => p.Fylb == "B").DicData["csgczj"]));
            var Qtfy = f.gGcList.Where(o => o.Lb == 3).Sum(o => o.ListDwhz.FirstOrDefault(p => p.Fylb == "D") == null ? 0m : o.ListDwhz.FirstOrDefault(p => p.Fylb == "D").Hj);
            // Same formula as the unit Je, but using the accumulated totals rounded once here. The
            // result can therefore differ by rounding from the sum of the per-unit Je values.
            decimal Je = JsGczj + Zlfy - Zj + Math.Round(cjQtxmTotal, 2, MidpointRounding.AwayFromZero) + Qtfy + Math.Round(lrRgfTotal, 2, MidpointRounding.AwayFromZero) + Math.Round(sjTotal, 2, MidpointRounding.AwayFromZero);

            decimal hljs = 0m;
            if (Je != 0)
                hljs = Math.Abs(Je - Zzj) / Je;
            // Written to the project's xmdw entry. 金额Cs uses clfTotal, which includes only units
            // whose existing 材料费 amount was nonzero.
            f.xmdw.DicData.Add("csceg", Math.Round(cjQtxmTotal, 2, MidpointRounding.AwayFromZero).ToString());
            f.xmdw.DicData.Add("金额csdj", Math.Round(lrRgfTotal, 2, MidpointRounding.AwayFromZero).ToString());
            f.xmdw.DicData.Add("金额Cs", Math.Round(clfTotal, 2, MidpointRounding.AwayFromZero).ToString());
            f.xmdw.DicData.Add("金额Zs", Math.Round(sjTotal, 2, MidpointRounding.AwayFromZero).ToString());
            f.xmdw.DicData.Add("金额比较", Math.Round(hljs, 9, MidpointRounding.AwayFromZero).ToString());
            f.xmdw.DicData.Add("汇总金额", Je.ToString());
        }
    }
}
