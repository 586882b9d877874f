/*
 * Builds per-bill-item resource summaries during import. InitDelayData runs the base step and a
 * DataCommon pass, then setDataFromDeRcjAndRcjhz indexes gc.ListRcjhzMx by RcjId and walks each
 * QingDan item's quota children and their resources. Material, labour and machinery resources each
 * add or update a row in a per-item list. DJYH_PRICE is set when a row is created, and ZSXSL
 * accumulates pro-rated shares read back from its own text. Over-used labour and materials may add
 * further rows, and a per-resource counted list keeps that step from adding the same share twice;
 * each item's list is then appended to its OtherChildren.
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
    /// 外测2019 交换模型
    /// </summary>
    public class Import_sdsl11 : Import
    {
        /// <summary>
        /// Helper whose SetDataFromRcjhz call runs before the summary pass in InitDelayData.
        /// </summary>
        DataCommon dataCommon = new DataCommon();

        /// <summary>
        /// Call order matters: setDataFromDeRcjAndRcjhz reads DJYH_PRICE, SJSL and the
        /// RCJ_ISBASE/RCJ_ISAUX flags from the summary rows, so it runs after the base step and the
        /// DataCommon call have set them.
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
            // Summary rows indexed by RcjId, with the first row winning for a duplicate id. Every
            // resource and component lookup below goes through this map.
            foreach (QingBiaoData o in gc.ListRcjhzMx)
            {
                if (!_mapRcjZgbTextInfo.ContainsKey(o.RcjId))
                {
                    _mapRcjZgbTextInfo.Add(o.RcjId, o);//材料的GUID作为索引。
                }
            }
            Dictionary<string, QingBiaoData> _mapQdmc2Info = new Dictionary<string, QingBiaoData>();

            foreach (QingBiaoData o in gc.ListRcjhzMx.Where(o => (o.Children.Count()>0 && o.Rcjlb == "清单" && o.DicData["RCJ_ISAUX"]!="1")))//辅材不要。
            {
                if (!_mapQdmc2Info.ContainsKey(o.RcjId))
                {
                    _mapQdmc2Info.Add(o.RcjId, o);//材料的GUID作为索引。
                }
            }

            //遍历分部分项。

             

            foreach (QingBiaoData fbfxInfo in gc.ListFbfx.Where(o => o.DataType==EnumDataType.QingDan))//清单
            {
                // Bill item quantity and the divisor of every share below. When it is 0, each
                // share is forced to 0 rather than dividing.
                decimal zsxsl = fbfxInfo.Sl;//清单总数量
                // Rows for this bill item only. The list is rebuilt for each item and appended to
                // OtherChildren after all quota children.
                List<QingBiaoData> listReturn = new List<QingBiaoData>();

                foreach (QingBiaoData regbField in fbfxInfo.Children)//基价定额
                {
                    // Quota quantity, multiplied into every share for this quota's resources.
                    decimal de_sl = regbField.Sl;
                    foreach (QingBiaoData rcjStruct in regbField.ListRcj)//清单的某个子项
                    {
                        

                        if (_mapRcjZgbTextInfo.ContainsKey(rcjStruct.RcjId))
                        {
                            QingBiaoData rcjYwflInfo = _mapRcjZgbTextInfo[rcjStruct.RcjId];
                            // Set to 1, so each ZSXSL formula below counts the quota's resource
                            // quantity once.
                            // Example: Sl 2, quota quantity 5, bill quantity 10 gives 2*1*5/10 =
                            // 1.
                            decimal rcjzsxsl = 1;//人材机总数量
                            // Entries already summed for this resource above; the over-use step
                            // below must not add the same share to them again.
                            List<QingBiaoData> counted = new List<QingBiaoData>();

                            // An empty DJYH_PRICE or SJSL is read as 0. A non-numeric value makes
                            // Convert.ToDecimal throw FormatException.
                            decimal zsxsl_rcj = Convert.ToDecimal(rcjYwflInfo.DicData["DJYH_PRICE"] == "" ? "0" : rcjYwflInfo.DicData["DJYH_PRICE"]);//人材机总数量
                            decimal sl_rcj = Convert.ToDecimal(rcjYwflInfo.DicData["SJSL"] == "" ? "0" : rcjYwflInfo.DicData["SJSL"]);   //指标汇总用的数。
                            string rcjldmc = rcjYwflInfo.Rcjlb;//人材机
                            string rcjUnit = rcjYwflInfo.Dw;

                            //基数材料不进行汇总。
                            if(rcjldmc=="材料"&&rcjUnit!="(%)"&&rcjYwflInfo.DicData["RCJ_ISBASE"]=="0"&&rcjYwflInfo.DicData["RCJ_ISAUX"]=="0")
                            {

                                // Ordinary materials only: unit not "(%)", and RCJ_ISBASE and
                                // RCJ_ISAUX both "0". For a component, _xh is the smaller of
                                // DJYH_PRICE and SJSL, or SJSL when DJYH_PRICE is 0; e.g. 8 and 10
                                // give 8, 0 and 10 give 10.
                                decimal _xh;
                                // A material with children is summarised through its components,
                                // each with its own "材料" row. The parent gets no row in this
                                // branch.
                                if(rcjYwflInfo.Children.Count>0)
                                {
                                    foreach (QingBiaoData child in rcjYwflInfo.Children)
                                    {
                                        if (_mapRcjZgbTextInfo.ContainsKey(child.RcjId))
                                        {
                                            QingBiaoData rcjChildInfo = _mapRcjZgbTextInfo[child.RcjId];

                                            decimal out_cl = Convert.ToDecimal(rcjChildInfo.DicData["DJYH_PRICE"] == "" ? "0" : rcjChildInfo.DicData["DJYH_PRICE"]);//总的用量
                                            decimal instock_cl = Convert.ToDecimal(rcjChildInfo.DicData["SJSL"] == "" ? "0" : rcjChildInfo.DicData["SJSL"]);//实际数量

                                            if(out_cl!=0)
                                            {
                                                if(out_cl>instock_cl)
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

                                            // Matched on id and "材料", so a row of another category
                                            // with this id is not reused here.
                                            QingBiaoData zbInfo = listReturn.Find(x => x.RcjId == child.RcjId&&x.Rcjlb=="材料");//只考虑材料
                                            if (zbInfo != null)
                                            {
                                                // An existing entry adds the current quota item's
                                                // share to its ZSXSL, so every quota item using
                                                // this component is counted.
                                                zbInfo.DicData["ZSXSL"] = (Convert.ToDecimal(zbInfo.DicData["ZSXSL"] == "" ? "0" : zbInfo.DicData["ZSXSL"]) + (zsxsl == 0 ? 0 : rcjStruct.Sl * child.Sl * de_sl / zsxsl)).ToString();//实际数量
                                                // DJYH_TOTAL is recomputed as Dj times the updated
                                                // ZSXSL.
                                                zbInfo.DicData["DJYH_TOTAL"] = (zbInfo.Dj * Convert.ToDecimal(zbInfo.DicData["ZSXSL"] == "" ? "0" : zbInfo.DicData["ZSXSL"])).ToString();//总的用量

                                            }
                                            else
                                            {
                                                //接下来以总数量优先。

                                                zbInfo = new QingBiaoData();

                                                // Name, unit and RCJ_ID all come from the
                                                // component.
                                                zbInfo.DicData["RCJLB"] = "材料";
                                                // Written only at creation, so later quota items
                                                // using this component keep the first value.
                                                zbInfo.DicData["DJYH_PRICE"] = _xh.ToString();//材料总预算消耗量。
                                                zbInfo.DicData["MC"] = rcjChildInfo.Mc;
                                                zbInfo.DicData["RCJ_ID"] = child.RcjId;
                                                zbInfo.DicData["DW"] = rcjChildInfo.Dw;

                                                // e.g. resource quantity 2, component quantity 0.5,
                                                // quota quantity 4 and bill quantity 8 give
                                                // 2*0.5*4/8 = 0.5.
                                                zbInfo.DicData["ZSXSL"] = (zsxsl == 0 ? 0 : rcjStruct.Sl * child.Sl * de_sl / zsxsl).ToString();//总数量将按照比例进行汇总。
                                                zbInfo.DicData["DJYH_TOTAL"] = (zbInfo.Dj * Convert.ToDecimal(zbInfo.DicData["ZSXSL"] == "" ? "0" : zbInfo.DicData["ZSXSL"])).ToString();

                                                listReturn.Add(zbInfo);
                                            }
                                            // New and reused rows alike are recorded, so the
                                            // over-use step for this resource leaves them alone.
                                            counted.Add(zbInfo);
                                        }
                                    }
                                }
                                else
                                {
                                    //限制超耗量
                                    if (zsxsl_rcj > 0 && sl_rcj > zsxsl_rcj)
                                    {
                                        //只用更改DJYH_PRICE
                                        _xh = sl_rcj;
                                    }
                                    else
                                    {
                                        _xh = zsxsl_rcj;
                                    }

                                    //以超耗为准

                                    QingBiaoData cl_zb = listReturn.Find(x => x.RcjId == rcjStruct.RcjId);//模拟的材料人材机
                                    //模拟的材料人材机信息。
                                    if(cl_zb!= null)
                                    {
                                        // The lookup in this branch matches RcjId only, so a row
                                        // of any category with this id is extended. Its share is
                                        // resource quantity times quota quantity over bill
                                        // quantity; e.g. 2*4/8 = 1.
                                        cl_zb.DicData["ZSXSL"] = (Convert.ToDecimal(cl_zb.DicData["ZSXSL"] == "" ? "0" : cl_zb.DicData["ZSXSL"]) + (zsxsl == 0 ? 0 : rcjStruct.Sl * rcjzsxsl*de_sl / zsxsl)).ToString();//实际数量
                                        cl_zb.DicData["DJYH_TOTAL"] = (cl_zb.Dj * Convert.ToDecimal(cl_zb.DicData["ZSXSL"] == "" ? "0" : cl_zb.DicData["ZSXSL"])).ToString();//总的用量

                                    }
                                    else
                                    {
                                        // A new row's DJYH_PRICE is _xh: SJSL when DJYH_PRICE is
                                        // positive and SJSL exceeds it, otherwise DJYH_PRICE. For
                                        // example, 8 and 10 give 10, 12 and 10 give 12, and 0 and
                                        // 10 give 0.
                                        cl_zb = new QingBiaoData();

                                        cl_zb.DicData["RCJLB"] = "材料";
                                        cl_zb.DicData["DJYH_PRICE"] = _xh.ToString();//材料总预算消耗量。
                                        cl_zb.DicData["MC"] = rcjYwflInfo.Mc;
                                        cl_zb.DicData["RCJ_ID"] = rcjStruct.RcjId;
                                        cl_zb.DicData["DW"] = rcjUnit;

                                        cl_zb.DicData["ZSXSL"] = (zsxsl == 0 ? 0 : rcjStruct.Sl * rcjzsxsl * de_sl / zsxsl).ToString();//总数量将按照比例进行汇总。
                                        cl_zb.DicData["DJYH_TOTAL"] = (cl_zb.Dj * Convert.ToDecimal(cl_zb.DicData["ZSXSL"] == "" ? "0" : cl_zb.DicData["ZSXSL"])).ToString();

                                        listReturn.Add(cl_zb);
                                    }
                                    // Recorded as counted so the over-use step does not add this
                                    // resource's share again.
                                    counted.Add(cl_zb);
                                }
                            }

                            if (rcjldmc == "人工")
                            {
                                // Labour uses the same DJYH_PRICE choice and id-only lookup as a
                                // plain material without components, and its row is also marked
                                // counted.
                                decimal _xh;
                                if (zsxsl_rcj > 0 && sl_rcj > zsxsl_rcj)
                                {
                                    //只用更改DJYH_PRICE
                                    _xh = sl_rcj;
                                }
                                else
                                {
                                    _xh = zsxsl_rcj;
                                }

                                //以超耗为准

                                QingBiaoData rg_zb = listReturn.Find(x => x.RcjId == rcjStruct.RcjId);//模拟的材料人材机
                                //模拟的材料人材机信息。
                                if (rg_zb != null)
                                {
                                    rg_zb.DicData["ZSXSL"] = (Convert.ToDecimal(rg_zb.DicData["ZSXSL"] == "" ? "0" : rg_zb.DicData["ZSXSL"]) + (zsxsl == 0 ? 0 : rcjStruct.Sl * rcjzsxsl * de_sl / zsxsl)).ToString();//实际数量
                                    rg_zb.DicData["DJYH_TOTAL"] = (rg_zb.Dj * Convert.ToDecimal(rg_zb.DicData["ZSXSL"] == "" ? "0" : rg_zb.DicData["ZSXSL"])).ToString();//总的用量

                                }
                                else
                                {
                                    rg_zb = new QingBiaoData();

                                    rg_zb.DicData["RCJLB"] = "人工";
                                    rg_zb.DicData["DJYH_PRICE"] = _xh.ToString();//材料总预算消耗量。
                                    rg_zb.DicData["MC"] = rcjYwflInfo.Mc;
                                    rg_zb.DicData["RCJ_ID"] = rcjStruct.RcjId;
                                    rg_zb.DicData["DW"] = rcjUnit;

                                    rg_zb.DicData["ZSXSL"] = (zsxsl == 0 ? 0 : rcjStruct.Sl * rcjzsxsl * de_sl / zsxsl).ToString();//总数量将按照比例进行汇总。
                                    rg_zb.DicData["DJYH_TOTAL"] = (rg_zb.Dj * Convert.ToDecimal(rg_zb.DicData["ZSXSL"] == "" ? "0" : rg_zb.DicData["ZSXSL"])).ToString();

                                    listReturn.Add(rg_zb);
                                }
                                counted.Add(rg_zb);
                            }

                            if (rcjldmc == "人工" || rcjldmc == "材料")//除人工费、材料费控制减扣，机械费和其他费用不控制减扣
                            {
                                // The over-use step runs only when DJYH_PRICE and SJSL are both
                                // positive and SJSL is larger; e.g. 8 and 10 qualify, 10 and 10 do
                                // not. This condition has no base, auxiliary or "(%)" filter, so
                                // those materials also reach it.
                                if (zsxsl_rcj > 0 && sl_rcj > 0 && sl_rcj - zsxsl_rcj > 0)
                                {
                                    // Components here come from the quota resource's own Children,
                                    // not from the summary row's. A resource whose quota entry
                                    // lists no children takes the else path even if its summary
                                    // row has components.
                                    if (rcjStruct.Children.Count > 0)
                                    {
                                        foreach (QingBiaoData xzzbChildStruct in rcjStruct.Children)
                                        {
                                            if (!_mapRcjZgbTextInfo.ContainsKey(xzzbChildStruct.RcjId))
                                            {
                                                continue;
                                            }
                                            QingBiaoData child_rcj = _mapRcjZgbTextInfo[xzzbChildStruct.RcjId];
                                            decimal dj_dcjhz = Convert.ToDecimal(child_rcj.DicData["DJYH_PRICE"] == "" ? "0" : child_rcj.DicData["DJYH_PRICE"]);
                                            // A component qualifies only when its own DJYH_PRICE
                                            // is positive and its SJSL is larger.
                                            decimal sl_dcjhz = Convert.ToDecimal(child_rcj.DicData["SJSL"] == "" ? "0" : child_rcj.DicData["SJSL"]);

                                            // This lookup has no category filter, so an entry from
                                            // an earlier branch with the same id is reused and
                                            // added to.
                                            QingBiaoData zbInfo = listReturn.Find(x => x.RcjId == xzzbChildStruct.RcjId);//只考虑材料
                                            //_mapRcjZgbTextInfo分享预算信息，里面有辅材，其他信息均来自实物量信息
                                            if (_mapRcjZgbTextInfo.ContainsKey(xzzbChildStruct.RcjId)
                                                && dj_dcjhz > 0
                                                && sl_dcjhz - dj_dcjhz > 0)
                                            {
                                                if (zbInfo != null)
                                                {
                                                    // A row already counted for this resource is left
                                                    // unchanged, and continue moves on to the next
                                                    // component.
                                                    if (counted.Contains(zbInfo)) continue;
                                                    zbInfo.DicData["ZSXSL"] = (Convert.ToDecimal(zbInfo.DicData["ZSXSL"] == "" ? "0" : zbInfo.DicData["ZSXSL"]) + (zsxsl == 0 ? 0 : xzzbChildStruct.Sl * rcjStruct.Sl * de_sl / zsxsl)).ToString();//实际数量
                                                    zbInfo.DicData["DJYH_TOTAL"] = (zbInfo.Dj * Convert.ToDecimal(zbInfo.DicData["ZSXSL"] == "" ? "0" : zbInfo.DicData["ZSXSL"])).ToString();//总的用量
                                                }
                                                else
                                                {
                                                    zbInfo = new QingBiaoData();

                                                    zbInfo.DicData["RCJLB"] = "材料";
                                                    // New rows are labelled "材料" and carry the
                                                    // component's excess; e.g. SJSL 5 and DJYH_PRICE 3
                                                    // give 2.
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

                                        // Without quota children, the resource's own row is reused
                                        // by id. Its ZSXSL grows only if this resource's
                                        // plain-material or labour step did not already count it,
                                        // but DJYH_TOTAL is recomputed either way.
                                        QingBiaoData zbInfo = listReturn.Find(x => x.RcjId == rcjStruct.RcjId);//找到汇总算此时的应有项目。

                                        if (zbInfo != null)
                                        {
                                            if (!counted.Contains(zbInfo))
                                            zbInfo.DicData["ZSXSL"] = (Convert.ToDecimal(zbInfo.DicData["ZSXSL"] == "" ? "0" : zbInfo.DicData["ZSXSL"]) + (zsxsl == 0 ? 0 : rcjStruct.Sl * rcjzsxsl * de_sl / zsxsl)).ToString();
                                            zbInfo.DicData["DJYH_TOTAL"] = (zbInfo.Dj * Convert.ToDecimal(zbInfo.DicData["ZSXSL"] == "" ? "0" : zbInfo.DicData["ZSXSL"])).ToString();

                                        }
                                        else
                                        {
                                            // A row is created when none with this id exists yet,
                                            // for example for a base or auxiliary material, or for
                                            // one whose summary row was split into components
                                            // above.
                                            zbInfo = new QingBiaoData();

                                            zbInfo.DicData["RCJLB"] = rcjldmc;
                                            // The stored excess is SJSL minus DJYH_PRICE; e.g. 10
                                            // and 8 give 2.
                                            zbInfo.DicData["DJYH_PRICE"] = (sl_rcj - zsxsl_rcj).ToString();
                                            zbInfo.DicData["MC"] = rcjYwflInfo.Mc;
                                            zbInfo.DicData["RCJ_ID"] = rcjStruct.RcjId;
                                            zbInfo.DicData["DW"] = rcjUnit;

                                            zbInfo.DicData["ZSXSL"] = (zsxsl == 0 ? 0 : rcjStruct.Sl * rcjzsxsl * de_sl / zsxsl).ToString();//总数量将按照比例进行汇总。
                                            zbInfo.DicData["DJYH_TOTAL"] = (zbInfo.Dj * Convert.ToDecimal(zbInfo.DicData["ZSXSL"] == "" ? "0" : zbInfo.DicData["ZSXSL"])).ToString();//统一量纲后的超耗价格

                                            listReturn.Add(zbInfo);
                                        }
                                    }
                                    
                                }
                            }   

                            // Matches the stored category, which is written as
                            // 机械.
                            if(rcjldmc == "机械" )
                            {
                                // Machinery takes the same DJYH_PRICE choice and id-only lookup as
                                // labour. It never enters the over-use step and is not added to
                                // counted.
                                decimal _xh;
                                if (zsxsl_rcj > 0 && sl_rcj > zsxsl_rcj)
                                {
                                    //只用更改DJYH_PRICE
                                    _xh = sl_rcj;
                                }
                                else
                                {
                                    _xh = zsxsl_rcj;
                                }

                                //以超耗为准

                                QingBiaoData jx_zb = listReturn.Find(x => x.RcjId == rcjStruct.RcjId);//模拟的材料人材机
                                //模拟的材料人材机信息。
                                if (jx_zb != null)
                                {    
                                    // Share is resource quantity times quota quantity over bill
                                    // quantity, added to the ZSXSL already stored for this id.
                                    jx_zb.DicData["ZSXSL"] = (Convert.ToDecimal(jx_zb.DicData["ZSXSL"] == "" ? "0" : jx_zb.DicData["ZSXSL"]) + (zsxsl == 0 ? 0 : rcjStruct.Sl * rcjzsxsl * de_sl / zsxsl)).ToString();//实际数量
                                    jx_zb.DicData["DJYH_TOTAL"] = (jx_zb.Dj * Convert.ToDecimal(jx_zb.DicData["ZSXSL"] == "" ? "0" : jx_zb.DicData["ZSXSL"])).ToString();//总的用量

                                }
                                else
                                {
                                    jx_zb = new QingBiaoData();

                                    jx_zb.DicData["RCJLB"] = "机械";
                                    jx_zb.DicData["DJYH_PRICE"] = _xh.ToString();//材料总预算消耗量。
                                    jx_zb.DicData["MC"] = rcjYwflInfo.Mc;
                                    jx_zb.DicData["RCJ_ID"] = rcjStruct.RcjId;
                                    jx_zb.DicData["DW"] = rcjUnit;

                                    jx_zb.DicData["ZSXSL"] = (zsxsl == 0 ? 0 : rcjStruct.Sl * rcjzsxsl * de_sl / zsxsl).ToString();//总数量将按照比例进行汇总。
                                    jx_zb.DicData["DJYH_TOTAL"] = (jx_zb.Dj * Convert.ToDecimal(jx_zb.DicData["ZSXSL"] == "" ? "0" : jx_zb.DicData["ZSXSL"])).ToString();

                                    listReturn.Add(jx_zb);
                                }
                            }

                        }
                    }
                }
                // Rows are appended once per bill item, after all its quota children have been
                // processed.
                fbfxInfo.OtherChildren.AddRange(listReturn);
            }
        }
    }
}
