/*
 * Post-processes imported project data after the base delayed initialisation, working on the
 * sub-projects in gGcList whose Lb is 3. It copies project-level totals from the first such
 * sub-project and marks tree nodes with mtlx. It hands the project resource summary out to
 * sub-projects by position, rebuilds resource rows under bill items from those summaries, and
 * copies fee amounts onto bill items. Every step changes the XmData passed in. dwRcj must run
 * before FbfxRcj, because FbfxRcj looks up prices in the ListRcjhzMx lists that dwRcj fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataBaseInterFace.Model;


namespace Alvorio.ImportMem
{
    public class Import_guangxigonglugk : Import
    {
        /// <summary>
        /// Runs the base initialisation first, then the steps in a fixed order; moving dwRcj after
        /// FbfxRcj would leave the price lookups without the entries dwRcj adds.
        /// </summary>
        protected override void InitDelayData(XmData xm)
        {
            base.InitDelayData(xm);

            OpenUp(xm);

            DownUp(xm);

            dwRcj(xm);

            FbfxRcj(xm);

            hebingGc(xm);
        }

        /// <summary>
        /// 主材细目要素行进行分解
        /// -------------------------
        /// 单项工程重复，进行去重不分分解
        /// </summary>
        /// <param name="f"></param>
        private void FbfxRcj(XmData f)
        {
            

            //取出发布
            var fbfxlist = f.gGcList.Where(o => o.Lb == 3);
            foreach (Dwgc fb in fbfxlist)
            {

                // This is the sub-project's own resource summary, extended by dwRcj. A resource
                // whose RcjId is not found here adds nothing to the rebuilt rows.
                var rcjlist = fb.ListRcjhzMx;



                // Selects items with no QingDan children, including items with no children at all;
                // those childless items get no new rows because the inner loops have nothing to
                // walk.
                var fxxms = fb.ListFbfx.Where(o => !o.Children.Any(p => p.DataType== EnumDataType.QingDan) );   //取出发布分析下清单
                foreach (QingBiaoData fbfxxm in fxxms)
                {
                    // One dictionary per category, keyed by RcjId, so repeated resources under the
                    // same item merge into one row; they are recreated for each item, so merging
                    // never crosses items. Category rg is kept in rcj_sg.
                    Dictionary<string, QingBiaoData> rcj_gl = new Dictionary<string, QingBiaoData>();

                    Dictionary<string, QingBiaoData> rcj_zc = new Dictionary<string, QingBiaoData>();

                    Dictionary<string, QingBiaoData> rcj_sb = new Dictionary<string, QingBiaoData>();

                    Dictionary<string, QingBiaoData> rcj_sg = new Dictionary<string, QingBiaoData>();

                    var fbfx_sl = fbfxxm.Sl;


                    foreach (QingBiaoData qd in fbfxxm.Children)
                    {
                        var qd_sl = qd.Sl;

                        foreach (QingBiaoData d in qd.ListRcj)
                        {
                            var rcjid = d.RcjId;

                            var rcjsl = d.Sl;

                            // Converts the resource quantity per child into a quantity per unit of
                            // the parent item, rounded to six places; a zero parent quantity gives
                            // 0 instead of dividing. Example: rcjsl 2, child Sl 10 and parent Sl 4
                            // give 2*10/4 = 5.
                            var zhb_sl = fbfx_sl != 0 ? Math.Round(rcjsl * qd_sl / fbfx_sl, 6, MidpointRounding.AwayFromZero) : 0;

                            var rcj = rcjlist.FirstOrDefault(p => p.RcjId == rcjid);

                            if (rcj != null)
                            {
                                decimal rcj_dj = 0;

                                // A price that does not parse leaves rcj_dj at 0, so hj adds
                                // nothing while sl is still counted.
                                decimal.TryParse(rcj.DicData["dj"], out rcj_dj);

                                var rcj_mc = rcj.Mc;

                                var rcj_dw = rcj.Dw;

                                // A fresh object is built on every pass but kept only when it
                                // starts a new row. For a repeated RcjId it is replaced by the
                                // stored row, and for categories other than gl, zc, sb and rg it
                                // is dropped.
                                QingBiaoData newqd = new QingBiaoData();
                                //"gl"
                                if (d.Rcjlb == "gl")
                                {

                                    // The first sighting stores price, quantity and amount; later
                                    // sightings add to sl and hj. hj is a sum of amounts each
                                    // rounded to two places: dj 3.333 and quantity 1.5 give
                                    // 4.9995, stored as 5.00, so hj can differ from dj times the
                                    // summed sl.
                                    if (!rcj_gl.ContainsKey(rcjid))
                                    {
                                        newqd.DicData.Add("indexid", rcjid);
                                        newqd.DicData.Add("fbid", rcjid);
                                        newqd.DicData.Add("mc", rcj_mc);
                                        newqd.DicData.Add("dj", rcj_dj.ToString());
                                        newqd.DicData.Add("sl", zhb_sl.ToString());
                                        newqd.DicData.Add("hj", Math.Round(rcj_dj * zhb_sl, 2, MidpointRounding.AwayFromZero).ToString());
                                        newqd.DicData.Add("qdlb", "2");
                                        newqd.DicData.Add("rcjlb", "gl");
                                        rcj_gl.Add(rcjid, newqd );
                                    }
                                    else
                                    {
                                        newqd = rcj_gl[rcjid];
                                        newqd.DicData["sl"] = (decimal.Parse(newqd.DicData["sl"]) + zhb_sl).ToString();
                                        newqd.DicData["hj"] = (decimal.Parse(newqd.DicData["hj"]) + Math.Round(rcj_dj * zhb_sl, 2, MidpointRounding.AwayFromZero)).ToString();

                                    }

                                     
                                }

                                if (d.Rcjlb == "zc")
                                {
                                    // zc rows carry amounts only: no dj, sl or dw keys are
                                    // written, and repeats add to hj alone.
                                    if (!rcj_zc.ContainsKey(rcjid))
                                    {
                                        newqd.DicData.Add("indexid", rcjid);
                                        newqd.DicData.Add("fbid", rcjid);
                                        newqd.DicData.Add("mc", rcj_mc);

                                        newqd.DicData.Add("hj", Math.Round(rcj_dj * zhb_sl, 2, MidpointRounding.AwayFromZero).ToString());
                                        newqd.DicData.Add("qdlb", "2");
                                        newqd.DicData.Add("rcjlb", "zc");
                                        rcj_zc.Add(rcjid, newqd);
                                    }
                                    else
                                    {
                                        newqd = rcj_zc[rcjid];
                                        newqd.DicData["hj"] = (decimal.Parse(newqd.DicData["hj"]) + Math.Round(rcj_dj * zhb_sl, 2, MidpointRounding.AwayFromZero)).ToString();

                                    }
                                }

                                //"sb"
                                if (d.Rcjlb == "sb")
                                {

                                    // sb rows are the only ones that also record the unit dw,
                                    // taken from the first sighting.
                                    if (!rcj_sb.ContainsKey(rcjid))
                                    {
                                        newqd.DicData.Add("indexid", rcjid);
                                        newqd.DicData.Add("fbid", rcjid);
                                        newqd.DicData.Add("mc", rcj_mc);
                                        newqd.DicData.Add("dj", rcj_dj.ToString());
                                        newqd.DicData.Add("sl", zhb_sl.ToString());
                                        newqd.DicData.Add("dw", rcj_dw);
                                        newqd.DicData.Add("hj", Math.Round(rcj_dj * zhb_sl, 2, MidpointRounding.AwayFromZero).ToString());
                                        newqd.DicData.Add("qdlb", "2");
                                        newqd.DicData.Add("rcjlb", "sb");
                                        rcj_sb.Add(rcjid, newqd);
                                    }
                                    else
                                    {
                                        newqd = rcj_sb[rcjid];
                                        newqd.DicData["sl"] = (decimal.Parse(newqd.DicData["sl"]) + zhb_sl).ToString();
                                        newqd.DicData["hj"] = (decimal.Parse(newqd.DicData["hj"]) + Math.Round(rcj_dj * zhb_sl, 2, MidpointRounding.AwayFromZero)).ToString();

                                    }
                                    

                                }

                                // rg resources are handled like zc, storing only hj, and are
                                // collected in rcj_sg.
                                if (d.Rcjlb == "rg")
                                {
                                    if (!rcj_sg.ContainsKey(rcjid))
                                    {
                                        newqd.DicData.Add("indexid", rcjid);
                                        newqd.DicData.Add("fbid", rcjid);
                                        newqd.DicData.Add("mc", rcj_mc);

                                        newqd.DicData.Add("hj", Math.Round(rcj_dj * zhb_sl, 2, MidpointRounding.AwayFromZero).ToString());
                                        newqd.DicData.Add("qdlb", "2");
                                        newqd.DicData.Add("rcjlb", "rg");
                                        rcj_sg.Add(rcjid, newqd);
                                    }
                                    else
                                    {
                                        newqd = rcj_sg[rcjid];
                                        newqd.DicData["hj"] = (decimal.Parse(newqd.DicData["hj"] ) + Math.Round(rcj_dj * zhb_sl, 2, MidpointRounding.AwayFromZero)).ToString();

                                    }
                                }





                            }



                        }
                    }

                    // New rows go after any entries the item already holds, grouped as gl, sb, zc,
                    // then rg.
                    fbfxxm.ListRcj.AddRange(rcj_gl.Values);
                    fbfxxm.ListRcj.AddRange(rcj_sb.Values);

                    fbfxxm.ListRcj.AddRange(rcj_zc.Values);
                    fbfxxm.ListRcj.AddRange(rcj_sg.Values);





                }




            }




         }

        /// <summary>
        /// 取一层汇总里得材料
        /// </summary>
        /// <param name="f"></param>
        private void dwRcj(XmData f)
        {
            //取一层汇总
            var cailiao = f.xmdw.ListRcjhzMx;


            // Pairs summary entry i-1 with sub-project i, so the first sub-project receives
            // nothing and sub-projects beyond the summary's length are skipped. Example: three
            // sub-projects and one summary entry give only gGcList[1] the children of cailiao[0].
            for (int i = 1; i < f.gGcList.Count; i++)
            { 

                var g = f.gGcList[i];

                if (cailiao.Count > i - 1)
                {
                    // Appends to whatever the list already holds rather than replacing it.
                    g.ListRcjhzMx.AddRange(cailiao[i-1].Children);
                }
            }


           
        }

        /// <summary>
        /// 金额与其他页不一样,取总计
        /// </summary>
        /// <param name="f"></param>
        private void OpenUp(XmData f)
        {

            // Nothing is copied when no sub-project has Lb 3. Only the first such sub-project
            // supplies the project-level totals.
            var zj = f.gGcList.FirstOrDefault(o => o.Lb == 3)?.ListQtxmEx.FirstOrDefault(o => o.DataType == EnumDataType.TypeA);

            // Values already present in Xmxx win; only the missing keys among rglr, jbf and jbxjbf
            // are filled from the totals row.
            if (zj != null)
            {
                if (!f.Xmxx.DicData.ContainsKey("rglr"))
                {
                    f.Xmxx.DicData.Add("rglr", zj.DicData["rglr"]);
                }

                if (!f.Xmxx.DicData.ContainsKey("jbf"))
                {
                    f.Xmxx.DicData.Add("jbf", zj.DicData["jbf"]);
                }

                if (!f.Xmxx.DicData.ContainsKey("jbxjbf"))
                {
                    f.Xmxx.DicData.Add("jbxjbf", zj.DicData["jbxjbf"]);
                }
            }
           



        }


        /// <summary>
        /// 四级节点补充mtlx属性，不满足条件时递归处理子节点
        /// </summary>
        /// <param name="f"></param>
        private void DownUp(XmData f)
        {
            // Only Level 4 nodes are starting points. On each branch, mtlx is set to 2 on the
            // first node found that has treedatalb 1 and no mtlx yet.
            var dwlist = f.gGcList.Where(o => o.Lb == 3);
            foreach (var dw in dwlist)
            {

                var fbfxlist = dw.ListFbfx.Where(o => o.Level == 4);


                foreach (var fbfx in fbfxlist)
                {
                    // A marked node stops the descent, so its descendants are not examined. A node
                    // with treedatalb 1 that already has mtlx is left unchanged, but its children
                    // are still searched.
                    if (fbfx.DicData.ContainsKey("treedatalb") && fbfx.DicData["treedatalb"] == "1" && !fbfx.DicData.ContainsKey("mtlx"))
                    {
                        fbfx.DicData.Add("mtlx", "2");
                    }
                    else
                    {
                        modifyChildren(fbfx);
                    }


                }



            }



        }

        /// <summary>
        /// Applies the same test as DownUp to each child, recursing until a branch is marked or
        /// reaches nodes with no children.
        /// </summary>
        private void modifyChildren(QingBiaoData qd)
        {
            foreach (var item in qd.Children)
            {
                if (item.DicData.ContainsKey("treedatalb") && item.DicData["treedatalb"] == "1" && !item.DicData.ContainsKey("mtlx"))
                {
                    item.DicData.Add("mtlx", "2");
                }
                else
                {
                    modifyChildren(item);
                }
            }

        }


        /// <summary>
        /// 更改措施项目属性
        /// </summary>
        /// <param name="f"></param>
        private void  hebingGc(XmData f)
        {
            //取出措施项目
            var csfl = f.gGcList.Where(o =>  o.Lb == 3);
            foreach (var item in csfl)
            {
                //取出清单项
                var xml = item.ListFbfx.Where(o => o.DataType== EnumDataType.QingDan);
                foreach (var xm in xml)
                {

                    // An item with no children, or with any child that is not QingDan, gets dmtype
                    // 12, overwriting any earlier value; an item whose children are all QingDan
                    // keeps its dmtype.
                    if (xm.Children.Any(p => p.DataType != EnumDataType.QingDan) || xm.Children.Count == 0)
                    {
                        xm.DicData["dmtype"] = "12";
                    }

                    // Each fee kind in OtherChildren maps to one key and takes its tjje value:
                    // FBDWGCREN to zrrgf, FBDWGCFEI to zhj, FBDWGCJB to jbf, FBDWGCCUN to zzkph,
                    // FBDWGCHZ to jq. When several entries share a kind, the first one seen is
                    // kept, because existing keys are never overwritten.
                    foreach (var qw in xm.OtherChildren)
                    {
                        if (qw.Lb == EnumOBJLB.FBDWGCREN)
                        {                                                    //分部单位工程人工费
                            if (!xm.DicData.ContainsKey("zrrgf"))
                            {
                                xm.DicData.Add("zrrgf", qw.DicData["tjje"]);
                            }
                        }
                        else if (qw.Lb == EnumOBJLB.FBDWGCFEI)
                        {                                                //分部单位工程费
                            if (!xm.DicData.ContainsKey("zhj"))
                            {
                                xm.DicData.Add("zhj", qw.DicData["tjje"]);
                            }

                        }
                        else if (qw.Lb == EnumOBJLB.FBDWGCJB)
                        {                                                //分部单位工程费
                            if (!xm.DicData.ContainsKey("jbf"))
                            {
                                xm.DicData.Add("jbf", qw.DicData["tjje"]);
                            }

                        }
                        else if (qw.Lb == EnumOBJLB.FBDWGCCUN)
                        {                                                //分部单位工程费
                            if (!xm.DicData.ContainsKey("zzkph"))
                            {
                                xm.DicData.Add("zzkph", qw.DicData["tjje"]);
                            }

                        }

                        else if (qw.Lb == EnumOBJLB.FBDWGCHZ)
                        {                                                //分部单位工程费
                            if (!xm.DicData.ContainsKey("jq"))
                            {
                                xm.DicData.Add("jq", qw.DicData["tjje"]);
                            }

                        }
                    }


                   
                }
            }
        }
        


    }
}
