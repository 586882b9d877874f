//Import_hubei14.cs 是 湖北 含四及以下工程量清单费 的导入
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Runtime.CompilerServices;

namespace Alvorio.ImportMem
{
    /// <summary>
    /// 湖北 含四及以下工程量清单费
    /// </summary>
    public class Import_hubei14 : Import
    {
        /// <summary>
        /// Running total shared by CalSinf and CalRcl. It is reset before the two CalRcl calls,
        /// both calls add to it, and the sum is then stored as NdsJzjQdhj. Its value only means
        /// something right after one full pass of CalSinf.
        /// </summary>
        private Decimal TotalValue = 0;

        /// <summary>
        /// 初始化项目延迟加载属性
        /// </summary>
        /// <param name="gc"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override  void InitDelayData(DataBaseInterFace.Model.Dwgc gc)
        {
            // CalSinf runs after the base initialisation, on the same gc, and reads its lists and
            // dictionaries as they stand at that point.
            base.InitDelayData(gc);
            CalSinf(gc);
        }

        /// <summary>
        /// CalSinf adds the extra keys for Lb 3 units, in this order: rounded Jrg sums, Ysj and
        /// NdsJsbm tags, NdsCsf, ClRef links, then the CalRcl totals. The ClRef links must come
        /// before CalRcl, because CalRcl skips any resource whose ClRef is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CalSinf(DataBaseInterFace.Model.Dwgc f)
        {
            // Units with any other Lb get nothing beyond what the base call added.
            if (f.Lb == 3)
            {
                #region 湖北含四及以下 计取额外属性NdsGczjf、NdsJzhJsJ、NdsJzhAzJ、Ysj、NdsJsbm、NdsCsf、NdsJzjQdhj等

                // The three DicData values are sums of Hj over Jrg entries, split by their Lb
                // code. Each is rounded to 2 places away from zero, so 12.345 becomes "12.35".
                decimal gcf = f.ListQtxmEx.Where(p => p.DataType == DataBaseInterFace.Model.EnumDataType.Jrg && p.Lb == "8").Sum(p => p.Hj);
                f.DicData.Add("NdsGczjf", Math.Round(gcf, 2, MidpointRounding.AwayFromZero).ToString());

                decimal jzhJsJ = f.ListQtxmEx.Where(p => p.DataType == DataBaseInterFace.Model.EnumDataType.Jrg && p.Lb == "0").Sum(p => p.Hj);
                f.DicData.Add("NdsJzhJsJ", Math.Round(jzhJsJ, 2, MidpointRounding.AwayFromZero).ToString());

                decimal jzhAzJ = f.ListQtxmEx.Where(p => p.DataType == DataBaseInterFace.Model.EnumDataType.Jrg && p.Lb == "4").Sum(p => p.Hj);
                f.DicData.Add("NdsJzhAzJ", Math.Round(jzhAzJ, 2, MidpointRounding.AwayFromZero).ToString());

                // ysj is left unrounded. It is added into the Ysj of summary rows below.
                decimal ysj = f.ListQtxm.Where(p => p.Xmlb == "2").Sum(p => p.Hj);//ysj这个业务属性永远是 建筑与安装 的合计
                foreach (DataBaseInterFace.Model.QingBiaoData d in f.ListDwhz)
                {
                    // A row with Fylb "4" gets ysj itself. A row with "13" gets Zgj plus ysj, so
                    // Zgj 1000 and ysj 250 give "1250". Other rows keep their Ysj, but every row
                    // still gets NdsJsbm.
                    if (d.Fylb == "4")
                    {
                        d.DicData["Ysj"] = ysj.ToString();
                    }
                    else if (d.Fylb == "13")
                    {
                        d.DicData["Ysj"] = (d.Zgj + ysj).ToString();
                    }
                    // All three lists take the same deptName value from the parent project's Xmxx.
                    d.DicData["NdsJsbm"] = f.xmParent.Xmxx.DicData["deptName"];
                }
                foreach (DataBaseInterFace.Model.QingBiaoData qingBiaoData in f.ListQtxm)
                {
                    qingBiaoData.DicData["NdsJsbm"] = f.xmParent.Xmxx.DicData["deptName"];
                }
                foreach (DataBaseInterFace.Model.QingBiaoData qingBiaoDataex in f.ListQtxmEx.Where(p => p.DataType == DataBaseInterFace.Model.EnumDataType.Jrg))
                {
                    qingBiaoDataex.DicData["NdsJsbm"] = f.xmParent.Xmxx.DicData["deptName"];
                }
                //NdsCsf这个属性是串联下一个节点NdsDjjsbhsje的，节点NdsDjjsbhsje金额是依据NdsGczjf的金额，然后循环减去后续节点，得到的是一个差值
                //所以是为了实现 费项特征是GongchengZongjiaRen或者GongchengZongjia的NdsDjjsbhsje节点金额为0，必须给NdsCsf节点的Je先等于对应与NdsGczjf
                int y = 0;
                // Only the first ChengBaoRenZsCl entry, in list order, gets its own JzhJe as
                // NdsCsf. Every later one gets "0", so the amount enters the chain once.
                foreach (DataBaseInterFace.Model.QingBiaoData item in f.ListQtxmEx.Where(p => p.DataType == DataBaseInterFace.Model.EnumDataType.ChengBaoRenZsCl))
                {
                    if (y == 0)
                    {
                        item.DicData.Add("NdsCsf", item.DicData["JzhJe"]);
                    }
                    else
                    {
                        item.DicData.Add("NdsCsf", "0");
                    }
                    y++;
                }

                // rcj2Rcj maps each RcjId to every resource line with that id under the children
                // of QingDan items in ListFbfx and ListCsxm.
                Dictionary<string, List<DataBaseInterFace.Model.QingBiaoData>> rcj2Rcj = new Dictionary<string, List<DataBaseInterFace.Model.QingBiaoData>>();
                //采集费和人材机之间的对应关系。采集费的所有子节点
                foreach (DataBaseInterFace.Model.QingBiaoData s in f.ListFbfx.Union(f.ListCsxm).Where(x => x.DataType == DataBaseInterFace.Model.EnumDataType.QingDan))
                {
                    foreach (DataBaseInterFace.Model.QingBiaoData r in s.Children)
                    {
                        foreach (DataBaseInterFace.Model.QingBiaoData r2 in r.ListRcj)
                        {
                            if (!rcj2Rcj.ContainsKey(r2.RcjId))
                            {
                                rcj2Rcj.Add(r2.RcjId, new List<DataBaseInterFace.Model.QingBiaoData>());
                            }
                            rcj2Rcj[r2.RcjId].Add(r2);
                        }
                    }
                }

                // Each summary resource becomes the ClRef of all matching child lines. The key is
                // then removed, so if a later summary entry repeats the RcjId, it does not replace
                // the first link.
                foreach (DataBaseInterFace.Model.QingBiaoData r in f.ListRcjhzMx)
                {
                    if (rcj2Rcj.ContainsKey(r.RcjId))
                    {
                        foreach (DataBaseInterFace.Model.QingBiaoData r1 in rcj2Rcj[r.RcjId])
                        {
                            r1.ClRef = r;//子节点的材料改为了对应外部的材料
                        }
                        rcj2Rcj.Remove(r.RcjId);
                    }
                }

                // The total is reset here, so a repeated pass does not add to the previous unit's
                // figure.
                TotalValue = 0;

                // Only QingDan items with at least one De child are priced. The ListFbfx items go
                // in under ImpCal14_Jzj and the ListCsxm items under ImpCal14_Azf. Both calls add
                // to TotalValue.
                List<DataBaseInterFace.Model.QingBiaoData> fbfxSgCail = f.ListFbfx.Where(x => x.DataType == DataBaseInterFace.Model.EnumDataType.QingDan && x.Children.Any(c => c.DataType == DataBaseInterFace.Model.EnumDataType.De)).ToList();
                List<DataBaseInterFace.Model.QingBiaoData> fbfxAzCail = f.ListCsxm.Where(x => x.DataType == DataBaseInterFace.Model.EnumDataType.QingDan && x.Children.Any(c => c.DataType == DataBaseInterFace.Model.EnumDataType.De)).ToList();
                CalRcl(fbfxSgCail, f, "ImpCal14_Jzj");
                CalRcl(fbfxAzCail, f, "ImpCal14_Azf");

                f.DicData.Add("NdsJzjQdhj", TotalValue.ToString());
                #endregion
            }
        }

