/*
 * Adds derived quantity fields to each unit whose Lb is 3 in a project, before the shared import
 * step runs. For each such unit it builds a lookup of resource summary rows by RcjId. Fee rows get
 * quantities summed from their children by resource type. Resource rows get values picked from
 * their children by name or unit. Bill rows in ListFbfx and ListCsxm have their tgc1 text split at
 * the last '+' into an extra child record. Results are stored as strings in DicData, and
 * base.InitDelayData runs only after the loop over these units ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataBaseInterFace.Model;

namespace Alvorio.ImportMem
{
    public class Import_anjishuili : Import
    {
        /// <summary>
        /// DicData.Add is used throughout, so none of the written keys may already exist on a row.
        /// </summary>
        protected override void InitDelayData(XmData xm)
        {
            foreach (Dwgc gc in xm.gGcList.FindAll(o => o.Lb == 3))
            {
                // Keyed by RcjId; when ids repeat, only the first row is kept, so later duplicates
                // never feed the lookups below.
                Dictionary<string, QingBiaoData> dicRcj = new Dictionary<string, QingBiaoData>();
                foreach (QingBiaoData qb in gc.ListRcjhzMx)
                {
                    if (!dicRcj.ContainsKey(qb.RcjId))
                    {
                        dicRcj.Add(qb.RcjId, qb);
                    }
                }
                // Fee rows: each child is resolved through dicRcj, and its quantity goes into a
                // bucket chosen by the resolved row's rcjlx; children with no match add nothing.
                foreach (QingBiaoData qb in gc.ListRcjhzMx.Where(p => p.Pblb == "建安费" || p.Pblb == "措施费"))
                {
                    decimal gljssl = 0, dddjsl = 0, jslsl = 0, yzbxsl = 0, rsjsl = 0, cljssl = 0;
                    foreach (QingBiaoData qbChild in qb.Children)
                    {
                        decimal sl = 0;
                        if (dicRcj.ContainsKey(qbChild.RcjId))
                        {
                            QingBiaoData rcjData = dicRcj[qbChild.RcjId];
                            // The unit comes from the resolved row, but the quantity comes from
                            // the child; with unit 台班 it is scaled by 1000, e.g. Sl 0.0125 adds
                            // 12.5.
                            if (rcjData.Dw == "台班")
                            {
                                sl = qbChild.Sl * 1000;
                            }
                            else
                            {
                                sl = qbChild.Sl;
                            }
                            // Every matched row must carry an rcjlx entry, or the indexer throws
                            // KeyNotFoundException.
                            string rcjlx = rcjData.DicData["rcjlx"];
                            string rcjmc = rcjData.Mc;
                            switch (rcjlx)
                            {
                                case "建安费":
                                    rsjsl += sl;
                                    break;
                                case "措施费":
                                    gljssl += sl;
                                    break;
                                case "人材机":
                                    jslsl += sl;
                                    break;
                                case "材料":
                                    cljssl += sl;
                                    break;
                                case "0":
                                    dddjsl += sl;
                                    break;
                                default: break;
                            }
                            // This name check is separate from the type switch, so one child can
                            // count both in its type bucket and in yzbxsl.
                            if (rcjmc == "轮件费")
                            {
                                yzbxsl += sl;
                            }
                        }
                    }
                    // Sums are rounded to 3 decimals with midpoints away from zero, e.g. 1.2345
                    // becomes 1.235; a row with no matched children gets "0" for each key.
                    qb.DicData.Add("rsjsl", (Math.Round(rsjsl, 3, MidpointRounding.AwayFromZero)).ToString());
                    qb.DicData.Add("cljssl", (Math.Round(cljssl, 3, MidpointRounding.AwayFromZero)).ToString());
                    qb.DicData.Add("jslsl", (Math.Round(jslsl, 3, MidpointRounding.AwayFromZero)).ToString());
                    qb.DicData.Add("gljssl", (Math.Round(gljssl, 3, MidpointRounding.AwayFromZero)).ToString());
                    qb.DicData.Add("yzbxsl", (Math.Round(yzbxsl, 3, MidpointRounding.AwayFromZero)).ToString());
                }
                // For resource rows whose unit is not 元, values come from the resolved row's own
                // Sl rather than the child's. They are assigned, not summed, so when several
                // children match, the last one in Children wins.
                foreach (QingBiaoData qb in gc.ListRcjhzMx.Where(p => p.Pblb == "人材机" && p.Rcjlb == "人材机" && p.Dw!="元"))
                {
                    decimal jzgcssl = 0, ljzjsl = 0, strwjsl = 0, fzjssl = 0, wzssl = 0, gljssl = 0, zjxgcssl = 0, sgzssl = 0, tdssl = 0;
                    foreach (QingBiaoData qbChild in qb.Children)
                    {
                        if (dicRcj.ContainsKey(qbChild.RcjId))
                        {
                            QingBiaoData rcjData = dicRcj[qbChild.RcjId];
                            decimal sl = rcjData.Sl;
                            string rcjlx = rcjData.DicData["rcjlx"];
                            string rcjmc=rcjData.Mc;
                            string rcjdw=rcjData.Dw;
                            switch (rcjmc)
                            {
                                case "锚定板": ljzjsl = sl; break;
                                case "隧道加固费": ljzjsl = sl; break;
                                case "砂浆": strwjsl = sl; break;
                                case "其他": strwjsl = sl; break;
                                case "铁路系统轨道(综合)": fzjssl = sl; break;
                                case "通信系统(综合)": fzjssl = sl; break;
                                case "站场设备(综合)": wzssl = sl; break;
                                case "路基支挡加固费": wzssl = sl; break;
                                case "防洪工程": gljssl = sl; break;
                                case "桥梁加固(单价)": gljssl = sl; break;
                                case "列车信号控制运营组(综合)": zjxgcssl = sl; break;
                                case "三角形断肢骨折内固定器": sgzssl = sl; break;
                                default:break;
                            }
                            // Unit 根 sets jzgcssl whatever the name, so one child can set both
                            // this and a name-based value.
                            if (rcjdw == "根")
                            {
                                jzgcssl = sl;
                            }
                            // Needs both the name and the unit to match; the value is stored under
                            // the key tdjgfssl.
                            if (rcjmc == "铁塔" && rcjdw == "台")
                            {
                                tdssl = sl;
                            }
                        }
                    }
                    // These are rounded to 2 decimals, while fee rows use 3; e.g. 2.345 becomes
                    // 2.35.
                    qb.DicData.Add("zjxgcssl", (Math.Round(zjxgcssl, 2, MidpointRounding.AwayFromZero)).ToString());
                    qb.DicData.Add("jzgcssl", (Math.Round(jzgcssl, 2, MidpointRounding.AwayFromZero)).ToString());
                    qb.DicData.Add("ljzjsl", (Math.Round(ljzjsl, 2, MidpointRounding.AwayFromZero)).ToString());
                    qb.DicData.Add("strwjsl", (Math.Round(strwjsl, 2, MidpointRounding.AwayFromZero)).ToString());
                    qb.DicData.Add("fzjssl", (Math.Round(fzjssl, 2, MidpointRounding.AwayFromZero)).ToString());
                    qb.DicData.Add("wzssl", (Math.Round(wzssl, 2, MidpointRounding.AwayFromZero)).ToString());
                    qb.DicData.Add("gljssl", (Math.Round(gljssl, 2, MidpointRounding.AwayFromZero)).ToString());
                    qb.DicData.Add("sgzssl", (Math.Round(sgzssl, 2, MidpointRounding.AwayFromZero)).ToString());
                    qb.DicData.Add("tdjgfssl", (Math.Round(tdssl, 2, MidpointRounding.AwayFromZero)).ToString());
                }
                // For bill rows other than 建安费, a tgc1 such as "a+b+c" gives art "a+b" (text
                // before the last '+') and rcjmc "c" (text after it).
                foreach (QingBiaoData qbFbfbMx in gc.ListFbfx.FindAll(o => o.DataType == EnumDataType.QingDan && o.Xmlb != "建安费"))
                {
                    string name = qbFbfbMx.DicData["tgc1"];
                    string art = "";
                    string rcjmc = "";
                    if (!String.IsNullOrEmpty(name))
                    {
                        // Text without a '+', or ending in '+', leaves rcjmc empty, and such rows
                        // get no extra record.
                        if (name.Split(new char[] { '+' }).Length > 1)
                        {
                            art = name.Substring(0, name.LastIndexOf("+"));
                            rcjmc = name.Split(new char[] { '+' })[name.Split(new char[] { '+' }).Length - 1];
                        }
                        // A last segment containing '/' is skipped as well.
                        if (rcjmc != "" && (!rcjmc.Contains("/")))
                        {
                            QingBiaoData qb = new QingBiaoData();
                            qb.DicData.Add("art", art);
                            qb.DicData.Add("rcjmc", rcjmc);
                            qb.DicData.Add("dw", qbFbfbMx.Dw);
                            qb.DicData.Add("isr", qbFbfbMx.DicData["isr"]);
                            qb.DicData.Add("dgj", qbFbfbMx.DicData["dgj"]);
                            // The record goes into OtherChildren, not Children, and copies the
                            // bill row's unit, isr and dgj; those keys must exist on the row.
                            qbFbfbMx.OtherChildren.Add(qb);
                        }

                    }
                }
                // Measure-item bill rows use the same split without an Xmlb filter, and copy zqdj
                // instead of isr and dgj.
                foreach (QingBiaoData qbQtfyMx in gc.ListCsxm.FindAll(o => o.DataType == EnumDataType.QingDan))
                {
                    string name = qbQtfyMx.DicData["tgc1"];
                    string art = "";
                    string rcjmc = "";
                    if (!String.IsNullOrEmpty(name))
                    {
                        if (name.Split(new char[] { '+' }).Length > 1)
                        {
                            art = name.Substring(0, name.LastIndexOf("+"));
                            rcjmc = name.Split(new char[] { '+' })[name.Split(new char[] { '+' }).Length - 1];
                        }
                        if (rcjmc != "" && (!rcjmc.Contains("/")))
                        {
                            QingBiaoData qb = new QingBiaoData();
                            qb.DicData.Add("art", art);
                            qb.DicData.Add("rcjmc", rcjmc);
                            qb.DicData.Add("dw", qbQtfyMx.Dw);
                            qb.DicData.Add("zqdj", qbQtfyMx.DicData["zqdj"]);
                            qbQtfyMx.OtherChildren.Add(qb);
                        }
                    }
                }
            }
            // Runs once, after every Lb 3 unit has been processed, so the base logic sees all the
            // added keys.
            base.InitDelayData(xm);
        }
    }
}
