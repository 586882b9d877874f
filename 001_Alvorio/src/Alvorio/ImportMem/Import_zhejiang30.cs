/*
 * Fills in lazily loaded data for a project and for its unit projects whose Lb is 3. At project
 * level, the first RcjId-keyed summary row is linked through ClRef to each matching material row:
 * rows copied from the project's ListQtxmEx, other-item summary rows, and the resource lines of
 * bill items. At unit-project level, the base class runs first. The Zhejiang step then computes a
 * total for the "gczj" entry, adds child rows under summary rows picked by Fylb, and fills naming
 * and numbering in DicData for other items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataBaseInterFace.Model;
using System.Runtime.CompilerServices;

namespace Alvorio.ImportMem
{
    /// <summary>
    /// Runs the base Import loading steps and adds the Lb 3 handling on top of them.
    /// </summary>
    public class Import_zhejiang30 : Import
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitDelayData(XmData xm)
        {
            // The base loading runs before the links are added, so the lists read below are
            // assumed to be filled by then.
            base.InitDelayData(xm);

            // Keeps the first summary row for each RcjId; later rows with the same id are ignored,
            // so they never become a ClRef target.
            var dic_rcjhz = new Dictionary<string, QingBiaoData>();
            foreach (QingBiaoData item in xm.xmdw.ListRcjhzMx)
            {
                if (!dic_rcjhz.ContainsKey(item.RcjId))
                {
                    dic_rcjhz.Add(item.RcjId, item);
                }
            }

            // Each unit project with Lb 3 gets the same contractor material rows appended, so with
            // two such unit projects each row object appears in both lists.
            foreach (var gc in xm.gGcList.Where(p => p.Lb == 3))
            {
                foreach (var x in xm.xmdw.ListQtxmEx.Where(p => p.DataType == EnumDataType.ChengBaoRenCeCl || p.DataType == EnumDataType.ChengBaoRenZsCl))
                {
                    if (dic_rcjhz.ContainsKey(x.RcjId))
                    {
                        x.ClRef = dic_rcjhz[x.RcjId];
                    }

                    gc.ListQtxmEx.Add(x);
                }
                // This covers summary rows already in the unit project's list; rows with no
                // matching RcjId keep whatever ClRef they had.
                foreach (var rcj in gc.ListQtxmEx.Where(p => p.DataType == EnumDataType.Rcjhz))
                {
                    if (dic_rcjhz.ContainsKey(rcj.RcjId))
                    {
                        rcj.ClRef = dic_rcjhz[rcj.RcjId];
                    }
                }
                // Union drops duplicates, so a bill item found in both the works list and the
                // measures list is visited once.
                foreach (var rcj in gc.ListFbfx.Union(gc.ListCsxm).Where(s => s.DataType == EnumDataType.QingDan))
                {
                    foreach (var z in rcj.ListRcj)
                    {
                        if (dic_rcjhz.ContainsKey(z.RcjId))
                        {
                            z.ClRef = dic_rcjhz[z.RcjId];
                        }
                    }
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitDelayData(Dwgc gc)
        {
            // The base data is loaded for every unit project, but only Lb 3 continues to the
            // Zhejiang step.
            base.InitDelayData(gc);

            if (gc.Lb == 3)
            {
                InitZheJiangDwgcDelayData(gc);
            }
        }

        #region 初始化浙江 单位工程 的缓加载数据
        /// <summary>
        ///  初始化浙江 单位工程 的缓加载数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitZheJiangDwgcDelayData(Dwgc f)
        {
            // Only first-category measures at level 6 are summed. FenBu rows are grouped by Lb and
            // other rows by Xmlb, and only the codes "1" and "2c" are kept.
            var csxm = f.ListCsxm.Where(p => p.Cslb == 1 && p.Level == 6).ToList();
            var hjList = new Dictionary<string, decimal>();
            var hjList1 = new Dictionary<string, decimal>();
            foreach (var q in csxm)
            {
                if (q.DataType == EnumDataType.FenBu)
                {
                    if (q.Lb == "1" || q.Lb == "2c")
                    {
                        if (!hjList.ContainsKey(q.Lb))
                        {
                            hjList.Add(q.Lb, q.Hj);
                        }
                        else
                        {
                            hjList[q.Lb] += q.Hj;
                        }
                    }
                }
                else
                {
                    if (q.Xmlb == "1" || q.Xmlb == "2c")
                    {
                        if (!hjList1.ContainsKey(q.Xmlb))
                        {
                            hjList1.Add(q.Xmlb, q.Hj);
                        }
                        else
                        {
                            hjList1[q.Xmlb] += q.Hj;
                        }
                    }
                }
            }
            // FenBu totals take precedence over other rows. For example, two FenBu rows with Lb
            // "1" and Hj of 100 and 50 give hjList["1"] = 150, and gczj becomes 150. If no row
            // matches, gczj stays 0.
            decimal gczj = 0;
            if (hjList.Count > 0)
            {
                // When both "1" and "2c" are present, only the first entry the dictionary yields
                // is used.
                foreach (var h in hjList)
                {
                    gczj = h.Value;
                    break;
                }
            }
            else
            {
                foreach (var h in hjList1)
                {
                    gczj = h.Value;
                    break;
                }
            }
            // The value is only overwritten when the key already exists; it is never created here.
            if (f.DicData.ContainsKey("gczj"))
            {
                f.DicData["gczj"] = gczj.ToString();
            }


            var qdList = f.ListDwhz;
            var listqd = f.ListFbfx.Where(o => o.DataType == EnumDataType.QingDan);
            decimal rgfzj = 0;
            decimal jxfzj = 0;
            foreach (var q in listqd)
            {
                // Each product is rounded to two places before it is added, with midpoint values
                // rounded away from zero. So Rgf 1.005 with Sl 1 contributes 1.01, and the total
                // can differ from rounding the sum once.
                rgfzj += Math.Round(q.Rgf * q.Sl, 2, MidpointRounding.AwayFromZero);
                rgfzj += Math.Round(q.Jxf * q.Sl, 2, MidpointRounding.AwayFromZero);
            }
            // A child row is added under the first summary row with Fylb "1". Its xh is the
            // parent's Xh followed by "1", and the parent's remark is cleared.
            var qdfbx = qdList.Where(o => o.Fylb == "1").FirstOrDefault();
            if (qdfbx != null)
            {
                var qdNew = new QingBiaoData();
                qdNew.DicData.Add("xh", qdfbx != null ? qdfbx.Xh + "1" : "1");
                qdNew.DicData.Add("mc", "分部分项工程费合计");
                qdNew.DicData.Add("zt", "1");
                qdNew.DicData.Add("hj", rgfzj.ToString());
                qdNew.DicData.Add("bz", "");
                qdNew.DicData.Add("jxf", jxfzj.ToString());
                qdfbx.Children.Add(qdNew);
                qdfbx.DicData["bz"] = "";
            }

            decimal rgfzj1 = 0;
            decimal jxfzj1 = 0;
            // Second-category measure bill items are totalled the same way and placed under the
            // first summary row with Fylb "7".
            foreach (var q in f.ListCsxm.Where(p => p.Cslb == 2 && p.DataType == EnumDataType.QingDan))
            {
                rgfzj1 += Math.Round(q.Rgf * q.Sl, 2, MidpointRounding.AwayFromZero);
                rgfzj1 += Math.Round(q.Jxf * q.Sl, 2, MidpointRounding.AwayFromZero);
            }
            var qdcsf1 = qdList.Where(o => o.Fylb == "7").FirstOrDefault();
            if (qdcsf1 != null)
            {
                var qdNew = new QingBiaoData();
                qdNew.DicData.Add("xh", qdcsf1 != null ? qdcsf1.Xh + "1" : "1");
                qdNew.DicData.Add("mc", "分部分项工程费合计");
                qdNew.DicData.Add("zt", "1");
                qdNew.DicData.Add("hj", rgfzj1.ToString());
                qdNew.DicData.Add("bz", "");
                qdNew.DicData.Add("jxf", jxfzj1.ToString());
                qdcsf1.Children.Add(qdNew);
                qdcsf1.DicData["bz"] = "";
            }

            var csxmlist = f.ListCsxm.Where(p => p.Cslb == 1 && p.DataType == EnumDataType.Cs && p.Xmlb == "2c");
            var qdzjf = qdList.Where(o => o.Fylb == "zj").FirstOrDefault();
            if (qdzjf != null)
            {
                var temp = 1;
                // Each measure gets its own row. With no measures, an empty row is
                // still added.
                var qd = new QingBiaoData();
                // A row is appended only when the next measure starts, so the last filled row is
                // appended after the loop. The rows are numbered Xh.1, Xh.2 and so on in measure
                // order.
                foreach (var q1 in csxmlist)
                {
                    if (temp > 1)
                    {
                        qdzjf.Children.Add(qd);
                        qd = new QingBiaoData();
                    }
                    qd.DicData.Add("xh", qdzjf.Xh + "." + temp);
                    qd.DicData.Add("mc", "工程项目投资");
                    qd.DicData.Add("zt", "2");
                    qd.DicData.Add("hj", q1.Hj.ToString());
                    qd.DicData.Add("bz", q1.Bz);
                    qd.DicData.Add("jxf", q1.Hj.ToString());
                    temp++;
                }
                qdzjf.Children.Add(qd);
                qdzjf.DicData["bz"] = "";
            }

            // If no summary row has Fylb "gcjb", the method returns at the first matching other
            // item, and none of those items get DicData entries.
            var qdgcjb = qdList.Where(o => o.Fylb == "gcjb").FirstOrDefault();
            foreach (var q in f.ListQtxm.Where(o => o.Xmlb == "1" || o.Xmlb == "2c" || o.Xmlb == "zj" || o.Xmlb == "7"))
            {
                if (qdgcjb == null)
                {
                    return;
                }
                // An item's xh joins the "gcjb" row's Xh with its own Xh.
                q.DicData.Add("xh", qdgcjb.Xh + "." + q.Xh);
                if (q.Xmlb == "1")
                {
                    q.DicData.Add("mc", q.Mc);
                    q.DicData.Add("zt", "");
                    foreach (var qsub in q.Children)
                    {
                        qsub.DicData.Add("mc", qsub.Mc);
                        qsub.DicData.Add("zt", "");
                    }
                }
                else if (q.Xmlb == "2c")
                {
                    q.DicData.Add("mc", q.Mc);
                    q.DicData.Add("zt", "");
                    foreach (var qsub in q.Children)
                    {
                        qsub.DicData.Add("mc", qsub.Mc);
                        qsub.DicData.Add("zt", "");
                    }
                }
                else if (q.Xmlb == "zj")
                {
                    q.DicData.Add("mc", q.Mc);
                    q.DicData.Add("zt", "");
                    foreach (var qsub in q.Children)
                    {
                        qsub.DicData.Add("mc", qsub.Mc);
                        qsub.DicData.Add("zt", "");
                    }
                }
                else if (q.Xmlb == "7")
                {
                    q.DicData.Add("mc", q.Mc);
                    q.DicData.Add("zt", "");
                    // For Xmlb "7", the existing children are kept, and new children are added
                    // built from Zcbfwf rows with Xmlb "1" or "zj", carrying their name and Hj.
                    foreach (var qsub in f.ListQtxmEx.Where(o => o.DataType == EnumDataType.Zcbfwf && (o.Xmlb == "1" || o.Xmlb == "zj")))
                    {
                        var sub = new QingBiaoData();
                        sub.DicData.Add("mc", qsub.Mc);
                        sub.DicData.Add("zt", "");
                        sub.DicData.Add("hj", qsub.Hj.ToString());
                        q.Children.Add(sub);
                    }
                }
                else
                {
                    q.DicData.Add("mc", q.Mc);

                }
                // Children are numbered from 1 in list order under the item's number. For example,
                // gcjb Xh "5" and item Xh "2" give "5.2.1", "5.2.2". For Xmlb "7" this includes
                // the newly added rows.
                var qdindex = 1;
                foreach (var qsub in q.Children)
                {
                    qsub.DicData.Add("xh", qdgcjb.Xh + "." + q.Xh + "." + qdindex);
                    qdindex++;
                }
                q.DicData.Add("hjgz", "单个费用项目汇总的合计金额");
            }

        }
        #endregion
    }
}
