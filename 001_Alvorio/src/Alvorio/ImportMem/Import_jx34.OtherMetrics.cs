/*
 * Builds extra indicators for an imported project. It offers a door value lookup by door type and
 * cost kind, and a pass that sums the project's itemised costs plus four rounded extra amounts.
 * That pass compares the sum with the project's total cost and stores the results as strings in
 * the project's data dictionary. The four extras are fields of the class and must already hold
 * their amounts when the metrics pass runs.
 */
using DataBaseInterFace;
using DataBaseInterFace.Model;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Alvorio.ImportMem
{
    /// <summary>
    /// 江西省清单导入
    /// </summary>
    public partial class Import_jx34 : Import
    {
        public Import_jx34()
        {
            bh68fC2Yw4 = new DataCommon();
        }

        /// <summary>
        /// 大门造价
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private decimal GetDmZj(string zjlx, string tj, decimal total)
        {
            decimal result = 0;
            // A single door ignores zjlx: a total of 11 gives 11, 10 gives 10, and any other total
            // falls to 9.
            if (tj == "单开门")
            {
                if (total == 11)
                {
                    result = 11;
                }
                else if (total == 10)
                {
                    result = 10;
                }
                else
                {
                    result = 9;
                }
            }
            else if (tj == "双开门")
            {
                // A double door with an unmatched zjlx, or any other tj, keeps the starting 0.
                if (zjlx == "造价")
                {
                    result = 3.36m;
                }
                else if (zjlx == "占工程造价")
                {
                    result = 3.3m;
                }
                else if (zjlx == "占前三项造价")
                {
                    result = 3.18m;
                }
            }
            return result;
        }

        /// <summary>
        /// 计算其他指标
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CalcOtherMetrics(XmData f)
        {
            //工程造价
            var gczj = Convert.ToDecimal(f.Zzj);
            // Cslb 0, 1 and 3 add to the itemised total and Cslb 2 subtracts from it. The four
            // rounded fields are added at 2 decimals, the same values written below, so the total
            // matches the shown items.
            var fengbu = f.gGcList.Where(o => o.Cslb == 0).Sum(o => o.Heji) + f.gGcList.Where(o => o.Cslb == 1).Sum(o => o.Heji) - f.gGcList.Where(o => o.Cslb == 2).Sum(o => o.Heji) + Math.Round(damen, 2, MidpointRounding.AwayFromZero) + f.gGcList.Where(o => o.Cslb == 3).Sum(o => o.Heji) + Math.Round(weiqiang, 2, MidpointRounding.AwayFromZero) + Math.Round(lajichi, 2, MidpointRounding.AwayFromZero) + Math.Round(yumaishuiguan, 2, MidpointRounding.AwayFromZero);

            var ZhanGCFeiYongZhuangZhi = 0M;
            // A zero sum would divide by zero, so the ratio then stays 0. For example, a sum of
            // 100 and a total cost of 98 give |100 - 98| / 100 = 0.02.
            if (fengbu != 0M)
            {
                ZhanGCFeiYongZhuangZhi = Math.Abs(fengbu - gczj) / fengbu;
            }
            // The stored strings use the same 2-decimal rounding as the sum, so the listed extras
            // add up to it.
            f.xmdw.DicData.Add("大门", Math.Round(damen, 2, MidpointRounding.AwayFromZero).ToString());
            f.xmdw.DicData.Add("围墙", Math.Round(weiqiang, 2, MidpointRounding.AwayFromZero).ToString());
            f.xmdw.DicData.Add("垃圾池", Math.Round(lajichi, 2, MidpointRounding.AwayFromZero).ToString());
            f.xmdw.DicData.Add("预埋水管", Math.Round(yumaishuiguan, 2, MidpointRounding.AwayFromZero).ToString());
            // The ratio is kept to 9 decimals, unlike the 2 decimals used for money amounts.
            f.xmdw.DicData.Add("占工程项目费用作用（≤2%）", Math.Round(ZhanGCFeiYongZhuangZhi, 9, MidpointRounding.AwayFromZero).ToString());
            // The sum is stored without rounding.
            f.xmdw.DicData.Add("清单费", fengbu.ToString());
        }
    }
}
