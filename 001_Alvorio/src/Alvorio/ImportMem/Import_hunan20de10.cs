/*
 * After base loading, copies a value from the measure list into summary rows of two chosen types,
 * so each such row carries the figure from its matching Cs item.
 */
using DataBaseInterFace.Model;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Alvorio.ImportMem
{
    public class Import_hunan20de10 : Import
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);
            ZhuTiQingDan(gc);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ZhuTiQingDan(Dwgc f)
        {
            // Rows of other types are left unchanged. For the two handled types the lookup is the
            // same, keyed on the row's own type value.
            foreach (var wgc in f.ListDwhz)
            {
                if (wgc.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(2150)] == AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(12824))
                {
                    // Takes the first Cs item whose code field equals that type value. If none
                    // exists, or its value is null, the ?? falls back to a fixed default string.
                    // Add throws if the row already has the target key.
                    var cs = f.ListCsxm.FirstOrDefault(o => o.DataType == EnumDataType.Cs && o.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(2108)] == AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(12824));
                    wgc.DicData.Add(AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(4242), cs?.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(2100)] ?? AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(6586));
                }
                else if (wgc.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(2150)] == AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(7594))
                {
                    var cs = f.ListCsxm.FirstOrDefault(o => o.DataType == EnumDataType.Cs && o.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(2108)] == AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(7594));
                    wgc.DicData.Add(AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(4242), cs?.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(2100)] ?? AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(6586));
                }
            }
        }
    }
}