        /// <param name="itemtb"></param>
        /// <param name="xm"></param>
        /// <param name="column"> ImpCal14_Jzj 建筑费※ImpCal14_Azf 安装费</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CalRcl(List<DataBaseInterFace.Model.QingBiaoData> itemtb, DataBaseInterFace.Model.Dwgc xm, string column)
        {
            // For each item, CalRcl works out per-child totals for two resource groups, using the
            // child's share of the item quantity. It adds the rounded group-2 total to TotalValue.
            // For ImpCal14_Azf it also builds merged resource rows and appends them to the item.
            // cailTb holds the TypeB entries used to map a resource to its PrgId parents.
            var cailTb = xm.ListQtxmEx.Where(p => p.DataType == DataBaseInterFace.Model.EnumDataType.TypeB).ToList();
            foreach (var itema in itemtb)
            {
                decimal tmp = 0;
                // dicyjrg is rebuilt for each item, so merged rows never mix quantities across
                // items.
                Dictionary<string, DataBaseInterFace.Model.QingBiaoData> dicyjrg = new Dictionary<string, DataBaseInterFace.Model.QingBiaoData>();
                foreach (DataBaseInterFace.Model.QingBiaoData itemb in itema.Children)
                {
                    decimal rclzj = 0;
                    decimal zclzj = 0;
                    // xszgf is the child quantity divided by the item quantity, for example 2.5 /
                    // 10 = 0.25. When the item quantity is zero, the share is 0, so the child adds
                    // nothing to tmp or to the merged quantities.
                    decimal xszgf = itema.Sl == 0 ? 0 : itemb.Sl / itema.Sl;
                    //itemb:采集费
                    foreach (DataBaseInterFace.Model.QingBiaoData itemc in itemb.ListRcj)
                    {//itemc:人材机中的采集费
                        // Amounts are priced at the linked summary price ClRef.Dj and rounded to 6
                        // places per line. Rcjlb "0" and "1" go to rclzj, and "2" goes to zclzj.
                        if (itemc.ClRef != null)
                        {
                            if (itemc.ClRef.Rcjlb == "0" || itemc.ClRef.Rcjlb == "1")
                            {//人工
                                rclzj += Math.Round(itemc.Sl * itemc.ClRef.Dj, 6, MidpointRounding.AwayFromZero);
                            }
                            else if (itemc.ClRef.Rcjlb == "2")
                            {//材料
                                zclzj += Math.Round(itemc.Sl * itemc.ClRef.Dj, 6, MidpointRounding.AwayFromZero);
                            }
                            // Merged rows are only collected in the ImpCal14_Azf pass, and only
                            // for resources whose linked ZclbType is "3".
                            if (column == "ImpCal14_Azf" && itemc.ClRef.DicData["ZclbType"] == "3")
                            {
                                if (itemc.ClRef.Rcjlb == "0" || itemc.ClRef.Rcjlb == "2" || itemc.ClRef.Rcjlb == "4" || itemc.ClRef.Rcjlb == "1")
                                {
                                    if (itemc.ClRef.Rcjlb == "1")
                                    {
                                        // A Rcjlb "1" resource with TypeB matches is counted once
                                        // per match, keyed by that match's PrgId. The quantity is
                                        // share × line quantity × TypeB quantity, priced from the
                                        // parent summary entry. A match whose PrgId has no summary
                                        // entry adds nothing. With no matches, the resource is
                                        // keyed by its own RcjId, as other types are.
                                        var fourSgzs = cailTb.Where(x => x.RcjId == itemc.RcjId).ToList();
                                        if (fourSgzs.Count > 0)
                                        {
                                            foreach (var fourItem in fourSgzs)
                                            {//四类人工有多个，因为一个清单的一个四类人工用了几回所以有多个项汇总
                                                var parentRcj = xm.ListRcjhzMx.FirstOrDefault(x => x.RcjId == fourItem.DicData["PrgId"]);
                                                if (parentRcj != null)
                                                {
                                                    dicyjrg = MakeDictionarycjf(parentRcj, xszgf * itemc.Sl * fourItem.Sl, dicyjrg, fourItem.DicData["PrgId"]);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            dicyjrg = MakeDictionarycjf(itemc, xszgf * itemc.Sl, dicyjrg, itemc.RcjId);
                                        }
                                    }
                                    else
                                    {
                                        dicyjrg = MakeDictionarycjf(itemc, xszgf * itemc.Sl, dicyjrg, itemc.RcjId);
                                    }
                                }
                            }
                        }
                    }

                    // RclzjHj is written only if the child lacks it, so the first computed value
                    // is kept.
                    if (!itemb.DicData.ContainsKey("RclzjHj"))
                    {
                        itemb.DicData.Add("RclzjHj", Math.Round(rclzj, 2, MidpointRounding.AwayFromZero).ToString());
                    }

                    // Worked through: zclzj 123.456 rounds to 123.46. Times xszgf 0.25, that is
                    // 30.865, which rounds away from zero to 30.87 and is added to tmp.
                    zclzj = Math.Round(zclzj, 2, MidpointRounding.AwayFromZero);
                    tmp += Math.Round(zclzj * Math.Round(xszgf, 6, MidpointRounding.AwayFromZero), 2, MidpointRounding.AwayFromZero);
                }

                // tmp is scaled back by the item quantity, so 30.87 × 10 adds 308.70 to
                // TotalValue.
                TotalValue += Math.Round(tmp * itema.Sl, 2, MidpointRounding.AwayFromZero);
                if (column == "ImpCal14_Azf")
                {
                    foreach (string key in dicyjrg.Keys)
                    {
                        var sjzygflRcj = dicyjrg[key];
                        // hj is the row's Dj property times Rcjgcl rounded to 3 places, so Rcjgcl
                        // 1.23456 and Dj 20 give 1.235 × 20 = 24.700.
                        decimal hj = sjzygflRcj.Dj * Math.Round(Convert.ToDecimal(sjzygflRcj.DicData["Rcjgcl"]), 3, MidpointRounding.AwayFromZero);
                        // A ZclbType "4" row shows its price and total in the Dj and CjfHj fields
                        // and zeros in the material fields. Any other type has the two swapped.
                        // Rows built from a PrgId parent carry the parent's ZclbType, which need
                        // not be "3".
                        if (sjzygflRcj.DicData["ZclbType"] == "4")
                        {
                            sjzygflRcj.DicData["Dj"] = sjzygflRcj.Dj.ToString();
                            sjzygflRcj.DicData["CjfHj"] = hj.ToString();
                            sjzygflRcj.DicData["CjfCailiaoDanjia"] = "0";
                            sjzygflRcj.DicData["CailiaoCjfHj"] = "0";
                        }
                        else
                        {
                            sjzygflRcj.DicData["Dj"] = "0";
                            sjzygflRcj.DicData["CjfHj"] = "0";
                            sjzygflRcj.DicData["CjfCailiaoDanjia"] = sjzygflRcj.Dj.ToString();
                            sjzygflRcj.DicData["CailiaoCjfHj"] = hj.ToString();
                        }
                        // Rows are appended only after all children are walked, so the new rows
                        // are not scanned in this pass.
                        itema.ListRcj.Add(sjzygflRcj);
                    }
                }
            }
        }

        /// <summary>
        /// 依照Dictionary整理要输出的人材机数据
        /// </summary>
        /// <param name="itemc"></param>
        /// <param name="zjzjRclf"></param>
        /// <param name="dicyjrg"></param>
        /// <param name="parentcb"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<string, DataBaseInterFace.Model.QingBiaoData> MakeDictionarycjf(DataBaseInterFace.Model.QingBiaoData itemc, decimal zjzjRclf, Dictionary<string, DataBaseInterFace.Model.QingBiaoData> dicyjrg, string parentcb)
        {
            // MakeDictionarycjf merges repeat keys by adding the new quantity to the stored Rcjgcl
            // string. A new key gets a fresh row, named "Mc-Gg", with unit, quantity, price and
            // ZclbType taken from ClRef when set, or else from the line itself. It returns the
            // same dictionary it was given.
            if (dicyjrg.ContainsKey(parentcb))
            {
                dicyjrg[parentcb].DicData["Rcjgcl"] = (Convert.ToDecimal(dicyjrg[parentcb].DicData["Rcjgcl"]) + zjzjRclf).ToString();
            }
            else
            {
                DataBaseInterFace.Model.QingBiaoData qt = new DataBaseInterFace.Model.QingBiaoData();
                qt.DicData["Mc"] = itemc.ClRef != null ? itemc.ClRef.Mc + "-" + itemc.ClRef.Gg : itemc.Mc + "-" + itemc.Gg;
                qt.DicData["Dw"] = itemc.ClRef != null ? itemc.ClRef.Dw : itemc.Dw;
                qt.DicData["Rcjgcl"] = zjzjRclf.ToString();
                qt.DicData["Dj"] = itemc.ClRef != null ? itemc.ClRef.Dj.ToString() : itemc.Dj.ToString();
                qt.DicData["dj"] = itemc.ClRef != null ? itemc.ClRef.Dj.ToString() : itemc.Dj.ToString();
                qt.DicData["ZclbType"] = itemc.ClRef != null ? itemc.ClRef.DicData["ZclbType"] : itemc.DicData["ZclbType"];
                dicyjrg.Add(parentcb, qt);
            }

            return dicyjrg;
        }
    }
}
