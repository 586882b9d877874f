/*
 * Builds per-bill-item resource summaries during import. InitDelayData runs the base step, then a
 * DataCommon pass over the summary rows, then setDataFromDeRcjAndRcjhz. That last method indexes
 * gc.ListRcjhzMx by RcjId and walks every QingDan item in gc.ListFbfx, its quota children and
 * their ListRcj resources. For each resource found in the index it adds or updates synthetic rows,
 * matched by RcjId and category, in a per-item list; each row holds a capped consumption in
 * DJYH_PRICE and a pro-rated quantity share in ZSXSL, and the list is appended to the item's
 * OtherChildren. A quota resource that is a composite material also yields a mix-total row in
 * gc.ListQtxmEx, with its components summed into five buckets by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using DataBaseInterFace;
using DataBaseInterFace.Model;
using System.Xml.Xsl;
using System.Windows.Forms;

namespace Alvorio.ImportMem
{
    /// <summary>
    /// 市政建设
    /// </summary>
    public class Import_sdsl10 : Import
    {
        /// <summary>
        /// Markers matched against component names and units of a composite material. A component
        /// whose unit equals MixScaledUnit has its quantity multiplied by 1000 before it is summed.
        /// A name goes to the first bucket whose marker it contains, except D1/D2, which must equal
        /// the name exactly.
        /// </summary>
        private const string MixScaledUnit = "MIX_UNIT";
        private const string MixPartA = "MIX_PART_A";
        private const string MixPartB = "MIX_PART_B";
        private const string MixPartC = "MIX_PART_C";
        private const string MixPartD1 = "MIX_PART_D1";
        private const string MixPartD2 = "MIX_PART_D2";
        private const string MixPartE = "MIX_PART_E";
        /// <summary>
        /// DicData keys under which the five bucket sums are stored on each mix-total row.
        /// </summary>
        private const string MixKeyA = "MIX_A";
        private const string MixKeyB = "MIX_B";
        private const string MixKeyC = "MIX_C";
        private const string MixKeyD = "MIX_D";
        private const string MixKeyE = "MIX_E";
        /// <summary>
        /// Key whose value is copied from the bill item onto each mix-total row, linking that row
        /// back to the item.
        /// </summary>
        private const string QdLinkKey = "QD_LINK";

        /// <summary>
        /// Helper whose SetDataFromRcjhz call runs before the summary pass in InitDelayData.
        /// </summary>
        DataCommon dataCommon = new DataCommon();

        /// <summary>
        /// The order of the three calls matters: setDataFromDeRcjAndRcjhz reads DJYH_PRICE, SJSL
        /// and the RCJ_ISBASE/RCJ_ISAUX flags from the summary rows, so it runs last and sees
        /// whatever the base step and the DataCommon call have left in them.
        /// </summary>
        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);

            dataCommon.SetDataFromRcjhz(gc, "201400250015", "DJYH_PRICE", new string[] { "ZSXSL", "SJSL", "DJYH_TOTAL" });
            
            setDataFromDeRcjAndRcjhz(gc);
        }

        /// <summary>
        /// 根据（导入）定额插入中人机合。
        /// </summary>
        /// <param name="gc"></param>
        protected void setDataFromDeRcjAndRcjhz(Dwgc gc)
        {
            //将清单人材机转换为Dictionary
            Dictionary<string, QingBiaoData> _mapRcjZgbTextInfo = new Dictionary<string, QingBiaoData>();
            // Summary rows indexed by RcjId. For a duplicate id the first row wins and later rows
            // are never consulted. Every lookup below, for quota resources and for components
            // alike, goes through this map.
            foreach (QingBiaoData o in gc.ListRcjhzMx)
            {
                if (!_mapRcjZgbTextInfo.ContainsKey(o.RcjId))
                {
                    _mapRcjZgbTextInfo.Add(o.RcjId, o);//材料的GUID作为索引。
                }
            }
            Dictionary<string, QingBiaoData> _mapQdmc2Info = new Dictionary<string, QingBiaoData>();

            // Composite materials are material rows that have children and whose RCJ_ISAUX is not
            // "1". Only these drive the mix-total rows built at the end of each resource's
            // processing.
            foreach (QingBiaoData o in gc.ListRcjhzMx.Where(o => (o.Children.Count() > 0 && o.Rcjlb == "材料" && o.DicData["RCJ_ISAUX"] != "1")))//辅材不要。
            {
                if (!_mapQdmc2Info.ContainsKey(o.RcjId))
                {
                    _mapQdmc2Info.Add(o.RcjId, o);//材料的GUID作为索引。
                }
            }

            //遍历分部分项。

             

            foreach (QingBiaoData fbfxInfo in gc.ListFbfx.Where(o => o.DataType==EnumDataType.QingDan))//清单
            {
                // Bill item quantity. It is the divisor of every share below, and when it is 0
                // each share is forced to 0 instead of dividing.
                decimal zsxsl = fbfxInfo.Sl;//清单总数量
                // Rows for this bill item only. The list starts empty for each item, so entries
                // never carry over between items, and it is appended to OtherChildren once all
                // quota children are done.
                List<QingBiaoData> listReturn = new List<QingBiaoData>();

                foreach (QingBiaoData regbField in fbfxInfo.Children)//基价定额
                {
                    // Quota quantity, used as a multiplier in every share computed for this
                    // quota's resources.
                    decimal de_sl = regbField.Sl;
                    foreach (QingBiaoData rcjStruct in regbField.ListRcj)//清单的某个子项
                    {
                        

                        // A resource with no summary row skips every category branch but still
                        // reaches the mix-total loop below.
                        if (_mapRcjZgbTextInfo.ContainsKey(rcjStruct.RcjId))
                        {
                            QingBiaoData rcjYwflInfo = _mapRcjZgbTextInfo[rcjStruct.RcjId];
                            decimal rcjzsxsl = rcjStruct.Sl;//人材机总数量

                            // An empty DJYH_PRICE or SJSL is read as 0. A non-numeric value makes
                            // Convert.ToDecimal throw FormatException and stops the whole pass.
                            decimal zsxsl_rcj = Convert.ToDecimal(rcjYwflInfo.DicData["DJYH_PRICE"] == "" ? "0" : rcjYwflInfo.DicData["DJYH_PRICE"]);//人材机总数量
                            decimal sl_rcj = Convert.ToDecimal(rcjYwflInfo.DicData["SJSL"] == "" ? "0" : rcjYwflInfo.DicData["SJSL"]);   //指标汇总用的数。
                            string rcjldmc = rcjYwflInfo.Rcjlb;//人材机
                            string rcjUnit = rcjYwflInfo.Dw;

                            //基数材料不进行汇总。
                            if (rcjldmc == "材料"&&rcjUnit!="(%)"&&rcjYwflInfo.DicData["RCJ_ISBASE"]=="0"&&rcjYwflInfo.DicData["RCJ_ISAUX"]=="0")
                            {
                                // Only ordinary materials reach this branch: the unit is not "(%)"
                                // and RCJ_ISBASE and RCJ_ISAUX are both "0". _xh is the smaller of
                                // DJYH_PRICE and SJSL, but a zero DJYH_PRICE falls back to SJSL;
                                // e.g. 8 and 10 give 8, 12 and 10 give 10, 0 and 10 give 10.
                                decimal _xh;
                                // A material with children is summarised through its components,
                                // each getting its own "材料" row with the component's name and
                                // unit. The parent itself gets no row in this branch.
                                if (rcjYwflInfo.Children.Count > 0)
                                {
                                    foreach (QingBiaoData child in rcjYwflInfo.Children)
                                    {
                                        if (_mapRcjZgbTextInfo.ContainsKey(child.RcjId))
                                        {
                                            QingBiaoData rcjChildInfo = _mapRcjZgbTextInfo[child.RcjId];

                                            // The same cap is applied to the component's own
                                            // summary row; components without a summary row are
                                            // skipped.
                                            decimal out_cl = Convert.ToDecimal(rcjChildInfo.DicData["DJYH_PRICE"] == "" ? "0" : rcjChildInfo.DicData["DJYH_PRICE"]);//总的用量
                                            decimal instock_cl = Convert.ToDecimal(rcjChildInfo.DicData["SJSL"] == "" ? "0" : rcjChildInfo.DicData["SJSL"]);//实际数量

                                            if (out_cl != 0)
                                            {
                                                if (out_cl > instock_cl)
                                                {
                                                    _xh = instock_cl;
                                                }
                                                else
                                                {
                                                    _xh = out_cl;
                                                }
                                            }
                                            else
                                            {
                                                _xh = instock_cl;
                                            }

                                            // Rows are matched by RcjId plus category, so one id
                                            // can hold separate "材料" and "辅材" rows in the list.
                                            QingBiaoData zbInfo = listReturn.Find(x => x.RcjId == child.RcjId&&x.Rcjlb=="材料");//只考虑材料
                                            if (zbInfo != null)
                                            {
                                                // Share of the bill item: component quantity times
                                                // resource quantity times quota quantity, divided by
                                                // bill quantity; e.g. 0.5, 2, 4 and 8 give 0.5. It
                                                // is added to the row's Sl and stored as text in
                                                // ZSXSL, and DJYH_TOTAL then becomes Dj times that
                                                // ZSXSL.
                                                zbInfo.DicData["ZSXSL"] = (zbInfo.Sl + (zsxsl == 0 ? 0 : child.Sl * rcjzsxsl * de_sl / zsxsl)).ToString();//实际数量
                                                zbInfo.DicData["DJYH_TOTAL"] = (zbInfo.Dj * Convert.ToDecimal(zbInfo.DicData["ZSXSL"] == "" ? "0" : zbInfo.DicData["ZSXSL"])).ToString();//总的用量

                                            }
                                            else
                                            {
                                                zbInfo = new QingBiaoData();

                                                zbInfo.DicData["RCJLB"] = "材料";
                                                // DJYH_PRICE is written only when the row is
                                                // created, so later quota items that use this
                                                // component leave it unchanged.
                                                zbInfo.DicData["DJYH_PRICE"] = _xh.ToString();//材料总预算消耗量。
                                                zbInfo.DicData["MC"] = rcjChildInfo.Mc;
                                                zbInfo.DicData["RCJ_ID"] = child.RcjId;
                                                zbInfo.DicData["DW"] = rcjChildInfo.Dw;

                                                // A new row starts with a single share, computed by
                                                // the same formula with no earlier amount added.
                                                zbInfo.DicData["ZSXSL"] = (zsxsl == 0 ? 0 : child.Sl * rcjzsxsl * de_sl / zsxsl).ToString();//总数量将按照比例进行汇总。
                                                zbInfo.DicData["DJYH_TOTAL"] = (zbInfo.Dj * Convert.ToDecimal(zbInfo.DicData["ZSXSL"] == "" ? "0" : zbInfo.DicData["ZSXSL"])).ToString();

                                                listReturn.Add(zbInfo);
                                            }
                                            
                                        }
                                    }
                                }
                                else
                                {
                                    //限制超耗量
                                    if (zsxsl_rcj != 0)
                                    {
                                        // A material without components gets the same cap, applied
                                        // to the resource's own summary row.
                                        if (zsxsl_rcj > sl_rcj)
                                        {
                                            _xh = sl_rcj;
                                        }
                                        else
                                        {
                                            _xh = zsxsl_rcj;
                                        }
                                    }
                                    else
                                    {
                                        _xh = sl_rcj;
                                    }

                                    // This lookup also matches on "材料", so an earlier "辅材" row
                                    // with the same id is not reused here.
                                    QingBiaoData cl_zb = listReturn.Find(x => x.RcjId == rcjStruct.RcjId && x.Rcjlb == "材料");//模拟的材料人材机
                                    //模拟的材料人材机信息。
                                    if(cl_zb!= null)
                                    {
                                        // Without a component factor the share is resource
                                        // quantity times quota quantity over bill quantity; e.g.
                                        // 2, 4 and 8 give 1.
                                        cl_zb.DicData["ZSXSL"] = (cl_zb.Sl + (zsxsl == 0 ? 0 : rcjzsxsl * de_sl / zsxsl)).ToString();//实际数量
                                        cl_zb.DicData["DJYH_TOTAL"] = (cl_zb.Dj * Convert.ToDecimal(cl_zb.DicData["ZSXSL"] == "" ? "0" : cl_zb.DicData["ZSXSL"])).ToString();//总的用量
                                    }
                                    else
                                    {
                                        cl_zb = new QingBiaoData();

                                        cl_zb.DicData["RCJLB"] = "材料";
                                        cl_zb.DicData["DJYH_PRICE"] = _xh.ToString();//材料总预算消耗量。
                                        cl_zb.DicData["MC"] = rcjYwflInfo.Mc;
                                        cl_zb.DicData["RCJ_ID"] = rcjStruct.RcjId;
                                        cl_zb.DicData["DW"] = rcjUnit;

                                        cl_zb.DicData["ZSXSL"] = (zsxsl == 0 ? 0 : rcjzsxsl * de_sl / zsxsl).ToString();//总数量将按照比例进行汇总。
                                        cl_zb.DicData["DJYH_TOTAL"] = (cl_zb.Dj * Convert.ToDecimal(cl_zb.DicData["ZSXSL"] == "" ? "0" : cl_zb.DicData["ZSXSL"])).ToString();

                                        listReturn.Add(cl_zb);
                                    }
                                }
                            }

                            // Labour follows the same cap and share rules as plain materials,
                            // keyed by RcjId and "人工".
                            if (rcjldmc == "人工")
                            {
                                decimal _xh;
                                if (zsxsl_rcj != 0)
                                {
                                    if (zsxsl_rcj > sl_rcj)
                                    {
                                        _xh = sl_rcj;
                                    }
                                    else
                                    {
                                        _xh = zsxsl_rcj;
                                    }
                                }
                                else
                                {
                                    _xh = sl_rcj;
                                }

                                QingBiaoData rg_zb = listReturn.Find(x => x.RcjId == rcjStruct.RcjId && x.Rcjlb == "人工");//人工
                                if (rg_zb != null)
                                {
                                    rg_zb.DicData["ZSXSL"] = (rg_zb.Sl + (zsxsl == 0 ? 0 : rcjzsxsl * de_sl / zsxsl)).ToString();//实际数量
                                    rg_zb.DicData["DJYH_TOTAL"] = (rg_zb.Dj * Convert.ToDecimal(rg_zb.DicData["ZSXSL"] == "" ? "0" : rg_zb.DicData["ZSXSL"])).ToString();//总的用量
                                    // continue ends this resource's processing, so the over-use
                                    // step and the mix-total loop are not reached when a labour
                                    // row already exists.
                                    continue;
                                }
                                else
                                {
                                    rg_zb = new QingBiaoData();

                                    rg_zb.DicData["RCJLB"] = "人工";
                                    rg_zb.DicData["DJYH_PRICE"] = _xh.ToString();
                                    rg_zb.DicData["MC"] = rcjYwflInfo.Mc;
                                    rg_zb.DicData["RCJ_ID"] = rcjStruct.RcjId;
                                    rg_zb.DicData["DW"] = rcjUnit;

                                    rg_zb.DicData["ZSXSL"] = (zsxsl == 0 ? 0 : rcjzsxsl * de_sl / zsxsl).ToString();//总数量将按照比例进行汇总。
                                    rg_zb.DicData["DJYH_TOTAL"] = (rg_zb.Dj * Convert.ToDecimal(rg_zb.DicData["ZSXSL"] == "" ? "0" : rg_zb.DicData["ZSXSL"])).ToString();

                                    listReturn.Add(rg_zb);
                                }
                            }

                            // Over-use step for every material whose unit is not "(%)", including
                            // base and auxiliary ones that the first branch left out. It runs only
                            // when both values are positive and SJSL exceeds DJYH_PRICE; e.g. 8
                            // and 10 qualify, 10 and 8 do not.
                            if (rcjldmc == "材料" && rcjUnit != "(%)")
                            {
                                if (zsxsl_rcj > 0 && sl_rcj > 0 && sl_rcj - zsxsl_rcj > 0)
                                {
                                    // With components, each component that is itself over-used
                                    // gets a "辅材" row. Components without a summary row, or
                                    // without a positive DJYH_PRICE below SJSL, are skipped.
                                    if (rcjYwflInfo.Children.Count > 0)
                                    {
                                        foreach (QingBiaoData xzzbChildStruct in rcjYwflInfo.Children)
                                        {
                                            if (!_mapRcjZgbTextInfo.ContainsKey(xzzbChildStruct.RcjId))
                                            {
                                                continue;
                                            }
                                            QingBiaoData child_rcj = _mapRcjZgbTextInfo[xzzbChildStruct.RcjId];
                                            decimal dj_dcjhz = Convert.ToDecimal(child_rcj.DicData["DJYH_PRICE"] == "" ? "0" : child_rcj.DicData["DJYH_PRICE"]);
                                            decimal sl_dcjhz = Convert.ToDecimal(child_rcj.DicData["SJSL"] == "" ? "0" : child_rcj.DicData["SJSL"]);

                                            QingBiaoData zbInfo = listReturn.Find(x => x.RcjId == xzzbChildStruct.RcjId && x.Rcjlb == "辅材");
                                            //_mapRcjZgbTextInfo分享预算信息，里面有辅材，其他信息均来自实物量信息
                                            if (_mapRcjZgbTextInfo.ContainsKey(xzzbChildStruct.RcjId)
                                                && dj_dcjhz > 0
                                                && sl_dcjhz - dj_dcjhz > 0)
                                            {
                                                if (zbInfo != null)
                                                {
                                                    // Share uses the component quantity times the quota
                                                    // resource quantity times the quota quantity over
                                                    // the bill quantity, matching the formula of the
                                                    // first branch.
                                                    zbInfo.DicData["ZSXSL"] = (zbInfo.Sl + (zsxsl == 0 ? 0 : xzzbChildStruct.Sl * rcjStruct.Sl * de_sl / zsxsl)).ToString();//实际数量
                                                    zbInfo.DicData["DJYH_TOTAL"] = (zbInfo.Dj * Convert.ToDecimal(zbInfo.DicData["ZSXSL"] == "" ? "0" : zbInfo.DicData["ZSXSL"])).ToString();//总的用量
                                                }
                                                else
                                                {
                                                    zbInfo = new QingBiaoData();

                                                    zbInfo.DicData["RCJLB"] = "辅材";
                                                    // The excess is stored as DJYH_PRICE; e.g. a
                                                    // component with SJSL 5 and DJYH_PRICE 3 gives 2.
                                                    zbInfo.DicData["DJYH_PRICE"] = (sl_dcjhz - dj_dcjhz).ToString();
                                                    zbInfo.DicData["MC"] = child_rcj.Mc;
                                                    zbInfo.DicData["RCJ_ID"] = xzzbChildStruct.RcjId;
                                                    zbInfo.DicData["DW"] = child_rcj.Dw;
                                                    zbInfo.DicData["ZSXSL"] = (zsxsl == 0 ? 0 : xzzbChildStruct.Sl * rcjStruct.Sl * de_sl / zsxsl).ToString();//总数量将按照比例进行汇总。
                                                    zbInfo.DicData["DJYH_TOTAL"] = (zbInfo.Dj * Convert.ToDecimal(zbInfo.DicData["ZSXSL"] == "" ? "0" : zbInfo.DicData["ZSXSL"])).ToString();


                                                    listReturn.Add(zbInfo);
                                                }
                                            }
                                        }
                                    }

                                    else
                                    {
                                        // Without components, the resource itself gets a "辅材" row
                                        // keyed by its own id.
                                        QingBiaoData zbInfo = listReturn.Find(x => x.RcjId == rcjStruct.RcjId && x.Rcjlb == "辅材");//找到汇总算此时的应有项目。

                                        if (zbInfo != null)
                                        {
                                            
                                            zbInfo.DicData["ZSXSL"] = (zbInfo.Sl + (zsxsl == 0 ? 0 : rcjzsxsl * de_sl / zsxsl)).ToString();
                                            // DJYH_TOTAL here is Dj times Sl, not Dj times the
                                            // ZSXSL just written. continue then skips the
                                            // mix-total loop for this resource.
                                            zbInfo.DicData["DJYH_TOTAL"] = (zbInfo.Dj * zbInfo.Sl).ToString();
                                            continue;
                                        }
                                        else
                                        {
                                            zbInfo = new QingBiaoData();

                                            zbInfo.DicData["RCJLB"] = "辅材";
                                            // The stored excess is SJSL minus DJYH_PRICE of the
                                            // resource; e.g. 10 and 8 give 2.
                                            zbInfo.DicData["DJYH_PRICE"] = (sl_rcj - zsxsl_rcj).ToString();
                                            zbInfo.DicData["MC"] = rcjYwflInfo.Mc;
                                            zbInfo.DicData["RCJ_ID"] = rcjStruct.RcjId;
                                            zbInfo.DicData["DW"] = rcjUnit;

                                            zbInfo.DicData["ZSXSL"] = (zsxsl == 0 ? 0 : rcjzsxsl * de_sl / zsxsl).ToString();//总数量将按照比例进行汇总。
                                            zbInfo.DicData["DJYH_TOTAL"] = (zbInfo.Dj * Convert.ToDecimal(zbInfo.DicData["ZSXSL"] == "" ? "0" : zbInfo.DicData["ZSXSL"])).ToString();//统一量纲后的超耗价格

                                            listReturn.Add(zbInfo);
                                        }
                                    }
                                    
                                }
                            }

                        }

                        // Mix totals: when this quota resource is one of the composite materials,
                        // its components are summed into five buckets by name. The buckets reset
                        // for each composite, and a row is added for every quota resource
                        // occurrence, so a composite used by two quota items yields two rows.
                        foreach (QingBiaoData qdmcInfo in _mapQdmc2Info.Values)
                        {
                            decimal partA = 0;
                            decimal partB = 0;
                            decimal partC = 0;
                            decimal partE = 0;
                            decimal partD = 0;
                            if (rcjStruct.RcjId == qdmcInfo.RcjId)
                            {
                                foreach (QingBiaoData mixChild in qdmcInfo.Children)
                                {
                                    // A component with an empty id or no summary row is left out
                                    // of every bucket. The name and unit come from the summary
                                    // row, while the quantity comes from the component entry.
                                    if (mixChild.RcjId != "" && _mapRcjZgbTextInfo.ContainsKey(mixChild.RcjId))
                                    {
                                        QingBiaoData mixInfo = _mapRcjZgbTextInfo[mixChild.RcjId];
                                        string mixUnit = mixInfo.Dw;
                                        string mixName = mixInfo.Mc;
                                        decimal mixSl = mixChild.Sl;
                                        // e.g. a component quantity of 0.25 in MixScaledUnit
                                        // counts as 250.
                                        if (mixUnit == MixScaledUnit)
                                        {
                                            mixSl *= 1000;
                                        }
                                        // The order of the checks matters: a name that contains
                                        // several markers is counted only in the first matching
                                        // bucket, and a name matching none is dropped.
                                        if (mixName.Contains(MixPartA))
                                        {
                                            partA += mixSl;
                                        }
                                        else if (mixName.Contains(MixPartB))
                                        {
                                            partB += mixSl;
                                        }
                                        else if (mixName.Contains(MixPartC))
                                        {
                                            partC += mixSl;
                                        }
                                        else if (mixName == MixPartD1 || mixName == MixPartD2)
                                        {
                                            partD += mixSl;
                                        }
                                        else if (mixName.Contains(MixPartE))
                                        {
                                            partE += mixSl;
                                        }
                                    }
                                }

                                // The row carries the bill item's name, the five sums, the
                                // composite's SJSL as DJYH_PRICE and the bill item's link value.
                                // It is typed TbhntclMx and goes into the project-wide
                                // gc.ListQtxmEx, not into the item's children.
                                QingBiaoData mixTotal = new QingBiaoData();
                                mixTotal.DicData.Add("MC", fbfxInfo.Mc);
                                mixTotal.DicData.Add(MixKeyA, partA.ToString());
                                mixTotal.DicData.Add(MixKeyB, partB.ToString());
                                mixTotal.DicData.Add(MixKeyC, partC.ToString());
                                mixTotal.DicData.Add(MixKeyD, partD.ToString());
                                mixTotal.DicData.Add(MixKeyE, partE.ToString());
                                mixTotal.DicData.Add("DJYH_PRICE", qdmcInfo.DicData["SJSL"]);
                                mixTotal.DicData.Add(QdLinkKey, fbfxInfo.DicData[QdLinkKey]);
                                mixTotal.DataType = EnumDataType.TbhntclMx;
                                gc.ListQtxmEx.Add(mixTotal);
                            }
                        }
                    }
                }
                // Rows are appended after all quota children are processed, once per bill item.
                fbfxInfo.OtherChildren.AddRange(listReturn);

            }
        }
    }
}
