/*
 * When Lb is 3, adds to the document's DicData a total of level-2 ListFbfx Hj values plus the 间接费
 * entry, after the base delayed initialisation.
 */
namespace Alvorio.ImportMem
{
    using DataBaseInterFace.Model;
    using System;
    using System.Linq;
    using System.Runtime.CompilerServices;

    public class Import_jiangxishuili : Import
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);
            this.InitZongHeFeiYongHeJi(gc);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitZongHeFeiYongHeJi(Dwgc f)
        {
            if (f.Lb == 3)
            {
                decimal d = f.ListFbfx.Where(p => p.Level == 2).Sum(p => p.Hj);
                decimal result = 0M;
                // If the value fails to parse, TryParse leaves result at zero, so only the level-2
                // sum remains.
                decimal.TryParse(f.DicData["间接费"], out result);
                // Rounding half away from zero, a total of 10.005 becomes 10.01.
                f.DicData.Add("综合费用和计", Math.Round((d + result), 2, MidpointRounding.AwayFromZero).ToString());
            }
        }
    }
}
