/*
 * For a Dwgc with Lb 3 only, this runs after the base delayed initialisation. It adds up a number
 * parsed from each level-two TypeA entry in ListQtxmEx. The total is written into the Dwgc's own
 * DicData, either adding the key or overwriting it.
 */
using System.Linq;
using DataBaseInterFace;
using DataBaseInterFace.Model;

namespace Alvorio.ImportMem
{
    public class Import_hnzzydbx : Import
    {
        private DataCommon data = new DataCommon();

        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);
            SumLevelTwoItems(gc);
        }

        private void SumLevelTwoItems(Dwgc gc)
        {
            if (gc.Lb != 3) return;
            var fList = (from o in gc.ListQtxmEx where o.DataType == EnumDataType.TypeA && o.Level == 2 select o);
            decimal jz = 0;
            foreach (var o in fList)
            {
                // decimal.Parse throws on text that is not a number; when nothing matches, the
                // total stays 0.
                jz += decimal.Parse(o.DicData[MemoryLangs.V8lIT4rUfw(7710)]);
            }

            if (gc.DicData.ContainsKey(MemoryLangs.V8lIT4rUfw(10456)))
                gc.DicData[MemoryLangs.V8lIT4rUfw(10456)] = jz.ToString();
            else
                gc.DicData.Add(MemoryLangs.V8lIT4rUfw(10456), jz.ToString());
        }
    }
}
