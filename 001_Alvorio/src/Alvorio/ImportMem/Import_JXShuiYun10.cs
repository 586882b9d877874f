/*
 * Runs the base delayed initialisation, then labels each FenBu row of ListFbfx with a running
 * number.
 */
namespace Alvorio.ImportMem
{
    using DataBaseInterFace.Model;
    using System.Runtime.CompilerServices;
    using System.Linq;

    public class Import_JXShuiYun10 : Import
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);
            this.InitFenBuZongheNumber(gc);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitFenBuZongheNumber(Dwgc f)
        {
            int count = 1;
            foreach (QingBiaoData item in from o in f.ListFbfx
                                          where o.DataType == EnumDataType.FenBu
                                          select o)
            {
                // The counter starts at 1 and follows list order, so the first FenBu row gets 总共1
                // and the second gets 总共2.
                item.DicData.Add("序号", "总共" + (count++));
            }
        }
    }
}
