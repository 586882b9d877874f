/*
 * After base loading, stores for each QingDan item in ListFbfx its own Bh prefixed by the codes of
 * its ancestors.
 */
using DataBaseInterFace.Model;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Alvorio.ImportMem
{
    public class Import_ningxiagonglu10 : Import
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);
            QingDan(gc);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QingDan(Dwgc f)
        {
            foreach (var item in f.ListFbfx.Where(o => o.DataType == EnumDataType.QingDan))
            {
                string path = item.Bh;
                GetAllParentKey(item, AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(6340), ref path);
                item.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(12798)] = path;
            }
        }

        /// <summary>
        /// The climb is not limited to QingDan parents; it stops only at the top or at a parent
        /// without the key. Each step prepends the parent's value and a separator, so "A" and "B"
        /// above Bh "C" give "A" + sep + "B" + sep + "C".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetAllParentKey(QingBiaoData data, string key, ref string result)
        {
            if (data.Parent == null)
                return;
            if (!data.Parent.DicData.ContainsKey(key))
                return;
            result = data.Parent.DicData[key] + AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(12818) + result;
            GetAllParentKey(data.Parent, key, ref result);
        }
    }
}
