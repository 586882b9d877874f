/*
 * Adjusts imported project data for one import format: the project-level init resets running
 * totals and hands off to the base import, and each unit's init reshapes its clearing, measure and
 * safety-fee lists. For units with Lb 3, the unit init also adds that unit's bill totals to
 * instance fields. initXmExFields copies those fields into the project unit's DicData, so its
 * values include only units processed before it runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using DataBaseInterFace;
using DataBaseInterFace.Model;
using System.Runtime.CompilerServices;

namespace Alvorio.ImportMem
{
    public partial class Import_jx34 : Import
    {
        private DataCommon com;
        /// <summary>
        /// Running totals summed across units by mergeDataSgszqd; they live on the instance, so a
        /// new project must reset them first.
        /// </summary>
        private decimal tzbfxhj;
        private decimal sum_hj;
        private decimal sum1;
        private decimal sum2;

        /// <summary>
        /// 初始化项目基本数据
        /// </summary>
        /// <param name="xm"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitDelayData(XmData xm)
        {
            // 将标志置为初始创建
            if (xm.Xmxx.DicData[cFundamental.DIC_RegType] == cFundamental.REG_REPORT ||
                xm.Xmxx.DicData[cFundamental.DIC_RegType] == cFundamental.REG_Bid ||
                xm.Xmxx.DicData[cFundamental.DIC_RegType] == cFundamental.REG_PRICING)
            {
                xm.Xmxx.DicData[cFundamental.DIC_RegType] = cFundamental.REG_Created;
            }

            // Reset before base.InitDelayData so totals from a previous project are not carried
            // into this one.
            tzbfxhj = 0;
            sum_hj = 0;
            sum1 = 0;
            sum2 = 0;

            base.InitDelayData(xm);
            // Runs after the base call, so it writes whatever totals had been accumulated by then.
            initXmExFields(xm);
        }

        /// <summary>
        /// 初始化单位工程基本数据
        /// </summary>
        /// <param name="gc"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitDelayData(Dwgc gc)
        {
            // The four steps below run in this order; the safety-fee lists are gathered by
            // correctListSgszqd before mergeDataSgszqd sums bill totals.
            base.InitDelayData(gc);

            // 调整清标数据
            correctListQtxm(gc);

            // 调整措施项目、试桩费用序列
            correctListCsxm(gc);

            // 调整安文清单数据
            correctListSgszqd(gc);

            // 对安文清单进行合并
            mergeDataSgszqd(gc);
        }

        /// <summary>
        /// 调整清标数据
        /// </summary>
        /// <param name="gc"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void correctListQtxm(Dwgc gc)
        {
            if (gc.Lb != 3){
                return;
            }
            
            var lstQtxm = gc.ListQtxm;
            // ToList copies the matches first, because removing from lstQtxm while enumerating it
            // directly would throw.
            foreach (var item in lstQtxm.Where(p => p.DicData[cFundamental.DIC_ProMc].Contains("安全文明施工费") && 
                p.DicData[cFundamental.DIC_DataLevel] == cFundamental.DATALEVEL_PART).ToList()){
                lstQtxm.Remove(item);
            }

            var lstQtxmEx = gc.ListQtxmEx;
            foreach (var item in lstQtxmEx.Where(p => p.DicData[cFundamental.DIC_ProMc].Contains("安全文明施工费"))){
                // Takes the first child's DwgcFdf value; with no children the amount is set to
                // null.
                item.DicData[cFundamental.DIC_Je] = item.Children.FirstOrDefault()?.DicData[cFundamental.DIC_DwgcFdf];
            }
        }

        /// <summary>
        /// 调整措施项目和试桩费用序列
        /// </summary>
        /// <param name="gc"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void correctListCsxm(Dwgc gc)
        {
            foreach (var item in gc.ListCsxm) {
                // Only test-pile items are changed; they get DataType Cs and Cslb 1, and the Lb
                // check used elsewhere does not apply here.
                if (item.Lb == cFundamental.DATALB_CSXM_SZF) {
                    item.DataType = EnumDataType.Cs;
                    item.Cslb = 1;
                }
            }
        }

        /// <summary>
        /// 调整安文清单数据
        /// </summary>
        /// <param name="gc"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void correctListSgszqd(Dwgc gc)
        {
            // Union drops items that appear in both lists, so a shared item is processed only
            // once.
            foreach (var item in gc.ListFbfx.Union(gc.ListCsxm)
                .Where(p => p.Mc.Contains("安全文明施工费")).ToList()){
                // Tracks Mc|Gg|Dw keys already added to this item's ListRcj; it is rebuilt for
                // each item, so merging never crosses items.
                Hashtable SzqdFlag = new Hashtable();
                foreach (QingBiaoData j in item.Children.Where(p=>p.ListRcj.Count > 0)){
                    foreach (QingBiaoData rcj in j.ListRcj){
                        String szqdmc = rcj.Mc + "|" + rcj.Gg + "|" + rcj.Dw;

                        // Scales the resource quantity by the child's share of the item quantity.
                        // For example, item.Sl 3, j.Sl 1 and rcj.Sl 10 give a ratio of 0.333333,
                        // then 3.33333, rounded to 3.333. A zero item.Sl gives 0 and avoids
                        // dividing by zero.
                        decimal sl = item.Sl == 0 ? 0 : Math.Round(Math.Round((j.Sl / item.Sl), 6, MidpointRounding.AwayFromZero)
                            * rcj.Sl, 3, MidpointRounding.AwayFromZero);
                        rcj.DicData.Add(cFundamental.DIC_TZBQDSZSl, sl.ToString());

                        if (!SzqdFlag.ContainsKey(szqdmc)){
                            SzqdFlag.Add(szqdmc, "");
                            item.ListRcj.Add(rcj);
                        } else {
                            // A repeated key adds its quantity to the first matching entry in
                            // item.ListRcj, and the duplicate rcj is not added.
                            decimal tmpsl = Convert.ToDecimal(item.ListRcj.Where(p => p.Mc == rcj.Mc && p.Gg == rcj.Gg && p.Dw == rcj.Dw).FirstOrDefault().DicData[cFundamental.DIC_TZBQDSZSl]);
                            tmpsl += sl;
                            item.ListRcj.Where(p => p.Mc == rcj.Mc && p.Gg == rcj.Gg && p.Dw == rcj.Dw).FirstOrDefault().DicData[cFundamental.DIC_TZBQDSZSl] = tmpsl.ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 对安文清单进行合并：本单位工程的分部分项清单合价和安文清单合价（分部分项中的计入 sum1，
        /// 措施项目中的计入 sum2）累加到整个项目的合计上，由 initXmExFields 写入项目
        /// </summary>
        /// <param name="gc"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void mergeDataSgszqd(Dwgc gc)
        {
            if (gc.Lb != 3){
                return;
            }
            foreach (var item in gc.ListFbfx.Where(p => p.DataType == EnumDataType.QingDan)){
                tzbfxhj += item.Hj;
            }
            foreach (var item in gc.ListFbfx.Where(p => p.DataType == EnumDataType.QingDan && p.Mc.Contains("安全文明施工费"))){
                sum1 += item.Hj;
            }
            foreach (var item in gc.ListCsxm.Where(p => p.DataType == EnumDataType.QingDan && p.Mc.Contains("安全文明施工费"))){
                sum2 += item.Hj;
            }
            // Recomputed from both running sums each time, so it always equals sum1 + sum2 over
            // every unit processed so far.
            sum_hj = sum1 + sum2;
        }

        /// <summary>
        /// 初始化项目扩展字段：把各单位工程累加的合计写入项目单位（xmdw），字段名即合计名
        /// </summary>
        /// <param name="xm"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void initXmExFields(XmData xm)
        {
            xm.xmdw.DicData[nameof(tzbfxhj)] = tzbfxhj.ToString();
            xm.xmdw.DicData[nameof(sum1)] = sum1.ToString();
            xm.xmdw.DicData[nameof(sum2)] = sum2.ToString();
            xm.xmdw.DicData[nameof(sum_hj)] = sum_hj.ToString();
        }
    }
}
