/*
 * After base loading, builds a full code path for each QingDan item in ListFbfx. The path is the
 * item's own Bh prefixed by the codes of its QingDan ancestors, stored under a fixed key.
 */
using DataBaseInterFace.Model;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Alvorio.ImportMem
{
    public class Import_hebeigonglu31 : Import
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);
            QingDanMuLu(gc);
        }

        /// <summary>
        /// 清单目录
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QingDanMuLu(Dwgc f)
        {
            foreach (var item in f.ListFbfx.Where(o => o.DataType == EnumDataType.QingDan))
            {
                string path = item.Bh;
                GetAllParentKey(item, AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(6340), ref path);
                item.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(12798)] = path;
            }
        }

        /// <summary>
        /// Each call climbs one parent and prepends that parent's value plus a separator. It stops
        /// at the first parent that is missing, lacks the key or is not a QingDan item. For
        /// example, parents "A" above "B" with own code "C" give "A" + sep + "B" + sep + "C".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetAllParentKey(QingBiaoData data, string key, ref string result)
        {
            if (data.Parent == null)
                return;
            if (!data.Parent.DicData.ContainsKey(key))
                return;
            if (data.Parent.DataType != EnumDataType.QingDan)
                return;
            result = data.Parent.DicData[key] + AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(12818) + result;
            GetAllParentKey(data.Parent, key, ref result);
        }
    }
}
